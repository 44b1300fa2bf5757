// The Deck's non-WPF parts and the Setup's payload, through their real assemblies.
using System.Collections;
using System.IO.Compression;
using System.Net;
using System.Resources;
using System.Text;
using CalneDex.Rmc260.Deck;
using Resources;
using System.Xml.Linq;
using Xunit;

namespace CalneDex.Tests;

/// <summary>
/// Each test drives the real Deck and Setup assemblies. Tests that pick a UI language or licence
/// settings change shared static state that later tests read.
/// </summary>
public class DeckTests
{
    [Fact]
    public void StringTableServesPlaceholderSlices()
    {
        // Str0 must return fifteen underscores and GetString618 a single underscore. Other tests
        // build expected values from StringTable calls instead of literals, so they hold whatever
        // these methods return.
        Assert.Equal(new string('_', 15), StringTable.Str0());
        Assert.Equal("_", StringTable.GetString618());
    }

    [Fact]
    public void FrameBookTurnsPanelFramesIntoGesturesAndTbarPositions()
    {
        // The four-byte frame 3, 0, 219, 2 must match a gesture. The trailing byte 2 shows up as
        // the suffix of ControlId, and Key appends Str111 after that same id.
        var gesture = FrameBook.Match(new byte[] { 3, 0, 219, 2 })!.Value;
        Assert.Equal(StringTable.Str110() + "2", gesture.ControlId);
        Assert.Equal(StringTable.Str110() + "2" + StringTable.Str111(), gesture.Key);
        // Changing only the last byte to 10 must give no match, so the book refuses that frame
        // instead of inventing a control numbered 10.
        Assert.Null(FrameBook.Match(new byte[] { 3, 0, 219, 10 }));
        // In a six-byte frame with bytes 4 and 5 set to 0xF0 and 0xFF, the expected position is
        // 4095, which is 0xFFF, the largest 12-bit value.
        Assert.Equal(4095, FrameBook.TbarPosition(new byte[] { 0, 0, 0, 0, 0xF0, 0xFF }));
    }

    [Fact]
    public void DeckFunctionCatalogFindsById()
    {
        // Exactly one catalog entry may have Fader set; a second fader entry, or none at all,
        // fails here.
        Assert.Single(DeckFunction.All, f => f.Fader);
        // Assert.Same compares references, so Find must hand back the catalog's own instance, not
        // an equal copy.
        Assert.Same(DeckFunction.All[0], DeckFunction.Find(DeckFunction.All[0].Id));
        // An unknown id gives null instead of throwing.
        Assert.Null(DeckFunction.Find("no such function"));
    }

    [Fact]
    public void UiTextPicksEnglishOnlyForEn()
    {
        // With the English enum value, T returns its second argument.
        UiText.Use(UiLanguage.English);
        Assert.Equal("b", UiText.T("a", "b"));
        using var atem = new AtemLink();
        var failures = new List<string>();
        atem.Failed += failures.Add;
        // A whitespace-only address must be reported through Failed by the time Use returns, in
        // English because English was just selected. Assert.Single also demands that it fires
        // exactly once.
        atem.Use(" ");
        Assert.Equal("No ATEM address provided", Assert.Single(failures));
        // The string "EN" must give the first argument again, so the string overload does not
        // treat upper-case "EN" as English.
        UiText.Use("EN");
        Assert.Equal("a", UiText.T("a", "b"));
    }

    [Fact]
    public void PanelStaysLockedWithoutLicence()
    {
        Assert.Null(OfficeLicense.PanelReply());
        Assert.False(OfficeLicense.AllowsPanel);
    }

    [Fact]
    public void ExpiredLicenceIsDroppedAndNeverUnlocks()
    {
        var settings = AppSettings.Current;
        settings.LicenseNumber = "L-1";
        // A token is present, but with an expiry date in the past AllowsPanel must stay false, so
        // a stored token alone never unlocks the panel.
        settings.LicenseToken = "00 01 02 03 04 05 06 07 08 09 0A 0B 0C 0D";
        settings.LicenseExpiredOn = "2000-01-01";
        Assert.False(OfficeLicense.AllowsPanel);
        OfficeLicense.DropIfExpired();
        // The test relies on AppSettings.Current handing back the settings object edited above, so
        // these reads see what DropIfExpired cleared.
        Assert.Equal("", AppSettings.Current.LicenseNumber);
        Assert.Equal("", AppSettings.Current.LicenseToken);
        settings.LicenseNumber = "L-2";
        // An expiry value that is not a date is handled like an expired one: the licence is
        // dropped, not kept.
        settings.LicenseExpiredOn = "sometime";
        OfficeLicense.DropIfExpired();
        Assert.Equal("", AppSettings.Current.LicenseNumber);
    }

    [Fact]
    public async Task RefusedLicenceRequestSurfacesAsInvalidOperation()
    {
        using var listener = new HttpListener();
        // The listener binds DeploymentSource.LicenseUrl itself, so the request made by
        // SubmitAsync lands on this local server.
        listener.Prefixes.Add(DeploymentSource.LicenseUrl);
        listener.Start();
        // The server answers a single request, with status 403 and a JSON error body.
        _ = Task.Run(async () =>
        {
            var context = await listener.GetContextAsync();
            context.Response.StatusCode = 403;
            context.Response.OutputStream.Write(Encoding.UTF8.GetBytes("{\"error\":\"refused\"}"));
            context.Response.Close();
        });
        // A refused request must surface as InvalidOperationException that carries the server's
        // error text, and the panel must stay locked.
        var error = await Assert.ThrowsAsync<InvalidOperationException>(() => OfficeLicense.SubmitAsync(new LicenseRequest()));
        Assert.Contains("refused", error.Message);
        Assert.False(OfficeLicense.AllowsPanel);
    }

    [Fact]
    public async Task UpdateCheckReadsManifestAndDownloads()
    {
        using var listener = new HttpListener();
        // A random port in 18000 to 18999 makes a clash with another run, or with the 19000 range
        // used further down, less likely.
        int port = 18000 + Random.Shared.Next(1000);
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        _ = Task.Run(async () =>
        {
            // Requests are served until listener.Stop. The pending GetContextAsync then fails
            // inside the discarded task, and nothing observes that failure.
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                // Each path gives one case: new.json a higher version, bad.json broken JSON,
                // same.json the running version, and any other path the installer bytes.
                var body = context.Request.Url!.AbsolutePath switch
                {
                    "/new.json" => $"{{\"version\":\"99.0\",\"notes\":\"n\",\"installer_url\":\"http://127.0.0.1:{port}/setup.exe\"}}",
                    "/bad.json" => "{",
                    "/same.json" => $"{{\"version\":\"{UpdateCheck.CurrentVersion}\",\"installer_url\":\"http://127.0.0.1:{port}/setup.exe\"}}",
                    _ => "payload"
                };
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes);
                context.Response.Close();
            }
        });
        // UiText keeps its language in shared state, so the language is set here explicitly
        // instead of relying on what an earlier test left.
        UiText.Use(UiLanguage.Default);
        var update = await UpdateCheck.LookAsync($"http://127.0.0.1:{port}/new.json");
        Assert.True(update.Available);
        var bad = await UpdateCheck.LookAsync($"http://127.0.0.1:{port}/bad.json");
        // Broken JSON must yield no update instead of an exception.
        Assert.False(bad.Available);
        // Slovak, the default language, shows the Slovak text of each pair.
        Assert.DoesNotMatch(@"\p{IsHangulSyllables}", update.Message + bad.Message);
        // A manifest with the running version is not an update.
        Assert.False((await UpdateCheck.LookAsync($"http://127.0.0.1:{port}/same.json")).Available);
        // DownloadAsync fetches the manifest's installer_url and returns a local file path holding
        // the served bytes.
        var saved = await UpdateCheck.DownloadAsync(update.DownloadUrl);
        Assert.Equal("payload", File.ReadAllText(saved));
        listener.Stop();
    }

    [Fact]
    public void PanelLinkOpensSerialPairButStaysInertWithoutLicence()
    {
        // The helper returns a started process and the folder holding the pair's ends. The finally
        // kills the process even when an assertion fails.
        var socat = CoreTests.StartSerialPair(out var dir);
        try
        {
            using var link = new PanelLink();
            var status = new List<string>();
            link.Status += status.Add;
            // Without a licence SetWake gets false, yet the link must still open and report that
            // it works without a remote connection.
            link.SetWake(OfficeLicense.AllowsPanel);
            link.Open($"{dir}/a");
            Assert.True(link.IsOpen);
            // The expected status is built through UiText.T, so it matches whichever language
            // earlier tests left selected.
            Assert.Contains(status, s => s == UiText.T("Práca bez vzdialeného pripojenia", "Working without remote connection"));
        }
        finally { socat.Kill(); }
    }

    [Fact]
    public void VmixLinkSendsCommandsAndReportsMissingOk()
    {
        // VmixLink blocks a pool thread while its connect completes on another one.
        ThreadPool.SetMinThreads(16, 16);
        var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var received = new List<string>();
        // A thread of its own: VmixLink waits on the pool for its connect, so the server must not hold a pool thread.
        new Thread(() =>
        {
            using var client = listener.AcceptTcpClient();
            using var reader = new StreamReader(client.GetStream());
            using var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
            // The server sends a version line first, then answers every received line. Lines
            // starting with Bad get FUNCTION ER, and all others get FUNCTION OK.
            writer.WriteLine("VERSION OK 27");
            for (string? line; (line = reader.ReadLine()) != null;)
            {
                // The server thread writes received while the test thread reads it, hence the lock
                // on both sides.
                lock (received) received.Add(line);
                writer.WriteLine(line.StartsWith("Bad") ? "FUNCTION ER" : "FUNCTION OK");
            }
        }) { IsBackground = true }.Start();
        using var link = new VmixLink();
        var failures = new List<string>();
        link.Failed += failures.Add;
        link.Post("127.0.0.1", port, ["FUNCTION Cut", "BadCommand"], false);
        // The test waits for Failed instead of assuming that Post finished the exchange before
        // returning.
        CoreTests.WaitFor(() => failures.Count == 1);
        lock (received) Assert.Equal(["FUNCTION Cut", "BadCommand"], received);
        // Only the error reply is reported, and its text is passed on unchanged as the failure
        // message.
        Assert.Equal("FUNCTION ER", Assert.Single(failures));
        listener.Stop();
    }

    [Fact]
    public async Task ResolumeLinkListensTriggersAndBuildsShowFromPush()
    {
        int port = 19000 + Random.Shared.Next(1000);
        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        var received = new List<string>();
        var server = Task.Run(async () =>
        {
            // The server accepts one WebSocket and at once pushes a composition with one layer
            // that holds one clip named Intro.
            var ws = (await (await listener.GetContextAsync()).AcceptWebSocketAsync(null)).WebSocket;
            var buffer = new byte[8192];
            var push = "{\"value\":{\"composition\":{\"name\":\"Show\",\"layers\":[{\"clips\":[{\"name\":\"Intro\",\"connected\":false}]}]}}}";
            await ws.SendAsync(Encoding.UTF8.GetBytes(push), System.Net.WebSockets.WebSocketMessageType.Text, true, default);
            while (ws.State == System.Net.WebSockets.WebSocketState.Open)
            {
                var result = await ws.ReceiveAsync(buffer, default);
                lock (received) received.Add(Encoding.UTF8.GetString(buffer, 0, result.Count));
            }
        });
        using var link = new ResolumeLink();
        var shows = new List<CalneDex.Rmc260.Core.ResolumeShow>();
        // Updated can fire off the test thread, so shows is locked both here and where it is read.
        link.Updated += show => { lock (shows) shows.Add(show); };
        link.Use("127.0.0.1", port);
        CoreTests.WaitFor(() => { lock (shows) return shows.Count > 0; });
        // The pushed JSON must become a ResolumeShow whose Clips holds only the Intro clip.
        Assert.Equal("Intro", Assert.Single(shows[0].Clips).Name);
        link.TriggerClip(1, 1);
        // The assertions below expect this opacity message to carry the value 1, not 1.4.
        link.Opacity(1.4);
        // The opacity set message is sent last on a single ordered socket, so once it has arrived
        // the listen and trigger messages have arrived too.
        CoreTests.WaitFor(() => { lock (received) return received.Any(m => m.Contains("opacity") && m.Contains("\"set\"")); });
        lock (received)
        {
            Assert.Contains(received, m => m.Contains("\"listen\"") && m.Contains("/composition"));
            // TriggerClip(1, 1) must address layer 1, clip 1 in the path, with the indices
            // unshifted.
            Assert.Contains(received, m => m.Contains("\"trigger\"") && m.Contains("/layers/1/clips/1/connect"));
            Assert.Contains(received, m => m.Contains("opacity") && m.Contains("\"value\":1"));
        }
        link.Stop();
    }

    [Fact]
    public void DeckProfileSavesCopiesAndReopensInProfileFolder()
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        // Profile storage is pointed at a fresh temporary folder, so the test never touches real
        // profiles.
        DeckProfile.UseFolder(root);
        var profile = DeckProfile.Open(StringTable.Str47());
        profile.EncoderStep = 7;
        profile.Save();
        Assert.NotEmpty(Directory.GetFiles(root, "*", SearchOption.AllDirectories));
        // Copy must keep the edited EncoderStep of 7.
        Assert.Equal(7, profile.Copy("other").EncoderStep);
        // The profile file pattern is a hidden text; with the placeholder it matches no saved
        // profile, so Open makes a fresh default one.
        Assert.Equal(1, DeckProfile.Open(StringTable.Str47()).EncoderStep);
    }

    [Fact]
    public void VmixWatchReportsFirstFailureOfSeriesOnce()
    {
        // The request address is built from hidden texts, so with the placeholder every poll fails.
        using var watch = new VmixWatch(() => ("127.0.0.1", 9));
        var failures = new List<string>();
        watch.Failed += message => { lock (failures) failures.Add(message); };
        watch.Start();
        // The watch polls in the background for this long, and Assert.Single then demands one
        // report for the whole run of failures.
        Thread.Sleep(1500);
        watch.Pause();
        lock (failures) Assert.Single(failures);
    }

    [Fact]
    public void SetupCarriesDeckPayload()
    {
        // The Setup assembly is found through TermsText, a type it defines.
        var setup = typeof(CalneDex.Rmc260.Setup.TermsText).Assembly;
        // payload.zip must be an embedded resource that has the deck executable at the archive
        // root.
        using var stream = setup.GetManifestResourceStream("payload.zip")!;
        using var zip = new ZipArchive(stream);
        Assert.Contains(zip.Entries, e => e.FullName == "CALNEDEX.RMC260DECK.exe");
    }

    [Theory]
    [InlineData(typeof(UiText), "002_CalneDex/src/CalneDex/Rmc260/Deck/App.xaml")]
    [InlineData(typeof(CalneDex.Rmc260.Setup.TermsText), "003_CalneDexRmc260Setup/src/App.xaml")]
    public void StartWindowIsCompiledWhereStartupUriPoints(Type inProgram, string appXaml)
    {
        // WPF resolves App.xaml's relative StartupUri against the assembly root.
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "CalneDex.slnx"))) root = Path.GetDirectoryName(root)!;
        // StartupUri is read from the App.xaml source file, found by walking up from the test
        // output folder to the folder holding CalneDex.slnx.
        var startup = XDocument.Load(Path.Combine(root, appXaml)).Root!.Attribute("StartupUri")!.Value;
        var assembly = inProgram.Assembly;
        // WPF compiles XAML into BAML stored in the assembly's name.g.resources, keyed by
        // lower-case relative paths. That is why the expected key has its extension changed to
        // .baml and is lower-cased.
        using var reader = new ResourceReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources")!);
        var names = new List<string>();
        for (var entry = reader.GetEnumerator(); entry.MoveNext();) names.Add((string)entry.Key);
        Assert.Contains(Path.ChangeExtension(startup, ".baml").ToLowerInvariant(), names);
    }
}
