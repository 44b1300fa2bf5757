/*
 * Checks for a newer release by fetching a JSON manifest over HTTP and comparing its "version"
 * field with the running assembly's version. It can also download an installer. LookAsync turns
 * every outcome into an UpdateInfo message, including the network and parse failures it catches.
 * DownloadAsync is called separately with a URL, such as the DownloadUrl that LookAsync returned,
 * and it saves the file without running it.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace CalneDex.Rmc260.Deck;

/// <summary>
/// Update check: reads the version from the public version manifest and compares it with the
/// current version (nothing is installed automatically).
/// </summary>
public static class UpdateCheck
{
    /// <summary>The app's current version: the assembly's InformationalVersion, else its AssemblyVersion.</summary>
    public static string CurrentVersion
    {
        get
        {
            return _currentVersion;
        }
    }

    /// <summary>
    /// Computed once when the type initializes, so CurrentVersion never re-reads the assembly
    /// attributes.
    /// </summary>
    private static readonly string _currentVersion = ReadCurrentVersion();

    private static string ReadCurrentVersion()
    {
        string? info = Assembly.GetExecutingAssembly()
            .GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
        if (!string.IsNullOrWhiteSpace(info))
        {
            // Drops build metadata after '+', e.g. "1.4.2+a1b2c3" becomes "1.4.2", which
            // Version.TryParse can read.
            return info.Split('+')[0];
        }
        return Assembly.GetExecutingAssembly().GetName().Version?.ToString(3) ?? "0.0.0";
    }

    /// <summary>Reads the version and installer URL from the manifest and compares the version with the current one.</summary>
    public static async Task<UpdateInfo> LookAsync(string url)
    {
        // A blank argument means the deployment's default manifest address.
        var target = string.IsNullOrWhiteSpace(url) ? DefaultManifestUrl() : url;
        try
        {
            // A 20-second timeout surfaces as TaskCanceledException, which the catch below turns
            // into the network message.
            using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
            string body = await client.GetStringAsync(target.Trim());
            using JsonDocument document = JsonDocument.Parse(body);
            JsonElement root = document.RootElement;
            // Missing fields become "", so a manifest without "version" reaches the format-error
            // message; a non-string value makes GetString throw InvalidOperationException, which
            // is caught below.
            string latest = root.TryGetProperty("version", out JsonElement versionValue) ? versionValue.GetString() ?? "" : "";
            string notes = root.TryGetProperty("notes", out JsonElement notesValue) ? notesValue.GetString() ?? "" : "";
            string installerUrl = root.TryGetProperty("installer_url", out JsonElement installerValue) ? installerValue.GetString() ?? "" : "";
            // Both sides are first padded to three parts because Version ranks "1.2" (undefined
            // build) below "1.2.0"; without padding the same release would compare unequal.
            if (!Version.TryParse(Normalized(latest), out Version? latestVersion) ||
                !Version.TryParse(Normalized(CurrentVersion), out Version? currentVersion))
            {
                return new UpdateInfo { Message = UiText.T("Formát verzie sa nepodarilo prečítať.", "Could not read the version format.") };
            }
            // An equal or older manifest version both count as up to date.
            if (latestVersion <= currentVersion)
            {
                return new UpdateInfo { Message = UiText.T("Máte najnovšiu verziu - v" + CurrentVersion + ".", "Up to date - v" + CurrentVersion + ".") };
            }
            string message = UiText.T("K dispozícii je nová verzia: v" + latest + ".",
                                      "Update available: v" + latest + ".");
            if (notes.Length > 0) message += " - " + notes;
            // Available is set only when the manifest gave an installer URL; a newer version
            // without one still reports the message but offers no download.
            return new UpdateInfo { Message = message, DownloadUrl = installerUrl, Available = installerUrl.Length > 0 };
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException or JsonException or InvalidOperationException)
        {
            return new UpdateInfo { Message = UiText.T("Informácie o verzii sa nepodarilo získať - skontrolujte sieť.",
                                                       "Unable to fetch update info - check the network.") };
        }
    }

    private static string DefaultManifestUrl() => DeploymentSource.UpdateManifestUrl;

    /// <summary>
    /// Pads by counting dot-separated parts: "2" becomes "2.0.0" and "2.1" becomes "2.1.0", while
    /// three or four parts pass unchanged; "" has zero parts and stays "", which TryParse rejects.
    /// </summary>
    private static string Normalized(string version) => version.Split('.', StringSplitOptions.RemoveEmptyEntries).Length switch
    {
        1 => version + ".0.0",
        2 => version + ".0",
        _ => version,
    };

    /// <summary>Downloads the installer into a folder under the user's profile.
    /// It only downloads; nothing is installed automatically.</summary>
    public static async Task<string> DownloadAsync(string url)
    {
        // new Uri throws UriFormatException for relative or malformed strings before anything is
        // downloaded.
        var uri = new Uri(url);
        if (uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeHttp)
        {
            throw new InvalidOperationException(UiText.T("Neplatná adresa na stiahnutie (len http/https)",
                                                         "Invalid download URL (http/https only)"));
        }
        // The last path segment names the file and the query is ignored: ".../files/Setup.exe?x=1"
        // gives "Setup.exe", while a path ending in "/" gives "" and the fallback below.
        string name = Path.GetFileName(uri.LocalPath);
        if (string.IsNullOrWhiteSpace(name))
        {
            name = "CalneDex_RMC260Deck_" + CurrentVersion;
        }
        // CreateDirectory does nothing when the folder already exists.
        string directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads", "CalneDex_RMC260Deck");
        Directory.CreateDirectory(directory);
        string destination = Path.Combine(directory, name);
        using var client = new HttpClient { Timeout = TimeSpan.FromMinutes(5) };
        await using Stream input = await client.GetStreamAsync(uri);
        // File.Create overwrites a file of the same name, and the block closes it before the path
        // is returned, so callers can open it at once.
        await using (FileStream output = File.Create(destination))
        {
            await input.CopyToAsync(output);
        }
        return destination;
    }
}
