/*
 * Stores projects as indented JSON with camelCase names, with enums as camelCase strings and byte
 * arrays through HexByteArrayConverter. Also keeps up to 20 timestamped copies in a backups folder
 * next to the project file.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CalneDex.Rmc260.Core;

public static class ProjectStore
{
    public static readonly JsonSerializerOptions Options = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase), new HexByteArrayConverter() }
    };

    public const int CurrentSchema = 1;

    public static void Save(string path, ProtocolProject project)
    {
        // Stamps the current schema and update time on the passed project object itself.
        project.SchemaVersion = CurrentSchema;
        project.UpdatedAt = DateTimeOffset.Now;
        string directory = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
        string json = JsonSerializer.Serialize(project, Options);
        // Writes to a .tmp file first, then swaps it in with File.Replace, or moves it when no
        // file exists yet, so a failure during serialization or writing leaves the previous file
        // untouched.
        string temp = path + ".tmp";
        File.WriteAllText(temp, json);
        if (File.Exists(path)) File.Replace(temp, path, null);
        else File.Move(temp, path);
    }

    public static ProtocolProject Load(string path)
    {
        string json = File.ReadAllText(path);
        var project = JsonSerializer.Deserialize<ProtocolProject>(json, Options)
            ?? throw new InvalidDataException("Súbor projektu je prázdny.");
        // Files with a newer schema are rejected; files with the same or an older schema load.
        if (project.SchemaVersion > CurrentSchema)
            throw new InvalidDataException($"Súbor má schému {project.SchemaVersion}. Táto verzia aplikácie pozná schému {CurrentSchema}.");
        // Missing sections become defaults or empty lists, so other code can use them without null
        // checks. A blank heartbeat gets the built-in hex sequence with a 32 ms interval.
        project.Link ??= new SerialLinkSettings();
        project.Emulator ??= new EmulatorProfile();
        if (string.IsNullOrWhiteSpace(project.Emulator.HeartbeatHex))
        {
            project.Emulator.HeartbeatHex = "03 04 6E 01";
            project.Emulator.HeartbeatIntervalMs = 32;
        }
        project.RawLog ??= [];
        project.Mappings ??= [];
        project.Revisions ??= [];
        project.TestCommands ??= [];
        project.Notes ??= [];
        return project;
    }

    public static string Backup(string path)
    {
        // Returns an empty string when there is nothing to back up. The stamp has one-second
        // resolution and the copy never overwrites, so a second backup within the same second
        // throws.
        if (!File.Exists(path)) return "";
        string dir = Path.Combine(Path.GetDirectoryName(path), "backups");
        Directory.CreateDirectory(dir);
        string name = Path.GetFileNameWithoutExtension(path);
        string stamp = DateTime.Now.ToString("yyyyMMdd-HHmmss");
        string target = Path.Combine(dir, $"{name}-{stamp}.rmc260.json");
        File.Copy(path, target, overwrite: false);
        TrimBackups(dir, name, 20);
        return target;
    }

    private static void TrimBackups(string directory, string name, int keep)
    {
        // Keeps the newest 20 by creation time; failed deletes are ignored.
        var files = new DirectoryInfo(directory).GetFiles(name + "-*.rmc260.json")
            .OrderByDescending(f => f.CreationTimeUtc).ToList();
        foreach (var old in files.Skip(keep))
        {
            try { old.Delete(); }
            catch { }
        }
    }
}
