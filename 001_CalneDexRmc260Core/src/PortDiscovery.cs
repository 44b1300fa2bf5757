/*
 * Lists the machine's serial ports without opening them, pairing each name with a readable caption
 * from a WMI device query and flagging ports that look like USB serial adapters. Both sources fail
 * softly: if names cannot be read the list is empty, and if the query fails the ports are simply
 * listed without captions.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;

namespace CalneDex.Rmc260.Core;

/// <summary>Bezpečné enumerovanie COM portov bez otvárania transportu.</summary>
public static class PortDiscovery
{
    /// <summary>Zoznam portov. Zlyhania Windows WMI sú soft-failure.</summary>
    public static IReadOnlyList<PortInfo> List()
    {
        string[] names;
        try { names = SerialPort.GetPortNames(); }
        catch { names = Array.Empty<string>(); }
        var descriptions = ReadDescriptions();
        // Names are deduplicated and sorted case-insensitively; a port without a caption uses its
        // own name as the description, and likely is set when the description contains either of
        // two adapter substrings.
        return names.Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
            .Select(name =>
            {
                descriptions.TryGetValue(name, out var description);
                description ??= name;
                var likely = description.Contains("FTDI", StringComparison.OrdinalIgnoreCase)
                    || description.Contains("USB Serial", StringComparison.OrdinalIgnoreCase);
                return new PortInfo(name, description, likely);
            }).ToList();
    }

    private static Dictionary<string, string> ReadDescriptions()
    {
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        try
        {
            using var searcher = new ManagementObjectSearcher(
                "SELECT Caption FROM Win32_PnPEntity WHERE Caption LIKE '%(COM%'");
            using var found = searcher.Get();
            foreach (ManagementBaseObject item in found)
            {
                using (item)
                {
                    var caption = item["Caption"]?.ToString();
                    if (string.IsNullOrWhiteSpace(caption)) continue;
                    // Pulls the "COMn" token out of a caption such as "... (COM3)" to key the
                    // dictionary; a later caption naming the same port replaces an earlier one.
                    var match = Regex.Match(caption, @"\((COM\d+)\)", RegexOptions.IgnoreCase);
                    if (match.Success) result[match.Groups[1].Value] = caption;
                }
            }
        }
        catch { /* WMI je len enrichment. */ }
        return result;
    }
}
