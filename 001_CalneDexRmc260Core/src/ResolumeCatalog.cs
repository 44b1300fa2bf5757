/*
 * Turns a JSON state snapshot of the show into a ResolumeShow model of clips, columns and
 * composition opacity, then keeps that model current from single path/value change messages. Parse
 * builds the model once, and TryUpdate changes those same objects in place, deriving each column's
 * Connected flag from its clips. IsLive and Rows read the model for operator tables, using "res-…"
 * ids that TryClip and TryColumn parse back. Layer and column numbers are 1-based positions in the
 * JSON arrays, so update paths must use the same numbering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace CalneDex.Rmc260.Core;

/// <summary>Parser pre Resolume state feed.</summary>
public static class ResolumeCatalog
{
    public static ResolumeShow Parse(string json)
    {
        using var doc = JsonDocument.Parse(json);
        return Parse(doc.RootElement);
    }

    public static ResolumeShow Parse(JsonElement root)
    {
        // Accepts either the composition object itself or an envelope whose "value" object holds
        // "layers"; with the envelope, every later lookup, including the show name and opacity,
        // runs against the inner object.
        if (root.ValueKind == JsonValueKind.Object
            && root.TryGetProperty("value", out var value)
            && value.ValueKind == JsonValueKind.Object
            && value.TryGetProperty("layers", out _))
        {
            root = value;
        }

        var clips = new List<ResolumeClip>();
        if (root.TryGetProperty("layers", out var layers) && layers.ValueKind == JsonValueKind.Array)
        {
            var layerIndex = 0;
            foreach (var layer in layers.EnumerateArray())
            {
                // The counter advances before any skip, so a layer without a clips array still
                // uses up its number; if the second layer has no clips, the third layer's clips
                // still get Layer = 3, and columns follow the same rule.
                layerIndex++;
                if (!layer.TryGetProperty("clips", out var layerClips) || layerClips.ValueKind != JsonValueKind.Array)
                    continue;
                var columnIndex = 0;
                foreach (var clip in layerClips.EnumerateArray())
                {
                    columnIndex++;
                    var connected = clip.TryGetProperty("connected", out var flag) && IsConnected(flag);
                    var name = ReadName(clip);
                    // Empty Resolume slots exist; keep connected/populated
                    // slots and leave the rest out of the operator model.
                    if (name.Length == 0 && !connected) continue;
                    // An unnamed slot only reaches this point if it is connected, and it is kept
                    // under a placeholder such as "Klip 4" for column 4.
                    clips.Add(new ResolumeClip
                    {
                        Layer = layerIndex,
                        Column = columnIndex,
                        Name = name.Length == 0 ? $"Klip {columnIndex}" : name,
                        Connected = connected
                    });
                }
            }
        }

        var columns = new List<ResolumeColumn>();
        if (root.TryGetProperty("columns", out var columnArray)
            && columnArray.ValueKind == JsonValueKind.Array)
        {
            var index = 0;
            foreach (var element in columnArray.EnumerateArray())
            {
                index++;
                var name = ReadName(element);
                columns.Add(new ResolumeColumn
                {
                    Index = index,
                    Name = name.Length == 0 ? $"Stĺpec {index}" : name,
                    Connected = element.TryGetProperty("connected", out var flag) && IsConnected(flag)
                });
            }
        }
        // Some Resolume builds omit the column array but still expose clips.
        var clipCount = clips.Count == 0 ? 0 : clips.Max(clip => clip.Column);
        // Example: with 2 column entries but clips reaching Column 5, columns 3 to 5 are added
        // with placeholder names and Connected false, so every clip's column gets a row.
        var columnCount = Math.Max(columns.Count, clipCount);
        for (var index = columns.Count + 1; index <= columnCount; index++)
            columns.Add(new ResolumeColumn { Index = index, Name = $"Stĺpec {index}" });
        // A column counts as connected if the feed says so or any of its clips is connected; this
        // pass never clears a flag that was set from the feed.
        foreach (var column in columns)
            if (clips.Any(clip => clip.Column == column.Index && clip.Connected))
                column.Connected = true;

        return new ResolumeShow
        {
            Name = ReadName(root),
            Opacity = ReadOpacity(root),
            Columns = columns,
            Clips = clips
        };
    }

    /// <summary>Aplikuje jednu zmenu z ResolumeWebSocketu do modelu katalógu.</summary>
    public static bool TryUpdate(ResolumeShow show, string path, JsonElement value, out ResolumeShow next)
    {
        // next is always the same instance as show, so anyone holding show sees the change too.
        next = show;
        // Leading and trailing slashes are ignored, and the clip and column branches also accept
        // extra segments after "connected".
        var parts = path.Trim('/').Split('/');
        if (parts.Length >= 6
            && parts[0] == "composition"
            && parts[1] == "layers"
            && int.TryParse(parts[2], out var layer)
            && parts[3] == "clips"
            && int.TryParse(parts[4], out var column)
            && parts[5] == "connected")
        {
            var item = show.Clips.FirstOrDefault(clip => clip.Layer == layer && clip.Column == column);
            // Only clips kept by Parse can be updated; a change for a slot that was empty at parse
            // time returns false and is dropped.
            if (item == null) return false;
            item.Connected = IsConnected(value);
            // The column flag is recomputed from its clips alone, so a column marked connected by
            // the feed loses that flag once none of its clips is connected.
            TouchColumn(show, column);
            return true;
        }
        if (parts.Length >= 4
            && parts[0] == "composition"
            && parts[1] == "columns"
            && int.TryParse(parts[2], out var columnIndex)
            && parts[3] == "connected")
        {
            var target = show.Columns.FirstOrDefault(item => item.Index == columnIndex);
            if (target == null) return false;
            // A direct column message can set the flag but cannot clear it while a clip in that
            // column is still connected.
            target.Connected = IsConnected(value)
                || show.Clips.Any(clip => clip.Column == columnIndex && clip.Connected);
            return true;
        }
        if (parts.Length == 3
            && parts[0] == "composition"
            && parts[1] == "video"
            && parts[2] == "opacity")
        {
            // Unlike ReadOpacity this value is not clamped, and a non-numeric value sets opacity
            // to 0.
            show.Opacity = ReadNumber(value);
            return true;
        }
        return false;
    }

    /// <summary>Je daný target momentálne naozaj pripojený?</summary>
    public static bool IsLive(ResolumeShow show, string id)
    {
        if (TryClip(id, out var layer, out var column))
            return show.Clips.Any(clip => clip.Layer == layer
                && clip.Column == column && clip.Connected);
        if (TryColumn(id, out var index))
            return show.Columns.Any(item => item.Index == index && item.Connected);
        return false;
    }

    /// <summary>Riadky UI tabuľky.</summary>
    public static IReadOnlyList<(string Id, string Source, string Target, bool SheetOnly)> Rows(ResolumeShow show)
    {
        // The opacity row always comes first and is the only one flagged SheetOnly; columns follow
        // in index order, then clips by layer and then column.
        var rows = new List<(string Id, string Source, string Target, bool SheetOnly)>
        {
            ("res-opacity", "Obraz", "Priehľadnosť kompozície", true)
        };
        foreach (var column in show.Columns.OrderBy(item => item.Index))
            rows.Add(($"res-col-{column.Index}", "Stĺpec", column.Name, false));
        foreach (var clip in show.Clips
            .OrderBy(item => item.Layer)
            .ThenBy(item => item.Column))
            rows.Add(($"res-clip-{clip.Layer}-{clip.Column}", "Klip",
                $"Vrstva {clip.Layer} · {clip.Name}", false));
        return rows;
    }

    public static bool TryClip(string id, out int layer, out int column)
    {
        layer = 0;
        column = 0;
        // Accepts only "res-clip-{layer}-{column}" with exactly two integers; on failure layer may
        // already hold a parsed value, so only the return value is reliable.
        if (!id.StartsWith("res-clip-", StringComparison.Ordinal)) return false;
        var parts = id["res-clip-".Length..].Split('-');
        return parts.Length == 2
            && int.TryParse(parts[0], out layer)
            && int.TryParse(parts[1], out column);
    }

    public static bool TryColumn(string id, out int index)
    {
        index = 0;
        return id.StartsWith("res-col-", StringComparison.Ordinal)
            && int.TryParse(id["res-col-".Length..], out index);
    }

    public static bool IsConnected(JsonElement element)
    {
        // Values may arrive bare or wrapped as {"value": …}; true, a nonzero integer, or the
        // string "Connected" in any letter case count as connected, while false, null, fractional
        // numbers and other strings do not.
        var value = element.ValueKind == JsonValueKind.Object
            && element.TryGetProperty("value", out var wrapped) ? wrapped : element;
        if (value.ValueKind == JsonValueKind.True) return true;
        if (value.ValueKind == JsonValueKind.Number && value.TryGetInt32(out var number))
            return number != 0;
        if (value.ValueKind != JsonValueKind.String) return false;
        return (value.GetString()?.Trim() ?? "")
            .Equals("Connected", StringComparison.OrdinalIgnoreCase);
    }

    private static void TouchColumn(ResolumeShow show, int index)
    {
        var column = show.Columns.FirstOrDefault(item => item.Index == index);
        if (column != null)
            column.Connected = show.Clips.Any(clip => clip.Column == index && clip.Connected);
    }

    private static string ReadName(JsonElement obj)
    {
        if (!obj.TryGetProperty("name", out var name)) return "";
        if (name.ValueKind == JsonValueKind.String) return name.GetString()?.Trim() ?? "";
        if (name.ValueKind == JsonValueKind.Object
            && name.TryGetProperty("value", out var value)
            && value.ValueKind == JsonValueKind.String)
            return value.GetString()?.Trim() ?? "";
        return "";
    }

    /// <summary>
    /// A missing video object or opacity field means full opacity (1); a present value is clamped,
    /// so 1.4 becomes 1 and -0.2 becomes 0.
    /// </summary>
    private static double ReadOpacity(JsonElement root)
    {
        if (root.TryGetProperty("video", out var video)
            && video.ValueKind == JsonValueKind.Object
            && video.TryGetProperty("opacity", out var opacity))
            return Math.Clamp(ReadNumber(opacity), 0, 1);
        return 1;
    }

    private static double ReadNumber(JsonElement element)
    {
        var value = element.ValueKind == JsonValueKind.Object
            && element.TryGetProperty("value", out var wrapped) ? wrapped : element;
        return value.ValueKind == JsonValueKind.Number && value.TryGetDouble(out var number)
            ? number : 0;
    }
}
