/*
 * Converts byte data to and from text: binary and printable-ASCII renderings for display, a
 * tolerant hex parser for typed input, and a JSON converter that stores byte arrays as hex
 * strings.
 */
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CalneDex.Rmc260.Core;

public static class HexCodec
{
    /// <summary>
    /// Upper-case hex pairs joined by the separator: 165 and 90 give "A5 5A", or "A55A" with "".
    /// </summary>
    public static string Format(ReadOnlySpan<byte> data, string separator = " ")
    {
        var sb = new StringBuilder(data.Length * (2 + separator.Length));
        for (var i = 0; i < data.Length; i++)
        {
            if (i > 0) sb.Append(separator);
            sb.Append(data[i].ToString("X2", CultureInfo.InvariantCulture));
        }
        return sb.ToString();
    }

    public static string FormatDecimal(ReadOnlySpan<byte> data)
    {
        var sb = new StringBuilder();
        for (var i = 0; i < data.Length; i++)
        {
            if (i > 0) sb.Append(' ');
            sb.Append(data[i].ToString(CultureInfo.InvariantCulture));
        }
        return sb.ToString();
    }

    /// <summary>
    /// The example in hex with each byte that is not constant shown as ??, so 90 10 7F with flags
    /// true, true, false gives "90 10 ??".
    /// </summary>
    public static string FormatMask(ReadOnlySpan<byte> example, IReadOnlyList<bool> constant)
    {
        var parts = new string[example.Length];
        for (var i = 0; i < example.Length; i++)
            parts[i] = i < constant.Count && constant[i] ? example[i].ToString("X2", CultureInfo.InvariantCulture) : "??";
        return string.Join(' ', parts);
    }

    public static string FormatBinary(ReadOnlySpan<byte> data)
    {
        if (data.Length == 0) return "";
        var sb = new StringBuilder();
        for (var i = 0; i < data.Length; i++)
        {
            if (i > 0) sb.Append(' ');
            // Each byte is zero-padded to eight bits, so 5 becomes 00000101.
            sb.Append(Convert.ToString(data[i], 2).PadLeft(8, '0'));
        }
        return sb.ToString();
    }

    public static string FormatAscii(ReadOnlySpan<byte> data)
    {
        var chars = new char[data.Length];
        for (var i = 0; i < data.Length; i++)
        {
            var b = data[i];
            // Only printable ASCII from 32 to 126 is kept and every other byte becomes '.', so the
            // result has exactly one character per byte.
            chars[i] = b is >= 32 and <= 126 ? (char)b : '.';
        }
        return new string(chars);
    }

    public static byte[] Parse(string? text)
    {
        if (string.IsNullOrWhiteSpace(text)) return [];
        var normalized = text.Trim();
        var sb = new StringBuilder(normalized.Length);
        foreach (var ch in normalized)
        {
            // Separators are dropped, and a 0x prefix is removed by deleting the 0 just before the
            // x. For example, "0x1F, 0x20" collapses to "1F20" and yields bytes 1F 20. Any other
            // character throws.
            if (Uri.IsHexDigit(ch)) sb.Append(ch);
            else if (ch is ' ' or '\t' or '\n' or '\r' or ',' or '-' or ':' or ';') continue;
            else if (ch is 'X' or 'x')
            {
                if (sb.Length > 0 && sb[^1] == '0') sb.Length -= 1;
            }
            else throw new FormatException($"Neplatný znak '{ch}' v HEX sekvencii.");
        }
        if (sb.Length == 0) return [];
        // Digits are paired only after all separators are gone, so an odd total throws instead of
        // assuming a leading zero.
        if ((sb.Length & 1) != 0) throw new FormatException("HEX sekvencia musí mať párny počet znakov.");
        var bytes = new byte[sb.Length / 2];
        for (var i = 0; i < bytes.Length; i++)
            bytes[i] = byte.Parse(sb.ToString(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        return bytes;
    }

    public static bool TryParse(string? text, out byte[] data, out string error)
    {
        // Only FormatException is caught, which is what Parse throws for bad characters or an odd
        // digit count.
        try
        {
            data = Parse(text);
            error = "";
            return true;
        }
        catch (FormatException ex)
        {
            data = [];
            error = ex.Message;
            return false;
        }
    }
}

public sealed class HexByteArrayConverter : JsonConverter<byte[]>
{
    public override byte[] Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // A JSON null is read as an empty array, never as null.
        if (reader.TokenType == JsonTokenType.Null) return [];
        if (reader.TokenType != JsonTokenType.String) throw new JsonException("Bajtové pole musí byť HEX reťazec.");
        return HexCodec.Parse(reader.GetString() ?? "");
    }

    /// <summary>
    /// Hex is written with no separator, and Parse reads that form back.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, byte[] value, JsonSerializerOptions options)
        => writer.WriteStringValue(HexCodec.Format(value, ""));
}
