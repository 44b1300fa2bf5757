/*
 * Keeps each deck profile as an indented JSON file in a per-target folder under the configured
 * profile root. It also tracks, for each target, which profile was used last, and which target the
 * machine used last. Load and Open first run EnsureLayout, which moves older flat files into
 * per-target folders. They then resolve a profile through the last-active pointer, the
 * alphabetically first saved name, a legacy single file, or a freshly created default. Every read
 * passes through ReadProfile, which fills missing collections and repairs out-of-range settings,
 * and every Save rewrites the profile and both pointers.
 */
using System.IO;
using System.Text.Json;
using Resources;

namespace CalneDex.Rmc260.Deck;

/// <summary>
/// Persisted deck setup.
/// </summary>
public sealed class DeckProfile
{
    public string Name          { get; set; } = StringTable.Str48();
    public string VmixHost      { get; set; } = StringTable.Str50();
    public int    VmixPort      { get; set; } = 8099;
    public int    VmixWebPort   { get; set; } = 8088;
    public bool   InvertTbar    { get; set; } = false;
    /// <summary>
    /// The 0..3 range is enforced only when a profile is read from disk, where ReadProfile clamps
    /// it; Copy and Save pass the value through unchanged.
    /// </summary>
    public int    Bank          { get; set; } = 0;         // 0..3
    /// <summary>
    /// ReadProfile and Copy raise values below 1 to 1, so a loaded or copied profile always steps
    /// by at least one.
    /// </summary>
    public int    EncoderStep   { get; set; } = 1;
    /// <summary>
    /// Only the values NormalizeTarget recognises survive a load or save; any other text falls back
    /// to the default target.
    /// </summary>
    public string Target        { get; set; } = StringTable.Str47();
    public string AtemHost      { get; set; } = StringTable.Str3();
    public int    AtemPort      { get; set; } = 9910;
    public string ResolumeHost  { get; set; } = StringTable.Str50();
    public int    ResolumePort  { get; set; } = 8080;

    /// <summary>
    /// Copy clones each macro and its step list, so edits to a copy never reach the source macros.
    /// </summary>
    public List<DeckMacro> Macros { get; set; } = new();

    /// <summary>
    /// A JSON null leaves these dictionaries null after deserialization; ReadProfile replaces null
    /// with an empty ordinal dictionary, so callers can index them without null checks.
    /// </summary>
    public Dictionary<string, string> Assignments { get; set; } = new(StringComparer.Ordinal);
    public Dictionary<string, string> AtemAssignments { get; set; } = new(StringComparer.Ordinal);
    public Dictionary<string, string> ResolumeAssignments { get; set; } = new(StringComparer.Ordinal);

    // Profiles live in <profile root>/<profiles folder>/<target>. Each target gets its own profiles AND its own
    // last-active pointer in the profile root.
    public static string DefaultRoot { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), StringTable.Str6(), StringTable.Str7());
    /// <summary>
    /// Read on every access, so after UseFolder changes AppSettings every path below follows the
    /// new root at once.
    /// </summary>
    private static string RootDir    => AppSettings.Current.ProfileRoot;     // what a profile saves INTO
    /// <summary>
    /// ProfileDir nests the per-target folders inside this folder, and EnsureLayout migrates any
    /// loose profile files it finds directly in it.
    /// </summary>
    private static string ProfilesFolder => Path.Combine(RootDir, StringTable.Str43());
    /// <summary>
    /// One pointer file per normalized target sits in the root, holding only the name of that
    /// target's last saved profile.
    /// </summary>
    private static string LastFile(string target) => Path.Combine(RootDir, StringTable.Str53() + NormalizeTarget(target) + StringTable.Str54());
    private static readonly JsonSerializerOptions Json = new() { WriteIndented = true };

    /// <summary>
    /// Trims and lower-cases before comparing, so any casing or surrounding spaces of the two
    /// recognised values map to them; null, blank or unknown text falls back to the default target.
    /// </summary>
    public static string NormalizeTarget(string? target)
    {
        var t = target?.Trim().ToLowerInvariant();
        if (t == StringTable.Str45()) return StringTable.Str45();
        if (t == StringTable.Str46()) return StringTable.Str46();
        return StringTable.Str47();
    }

    // Load this device's target and its last-used profile.
    public static DeckProfile Load() { EnsureLayout(); return Open(ReadTarget()); }

    /// <summary>
    /// Resolution order is the profile named in this target's pointer, then the first name in
    /// Names' alphabetical order, then, for the default target only, a legacy single-file profile.
    /// That legacy profile is renamed, re-targeted and saved into the new layout. Otherwise a new
    /// default profile is created and saved, so every path returns a profile.
    /// </summary>
    public static DeckProfile Open(string target)
    {
        target = NormalizeTarget(target);
        EnsureLayout();
        // A missing pointer yields ReadText's fallback text; when that or the stored name matches
        // no profile, Find returns null and the fallbacks below run.
        var lastName = ReadText(LastFile(target));
        var profile = Find(target, lastName);
        if (profile is not null) return profile;

        // With profiles named "Beta" and "alpha" and a stale pointer, this opens "alpha", because
        // Names sorts case-insensitively.
        var first = Names(target).FirstOrDefault();
        if (!string.IsNullOrWhiteSpace(first)) { profile = Find(target, first); if (profile is not null) return profile; }

        if (target == StringTable.Str47() && File.Exists(LegacyProfileFile))
        {
            var legacy = ReadProfile(LegacyProfileFile);
            if (legacy is not null)
            {
                legacy.Name = StringTable.Str48();
                legacy.Target = StringTable.Str47();
                // Saving writes the migrated profile into the per-target folder and updates both
                // pointers, so the next Open finds it through the pointer; the legacy file itself
                // stays in place.
                legacy.Save();
                return legacy;
            }
        }
        return Create(target);
    }

    /// <summary>
    /// Parses every matching file instead of trusting file names, so the list shows the Name stored
    /// inside each file. Unreadable files are skipped, blank names are dropped, and names that
    /// differ only by case are listed once. The folder is created first so enumeration has a folder
    /// to read.
    /// </summary>
    public static IReadOnlyList<string> Names(string target)
    {
        target = NormalizeTarget(target);
        string dir = ProfileDir(target);
        Directory.CreateDirectory(dir);

        return Directory.EnumerateFiles(dir, StringTable.Str49())
                        .Select(ReadProfile).Where(p => p is not null)
                        .Select(p => p!.Name).Where(n => !string.IsNullOrWhiteSpace(n))
                        .Distinct(StringComparer.OrdinalIgnoreCase)
                        .OrderBy(n => n, StringComparer.CurrentCultureIgnoreCase)
                        .ToList();
    }

    /// <summary>
    /// Matches the stored Name case-insensitively, not the file name, and returns the first match
    /// in enumeration order. The result's Target is set to the folder's target, so a file copied
    /// between target folders opens under the folder it sits in.
    /// </summary>
    public static DeckProfile? Find(string target, string? name)
    {
        if (string.IsNullOrWhiteSpace(name)) return null;
        target = NormalizeTarget(target);
        string dir = ProfileDir(target);
        Directory.CreateDirectory(dir);
        foreach (var file in Directory.EnumerateFiles(dir, StringTable.Str49()))
        {
            var p = ReadProfile(file);
            if (p is not null && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) { p.Target = target; return p; }
        }
        return null;
    }

    /// <summary>
    /// Returns an independent copy under a new name, with new macro, step-list and dictionary
    /// instances. It applies the same floors ReadProfile uses for step, port and host values, but
    /// copies Bank as is. Nothing is written until Save is called on the copy.
    /// </summary>
    public DeckProfile Copy(string name) => new()
    {
        Name = name, VmixHost = VmixHost, VmixPort = VmixPort, VmixWebPort = VmixWebPort,
        InvertTbar = InvertTbar, Bank = Bank, EncoderStep = EncoderStep < 1 ? 1 : EncoderStep,
        Target = NormalizeTarget(Target), AtemHost = AtemHost,
        AtemPort = AtemPort <= 0 ? 9910 : AtemPort, ResolumeHost = string.IsNullOrWhiteSpace(ResolumeHost) ? StringTable.Str50() : ResolumeHost,
        ResolumePort = ResolumePort <= 0 ? 8080 : ResolumePort,
        Macros = (Macros ?? new List<DeckMacro>()).Select(c => new DeckMacro { Name = c.Name, Steps = new List<string>(c.Steps) }).ToList(),
        Assignments = new Dictionary<string, string>(Assignments ?? new(), StringComparer.Ordinal),
        AtemAssignments = new Dictionary<string, string>(AtemAssignments ?? new(), StringComparer.Ordinal),
        ResolumeAssignments = new Dictionary<string, string>(ResolumeAssignments ?? new(), StringComparer.Ordinal)
    };

    /// <summary>
    /// Writes three files in order: the profile, this target's last-active pointer, and the
    /// machine-wide last-target pointer, so the next Load reopens exactly this profile. The name
    /// and target are normalized before any path is built, so the file lands where Find and Open
    /// will look.
    /// </summary>
    public void Save()
    {
        // Trimmed as the pointer is read back, so Find matches the stored name after a reload.
        Name = string.IsNullOrWhiteSpace(Name) ? StringTable.Str48() : Name.Trim();
        Target = NormalizeTarget(Target);
        var dir = ProfileDir(Target);
        Directory.CreateDirectory(dir);
        var json = JsonSerializer.Serialize(this, Json);
        // Overwrites any existing file whose sanitized name is the same.
        File.WriteAllText(ProfileFile(Target, Name), json);
        File.WriteAllText(LastFile(Target), Name);
        File.WriteAllText(Path.Combine(RootDir, StringTable.Str51()), Target);
    }

    private static DeckProfile Create(string target)
    {
        // Saving at once makes the new default profile the target's last-active one, so later
        // Opens return it through the pointer.
        var p = new DeckProfile { Name = StringTable.Str48(), Target = NormalizeTarget(target) };
        p.Save();
        return p;
    }

    // One-time move of profiles saved flat in the profiles folder into their per-target folders,
    // plus the old last-active pointer into the default target's pointer.
    private static void EnsureLayout()
    {
        // Also creates the profiles folder on first run, because the enumeration below needs it to
        // exist.
        Directory.CreateDirectory(ProfilesFolder);

        // Only files directly in the folder are listed, so per-target subfolders are left alone;
        // ToList fixes the list before files are deleted inside the loop.
        foreach (var file in Directory.EnumerateFiles(ProfilesFolder, StringTable.Str49()).ToList())
        {
            // Unreadable files are skipped and stay where they are.
            var p = ReadProfile(file); if (p is null) continue;
            var to = ProfileFile(p.Target, p.Name);
            Directory.CreateDirectory(Path.GetDirectoryName(to)!);
            // An existing per-target file takes precedence; the flat file is deleted in both
            // cases, so each file is migrated only once.
            if (!File.Exists(to)) File.Copy(file, to);
            File.Delete(file);
        }
        var from = Path.Combine(RootDir, StringTable.Str52());
        var last = LastFile(StringTable.Str47());
        // The old pointer is copied only when the default target has none, so it never replaces a
        // newer pointer; the old file remains.
        if (!File.Exists(last) && File.Exists(from)) File.Copy(from, last);
    }

    private static string ReadTarget()
    {
        // Reads the pointer Save writes; if it is missing or blank, the default target is used.
        var t = ReadText(Path.Combine(RootDir, StringTable.Str51()));
        if (!string.IsNullOrWhiteSpace(t)) return NormalizeTarget(t);
        return StringTable.Str47();
    }

    /// <summary>
    /// Trimming drops surrounding whitespace, such as a trailing newline in a hand-edited pointer
    /// file.
    /// </summary>
    private static string ReadText(string file) =>
        File.Exists(file) ? File.ReadAllText(file).Trim() : StringTable.Str3();

    private static string ProfileDir(string target) => Path.Combine(ProfilesFolder, NormalizeTarget(target));
    private static string LegacyProfileFile => Path.Combine(RootDir, StringTable.Str44());

    /// <summary>
    /// Any exception while reading or parsing returns null, which Names, Find and EnsureLayout all
    /// skip, and a JSON literal null yields a default profile. Null collections become empty, and
    /// settings outside the accepted ranges are reset to their defaults. A blank Name takes the
    /// file name without its extension, so "Studio.json" gives "Studio".
    /// </summary>
    private static DeckProfile? ReadProfile(string file)
    {
        try
        {
            var p = JsonSerializer.Deserialize<DeckProfile>(File.ReadAllText(file), Json) ?? new DeckProfile();
            p.Assignments ??= new(StringComparer.Ordinal);
            p.AtemAssignments ??= new(StringComparer.Ordinal);
            p.ResolumeAssignments ??= new(StringComparer.Ordinal);
            p.Macros ??= new();
            p.Bank = Math.Clamp(p.Bank, 0, 3);
            if (p.EncoderStep < 1) p.EncoderStep = 1;
            p.Target = NormalizeTarget(p.Target);
            if (p.AtemPort <= 0) p.AtemPort = 9910;
            if (string.IsNullOrWhiteSpace(p.ResolumeHost)) p.ResolumeHost = StringTable.Str50();
            if (p.ResolumePort <= 0) p.ResolumePort = 8080;
            if (string.IsNullOrWhiteSpace(p.Name)) p.Name = Path.GetFileNameWithoutExtension(file);
            return p;
        }
        catch { return null; }
    }

    /// <summary>
    /// Trims the name, then replaces every character the OS forbids in file names with an
    /// underscore; on Windows, "Cam 1/2" becomes "Cam 1_2". If nothing is left, the fallback name
    /// from Str55 is used, so any Name maps to a usable path.
    /// </summary>
    private static string ProfileFile(string target, string name)
    {
        var invalid = Path.GetInvalidFileNameChars();
        var safe = new string(name.Trim().Select(ch => invalid.Contains(ch) ? '_' : ch).ToArray()).Trim();
        if (safe.Length == 0) safe = StringTable.Str55();
        return Path.Combine(ProfileDir(target), safe + StringTable.Str56());
    }

    // Point this machine at a new profile folder WITHOUT losing anything already set up on it.
    // The first time a folder is adopted, the current profiles and pointer files are copied IN;
    // after that, machines pointed at the same path share one set of profiles.
    public static string UseFolder(string folder)
    {
        // GetFullPath lets relative and absolute spellings of the same folder compare equal below.
        folder = Path.GetFullPath(folder.Trim());
        Directory.CreateDirectory(folder);

        // Copy the profiles and pointers first — this must land before AppSettings persists the new root.
        var oldRoot = Path.GetFullPath(RootDir);
        // Selecting the current root again, even in different casing, copies nothing.
        if (!string.Equals(oldRoot, folder, StringComparison.OrdinalIgnoreCase))
        {
            // Copy does nothing when the destination profiles folder already exists, so a machine
            // joining a shared folder does not overwrite the profiles already there.
            Copy(Path.Combine(oldRoot, StringTable.Str43()),
                 Path.Combine(folder, StringTable.Str43()));
            // Each pointer is copied only if missing at the destination, so pointers already in
            // the folder are kept.
            foreach (var ptr in new[] { StringTable.Str57(),
                                        StringTable.Str58(),
                                        StringTable.Str59(),
                                        StringTable.Str51(),
                                        StringTable.Str52() })
                CopyFile(Path.Combine(oldRoot, ptr), Path.Combine(folder, ptr));
        }

        AppSettings.Current.ProfileRoot = folder;     // only now, once the move is complete
        AppSettings.Current.Save();
        return folder;
    }

    /// <summary>
    /// Copies a whole tree recursively, but only into a destination folder that does not exist yet;
    /// an existing destination skips the whole copy.
    /// </summary>
    private static void Copy(string src, string dst)
    {
        if (!Directory.Exists(src) || Directory.Exists(dst)) return;   // destination already has its own
        foreach (var file in Directory.EnumerateFiles(src, StringTable.Str60(), SearchOption.AllDirectories))
        {
            var to = Path.Combine(dst, Path.GetRelativePath(src, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to)!);
            File.Copy(file, to);
        }
    }

    /// <summary>
    /// A missing source or an existing destination makes this a silent no-op.
    /// </summary>
    private static void CopyFile(string src, string dst)
    {
        if (File.Exists(src) && !File.Exists(dst)) File.Copy(src, dst);
    }
}
