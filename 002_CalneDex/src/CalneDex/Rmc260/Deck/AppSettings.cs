/*
 * Keeps one shared settings object backed by a JSON file under the user's local application data
 * folder. Current loads it lazily, and Save writes an instance back and makes it the shared one.
 * Load repairs blank or null values, so callers get non-null strings and a usable profile root.
 */
using System.IO;
using System.Text.Json;

namespace CalneDex.Rmc260.Deck;

public sealed class AppSettings
{
    private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = true };
    private static AppSettings? _current;
    private static readonly string SettingsPath = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
        "CalneDex", "RMC260Deck", "settings.json");

    public string ProfileRoot { get; set; } = DeckProfile.DefaultRoot;
    public string LicenseNumber { get; set; } = "";
    public string LicenseToken { get; set; } = "";
    public bool LicenseTrial { get; set; }
    public string LicenseExpiredOn { get; set; } = "";
    public string UpdateUrl { get; set; } = "";
    public string Language { get; set; } = UiLanguage.Default;

    /// <summary>
    /// The first access reads the file; later accesses return the cached instance until Save
    /// replaces it.
    /// </summary>
    public static AppSettings Current => _current ??= Load();
    public static string SettingsFile => SettingsPath;

    public void Save()
    {
        if (string.IsNullOrWhiteSpace(ProfileRoot)) ProfileRoot = DeckProfile.DefaultRoot;
        Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile)!);
        File.WriteAllText(SettingsFile, JsonSerializer.Serialize(this, JsonOptions));
        // This instance becomes the shared one even if it was not obtained from Current.
        _current = this;
    }

    private static AppSettings Load()
    {
        // Any read or parse failure falls back to defaults, so a corrupt file is not reported.
        try
        {
            if (!File.Exists(SettingsFile)) return new AppSettings();
            var loadedSettings = JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(SettingsFile), JsonOptions) ?? new AppSettings();
            if (string.IsNullOrWhiteSpace(loadedSettings.ProfileRoot)) loadedSettings.ProfileRoot = DeckProfile.DefaultRoot;
            loadedSettings.LicenseNumber ??= ""; loadedSettings.LicenseToken ??= ""; loadedSettings.LicenseExpiredOn ??= ""; loadedSettings.UpdateUrl ??= "";
            // Any language other than English, including a missing one, becomes the default
            // language.
            loadedSettings.Language = loadedSettings.Language == UiLanguage.English ? UiLanguage.English : UiLanguage.Default;
            return loadedSettings;
        }
        catch { return new AppSettings(); }
    }
}
