/*
 * Builds the export files from a protocol project and its captured serial chunks. MappingJson
 * assembles one JSON document from the link settings, the panel control catalog and every mapping,
 * each shaped by ToExport. The other methods each walk a chunk sequence once and render it as CSV,
 * aligned text or a joined byte array. TimelineCsv and BinaryStream agree on byte positions when
 * they get the same chunks in the same order, so a timeline row locates its chunk inside the
 * binary file.
 */
using System.Text;
using System.Text.Json;

namespace CalneDex.Rmc260.Core;

/// <summary>
/// Exporty sú ľudsky čitateľná dokumentácia.
/// </summary>
public static class ExportEngine
{
    public static string MappingJson(ProtocolProject project)
    {
        // Completion is computed over all mappings whatever their origin, and its percent is
        // rounded to one decimal below, so 42.857 becomes 42.9.
        var completion = MappingEngine.Completion(project.Mappings);
        // Mappings are filtered by Origin so that hardware entries and simulated entries land in
        // separate arrays and are never mixed.
        var document = new
        {
            schema = "calnedex.rmc260.mapping",
            schemaVersion = 1,
            device = "Datavideo RMC-260",
            targetSwitcher = "SE-1200MU",
            protocolStatus = "discovery",
            generatedAt = DateTimeOffset.Now,
            protocolRevision = project.ProtocolRevision,
            warning = "Položky so statusom confirmed a origin hardware sú experimentálne potvrdené v tomto projekte. Všetko ostatné je neoverené. Simulované dáta nie sú protokol pultu.",
            completionPercent = Math.Round(completion.Percent, 1),
            serial = new
            {
                project.Link.BaudRate,
                project.Link.DataBits,
                project.Link.Parity,
                project.Link.StopBits,
                project.Link.Handshake,
                note = "Predvolené 19200 8O1 vychádza z manuálu a z portu SE-1200MU. Produktová stránka uvádza aj 38400 ODD. Hodnota nie je overená zachytením."
            },
            controls = PanelCatalog.All.Select(c => new { c.Id, c.Name, sublabel = c.Sublabel, c.Group, kind = c.Kind.ToString(), primaryEvent = c.PrimaryEvent.ToString(), c.LabelSource }),
            mappings = project.Mappings.Where(m => m.Origin == DataOrigin.Hardware).Select(ToExport),
            simulatedMappings = project.Mappings.Where(m => m.Origin == DataOrigin.Simulated).Select(ToExport)
        };
        // Serialization uses the options object that ProjectStore exposes, so names and formatting
        // follow the project's stored files.
        return JsonSerializer.Serialize(document, ProjectStore.Options);
    }

    public static string CommunicationCsv(IEnumerable<RawChunk> chunks)
    {
        var sb = new StringBuilder();
        // The header order must match the Append order in each row. The hex, dec and ascii fields
        // are escaped because their text can contain commas or quotes.
        sb.AppendLine("sequence,timestamp,origin,channel,port,length,hex,dec,ascii");
        foreach (var chunk in chunks)
        {
            // Numbers and timestamps use the invariant culture so the file parses the same in any
            // locale, and "O" is the round-trip ISO 8601 format.
            sb.Append(chunk.Sequence.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(',');
            sb.Append(chunk.Timestamp.ToString("O", System.Globalization.CultureInfo.InvariantCulture)).Append(',');
            sb.Append(chunk.Origin).Append(',');
            sb.Append(chunk.Channel).Append(',');
            sb.Append(Escape(chunk.Port)).Append(',');
            sb.Append(chunk.Data.Length.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(',');
            sb.Append(Escape(HexCodec.Format(chunk.Data, " "))).Append(',');
            sb.Append(Escape(HexCodec.FormatDecimal(chunk.Data))).Append(',');
            sb.Append(Escape(HexCodec.FormatAscii(chunk.Data))).AppendLine();
        }
        return sb.ToString();
    }

    public static string CommunicationText(IEnumerable<RawChunk> chunks)
    {
        var sb = new StringBuilder();
        foreach (var chunk in chunks)
        {
            // This output is for reading, not parsing: fields are separated by two spaces, nothing
            // is escaped, and timestamps are cut to millisecond precision.
            sb.Append(chunk.Timestamp.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture));
            sb.Append("  ").Append(chunk.Origin);
            sb.Append("  ").Append(chunk.Channel);
            sb.Append("  ").Append(chunk.Port);
            sb.Append("  HEX ").Append(HexCodec.Format(chunk.Data, " "));
            sb.Append("  DEC ").Append(HexCodec.FormatDecimal(chunk.Data));
            sb.Append("  BIN ").Append(HexCodec.FormatBinary(chunk.Data));
            sb.Append("  ASCII ").AppendLine(HexCodec.FormatAscii(chunk.Data));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Payloads are joined in enumeration order with no separators or framing, so chunk boundaries
    /// can only be recovered through TimelineCsv.
    /// </summary>
    public static byte[] BinaryStream(IEnumerable<RawChunk> chunks) => chunks.SelectMany(c => c.Data).ToArray();

    public static string TimelineCsv(IEnumerable<RawChunk> chunks)
    {
        var sb = new StringBuilder();
        sb.AppendLine("sequence,timestamp,origin,channel,port,offset,length");
        // Holds the running byte total of the earlier chunks, which is where this chunk starts in
        // BinaryStream. Chunks of 3 and 5 bytes get offsets 0 and 3, and the next chunk would
        // start at 8.
        long offset = 0;
        foreach (var chunk in chunks)
        {
            sb.Append(chunk.Sequence).Append(',');
            sb.Append(chunk.Timestamp.ToString("O", System.Globalization.CultureInfo.InvariantCulture)).Append(',');
            sb.Append(chunk.Origin).Append(',');
            sb.Append(chunk.Channel).Append(',');
            sb.Append(Escape(chunk.Port)).Append(',');
            sb.Append(offset.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(',');
            sb.Append(chunk.Data.Length.ToString(System.Globalization.CultureInfo.InvariantCulture)).AppendLine();
            offset += chunk.Data.Length;
        }
        return sb.ToString();
    }

    /// <summary>
    /// Enum values are written as strings and frames as space-separated hex. Constant holds one
    /// flag per byte position and is split into two index lists: flags true, false, true give
    /// constantIndexes 0, 2 and variableIndexes 1. The value field is null when the mapping has no
    /// Value.
    /// </summary>
    private static object ToExport(MappingRecord mapping) => new
    {
        mapping.Id,
        mapping.ControlId,
        @event = mapping.Event.ToString(),
        combinationIds = mapping.CombinationIds,
        status = mapping.Status.ToString(),
        origin = mapping.Origin.ToString(),
        mapping.VerificationCount,
        patterns = mapping.Patterns.Select(p => new
        {
            p.Length,
            p.MaskHex,
            example = HexCodec.Format(p.Example, " "),
            constantIndexes = p.Constant.Select((c, i) => (c, i)).Where(x => x.c).Select(x => x.i),
            variableIndexes = p.Constant.Select((c, i) => (c, i)).Where(x => !x.c).Select(x => x.i)
        }),
        value = mapping.Value is { } v
            ? new { v.ByteIndexes, v.Endian, v.Minimum, v.Maximum, v.UniqueCount, interpretation = v.Interpretation.ToString(), v.Evidence }
            : null,
        reverse = mapping.Reverse.Select(r => new { r.Hex, r.Note, r.Confirmed, origin = r.Origin.ToString() }),
        mapping.Notes,
        samples = mapping.Samples.Select(s => new { s.Timestamp, origin = s.Origin.ToString(), frames = s.Frames.Select(f => HexCodec.Format(f, " ")) })
    };

    /// <summary>
    /// A field containing a quote, comma or line feed is wrapped in quotes and its inner quotes are
    /// doubled, so a"b becomes "a""b". Other values pass through unchanged.
    /// </summary>
    private static string Escape(string value)
        => value.Contains('"') || value.Contains(',') || value.Contains('\n')
            ? '"' + value.Replace("\"", "\"\"") + '"'
            : value;
}
