// A snapshot of vMix's state, and the polling of its HTTP API.

using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace CalneDex.Rmc260.Deck;

/// <summary>A snapshot of vMix's state. `Program` and `Preview` are input numbers (0: none or unreadable).
/// `Tiles` describes the inputs row by row, `Buses` holds the volumes of the seven audio buses.</summary>
public record struct VmixSnapshot(
    int Program, int Preview,
    bool Overlay1, bool Overlay2, bool Overlay3, bool Overlay4,
    bool FadeToBlack, bool Recording, bool Streaming, bool MultiCorder,
    int MasterVolume, bool MasterMuted, string Tiles, string Buses, int Headphones)
{
    /// <summary>The overlay with this vMix number (1..4); out of range gives false.</summary>
    public bool Overlay(int number) => number switch
    {
        1 => Overlay1,
        2 => Overlay2,
        3 => Overlay3,
        4 => Overlay4,
        _ => false,
    };
}

/// <summary>Polls vMix's `GET /api` every 300 ms and hands each snapshot read to
/// <see cref="Updated"/>.</summary>
public sealed class VmixWatch : IDisposable
{
    /// <summary>
    /// The 800 ms timeout is longer than the 300 ms polling period, so one slow request can span
    /// several ticks, which the _busy guard then skips.
    /// </summary>
    private readonly HttpClient _http = new() { Timeout = TimeSpan.FromMilliseconds(800) };
    /// <summary>
    /// Called at the start of every tick, so a new host or port is used on the next poll.
    /// </summary>
    private readonly Func<(string Host, int Port)> _endpoint;
    private Timer? _timer;
    /// <summary>
    /// 0 when idle, 1 while a tick runs; changed only through Interlocked so two timer callbacks
    /// cannot both start a request.
    /// </summary>
    private int _busy;
    /// <summary>
    /// Set by the first reported failure and cleared by a successful parse, so Failed fires once
    /// per unbroken run of failures.
    /// </summary>
    private bool _failNotified;
    public event Action<VmixSnapshot>? Updated;
    public event Action<string>? Failed;   // the reason (first failure of a series)
    public VmixWatch(Func<(string Host, int Port)> endpoint) => _endpoint = endpoint;

    /// <summary>Starts polling (the endpoint is read on every tick, so a host change works without a restart).</summary>
    public void Start()
    {
        _timer?.Dispose();
        // Timer callbacks run on thread-pool threads, first after 200 ms and then every 300 ms;
        // any earlier timer is disposed first, so calling Start twice does not double the polling.
        _timer = new Timer(state => _ = TickAsync(), null, dueTime: 200, period: 300);
    }

    /// <summary>Pauses polling.</summary>
    public void Pause() { _timer?.Dispose(); _timer = null; }
    public void Dispose() { _timer?.Dispose(); _http.Dispose(); }

    private async Task TickAsync()
    {
        // If an earlier tick still holds the flag, this tick is dropped, not queued.
        if (Interlocked.Exchange(ref _busy, 1) == 1) { return; }
        try
        {
            (string host, int port) = _endpoint();
            // The request address is built from string-table pieces placed around the host and
            // port.
            string xml = await _http.GetStringAsync(Resources.StringTable.CachedString1373() + host + Resources.StringTable.Str113() + port + Resources.StringTable.CachedString1374());
            var snap = Parse(xml);
            // Cleared only after Parse succeeds, so a reply that cannot be parsed still counts
            // toward the failure run.
            _failNotified = false;
            // Handlers run on a thread-pool thread, not the UI thread; an exception of the
            // filtered types thrown by a handler is also caught below and reported through Failed.
            Updated?.Invoke(snap);
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException or System.Xml.XmlException or InvalidOperationException or FormatException)
        {
            // timeout, refusal or parse error: only the first failure of a series is reported
            if (!_failNotified) { _failNotified = true; Failed?.Invoke(UiText.T(Resources.StringTable.CachedString1375(), Resources.StringTable.CachedString1376())); }
        }
        finally { Interlocked.Exchange(ref _busy, 0); }
    }

    /// <summary>Parses the XML from `/api`: input numbers, flags (compared ignoring case) and volumes;
    /// a missing volume attribute gives 100.</summary>
    private static VmixSnapshot Parse(string xml)
    {
        // Every lookup is null-propagated, so a missing element or attribute gives 0, false or
        // 100.
        var root = XDocument.Parse(xml).Root;
        return new VmixSnapshot(
            Program: Num(root, Resources.StringTable.CachedString1267()),
            Preview: Num(root, Resources.StringTable.hy()),
            Overlay1: Flag(root, 1),
            Overlay2: Flag(root, 2),
            Overlay3: Flag(root, 3),
            Overlay4: Flag(root, 4),
            FadeToBlack: string.Equals(root?.Element(Resources.StringTable.CachedString1268())?.Value, Resources.StringTable.CachedString1269(), StringComparison.OrdinalIgnoreCase),
            Recording: string.Equals(root?.Element(Resources.StringTable.CachedString1270())?.Value, Resources.StringTable.CachedString1269(), StringComparison.OrdinalIgnoreCase),
            Streaming: string.Equals(root?.Element(Resources.StringTable.CachedString1271())?.Value, Resources.StringTable.CachedString1269(), StringComparison.OrdinalIgnoreCase),
            MultiCorder: string.Equals(root?.Element(Resources.StringTable.CachedString1272())?.Value, Resources.StringTable.CachedString1269(), StringComparison.OrdinalIgnoreCase),
            MasterVolume: Volume(root?.Element(Resources.StringTable.GetString690())?.Element(Resources.StringTable.CachedString1273())?.Attribute(Resources.StringTable.CachedString1274())),
            MasterMuted: string.Equals((string?)root?.Element(Resources.StringTable.GetString690())?.Element(Resources.StringTable.CachedString1273())?.Attribute(Resources.StringTable.CachedString1275()), Resources.StringTable.CachedString1269(), StringComparison.OrdinalIgnoreCase),
            Tiles: Tiles(root),
            Buses: Buses(root),
            Headphones: Volume(root?.Element(Resources.StringTable.GetString690())?.Element(Resources.StringTable.CachedString1273())?.Attribute(Resources.StringTable.CachedString1276())));
    }

    /// <summary>
    /// Returns seven volumes in the fixed order of the suffix array, joined by one separator; each
    /// element name is a shared prefix plus its suffix, so a reply without that section yields
    /// seven 100s.
    /// </summary>
    private static string Buses(XElement? root)
    {
        XElement? mix = root?.Element(Resources.StringTable.GetString690());
        var rows = new string[7];
        string[] suffix = new[] { Resources.StringTable.CachedString1277(), Resources.StringTable.CachedString1278(), Resources.StringTable.CachedString1279(), Resources.StringTable.CachedString1280(), Resources.StringTable.CachedString1281(), Resources.StringTable.CachedString1282(), Resources.StringTable.CachedString1283() };
        for (int i = 0; i < suffix.Length; i++)
        {
            rows[i] = Volume(mix?.Element(Resources.StringTable.CachedString1284() + suffix[i])?.Attribute(Resources.StringTable.CachedString1274())).ToString();
        }
        return string.Join(Resources.StringTable.CachedString1285(), rows);
    }

    /// <summary>
    /// Builds one row per input with a positive number, rows joined by one separator and seven
    /// fields per row (number, title, volume, muted flag, gain, balance, audio flag) joined by
    /// another.
    /// </summary>
    private static string Tiles(XElement? root)
    {
        var rows = new System.Collections.Generic.List<string>();
        foreach (XElement input in root?.Element(Resources.StringTable.CachedString1286())?.Elements(Resources.StringTable.CachedString1287()) ?? Array.Empty<XElement>())
        {
            // A missing number attribute gives 0, so such inputs are skipped along with zero or
            // negative numbers.
            int number = (int?)input.Attribute(Resources.StringTable.CachedString1288()) ?? 0;
            if (number <= 0)
            {
                continue;
            }
            // The title falls back from one attribute to a second, then to a string-table default;
            // tabs and vertical bars are replaced by spaces.
            string title = ((string?)input.Attribute(Resources.StringTable.CachedString1289()) ?? (string?)input.Attribute(Resources.StringTable.CachedString1290()) ?? Resources.StringTable.Str3()).Replace('\t', ' ').Replace('|', ' ');
            bool hasAudio = input.Attribute(Resources.StringTable.CachedString1274()) != null;
            int volume = Volume(input.Attribute(Resources.StringTable.CachedString1274()));
            bool muted = string.Equals((string?)input.Attribute(Resources.StringTable.CachedString1275()), Resources.StringTable.CachedString1269(), StringComparison.OrdinalIgnoreCase);
            // Gain is kept within 0..24: 30 becomes 24 and -5 becomes 0.
            int gain = Math.Clamp((int?)input.Attribute(Resources.StringTable.CachedString1291()) ?? 0, 0, 24);
            int balance = Balance(input);
            // Booleans are written as one of two string-table entries; input 3 with no volume
            // attribute gives volume 100 and the false entry for its audio flag.
            rows.Add(number + Resources.StringTable.CachedString1292() + title + Resources.StringTable.CachedString1292() + volume + Resources.StringTable.CachedString1292() + (muted ? Resources.StringTable.hU() : Resources.StringTable.Hx()) + Resources.StringTable.CachedString1292() + gain + Resources.StringTable.CachedString1292() + balance + Resources.StringTable.CachedString1292() + (hasAudio ? Resources.StringTable.hU() : Resources.StringTable.Hx()));
        }
        return string.Join(Resources.StringTable.GetString705(), rows);
    }

    /// <summary>
    /// Returns the attribute as a whole percentage in -100..100, or 0 when it is absent or not a
    /// number in invariant culture.
    /// </summary>
    private static int Balance(XElement input)
    {
        if (!double.TryParse((string?)input.Attribute(Resources.StringTable.CachedString1293()), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double value))
        {
            return 0;
        }
        // Values within ±1 are treated as fractions: 0.35 gives 35, -0.5 gives -50 and 1 gives
        // 100, while 42.6 rounds to 43 and 250 clamps to 100.
        if (Math.Abs(value) <= 1d)
        {
            value *= 100d;
        }
        return (int)Math.Clamp(Math.Round(value), -100d, 100d);
    }

    /// <summary>
    /// vMix reports volumes with decimals, such as 74.41, which round to a whole percentage; a
    /// missing attribute gives 100.
    /// </summary>
    private static int Volume(XAttribute? attribute) => attribute is null ? 100 : (int)Math.Round((double)attribute);

    /// <summary>
    /// A missing element or non-integer text gives 0, so 0 covers both absent and unreadable
    /// values.
    /// </summary>
    private static int Num(XElement? root, string name) =>
        int.TryParse(root?.Element(name)?.Value, out int v) ? v : 0;

    /// <summary>
    /// True when any child has the given number attribute and inner text parsing to a positive
    /// integer; number 2 with text 5 is active, text 0 or empty is not.
    /// </summary>
    private static bool Flag(XElement? root, int number) =>
        root?.Element(Resources.StringTable.CachedString1294())?.Elements(Resources.StringTable.CachedString1295())
           .Any(i => (int?)i.Attribute(Resources.StringTable.CachedString1288()) == number && int.TryParse(i.Value, out int v) && v > 0) == true;
}
