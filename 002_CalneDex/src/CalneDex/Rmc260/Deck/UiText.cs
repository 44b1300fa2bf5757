/*
 * Chooses between Slovak and English display text for the control panel. Use sets a shared static
 * flag that T, Group and FunctionName read on every call. Use should therefore run before labels
 * are built, and text produced earlier does not change when the language switches. FunctionName
 * translates a function by its id in this order: prefix-based word replacement, lookup in a fixed
 * table, lookup in a macro table, then generated script labels, otherwise the Slovak text the
 * caller passed. GroupLabelConverter exposes Group to WPF bindings.
 */
using System;
using System.Collections.Generic;

namespace CalneDex.Rmc260.Deck
{
    public static class UiText
    {
        /// <summary>
        /// Defaults to false, so every text stays Slovak until Use("en") is called.
        /// </summary>
        public static bool English { get; private set; }

        public static void Use(string language)
        {
            // Only the exact, case-sensitive value "en" selects English; "EN", null or any other
            // value selects Slovak.
            English = language == "en";
        }

        /// <summary>
        /// Picks one of two caller-supplied texts, so it suits labels without an id; the choice is
        /// made per call, not cached.
        /// </summary>
        public static string T(string slovak, string english)
        {
            return English ? english : slovak;
        }

        /// <summary>
        /// Keys are the Slovak headings themselves, e.g. "Pohyb" gives "Motion" in English mode;
        /// unknown keys, and every key in Slovak mode, come back unchanged.
        /// </summary>
        public static string Group(string key)
        {
            return English ? key switch
            {
                "Napájanie" => "Power",
                "Operácie" => "Operations",
                "Jazyk" => "Language",
                "Pohyb" => "Motion",
                "Režim" => "Mode",
                "Diagnostika" => "Diagnostics",
                "Nastavenia" => "Settings",
                "Oprava a aktualizácia" => "Repair & update",
                "Informácie" => "Information",
                _ => key
            } : key;
        }

        public static string FunctionName(string id, string fallback)
        {
            // In Slovak mode the id is never inspected, so a null id does not fail here; in
            // English mode a null id throws on StartsWith.
            if (!English) return fallback;
            // The prefix checks run before the tables, so an id with one of these prefixes never
            // reaches UiFixedData even if listed there.
            if (id.StartsWith("F4-", StringComparison.Ordinal) || id.StartsWith("F9-", StringComparison.Ordinal))
                return Axis(fallback);
            // FA-, FB- and FC- each apply a single replacement, unlike the full chain in Axis.
            if (id.StartsWith("FA-", StringComparison.Ordinal))
                return fallback.Replace("Go na", "Go to", StringComparison.Ordinal);
            if (id.StartsWith("FB-", StringComparison.Ordinal))
                return fallback.Replace("os ", "axis ", StringComparison.Ordinal);
            if (id.StartsWith("FC-", StringComparison.Ordinal))
                return fallback.Replace("Polomer ", "Radius ", StringComparison.Ordinal);

            if (UiFixedData.TryGetValue(id, out var fixedName)) return fixedName;

            if (id.StartsWith("MACRO-", StringComparison.Ordinal))
            {
                // id[6..] drops the six characters of "MACRO-", e.g. "MACRO-15" looks up "15" and
                // gives "Wait 1 ms"; an unknown suffix falls through to the script checks and then
                // to fallback.
                if (UiMacroData.TryGetValue(id[6..], out var macroName)) return macroName;
            }

            if (id.StartsWith("SCRIPT-", StringComparison.Ordinal) && id.EndsWith("-RUN", StringComparison.Ordinal))
                return $"Run script {id.Split('-')[1]}";

            if (id.StartsWith("SCRIPT-", StringComparison.Ordinal) && id.EndsWith("-EDIT", StringComparison.Ordinal))
                return $"Edit script {id.Split('-')[1]}";

            return fallback;
        }

        /// <summary>
        /// Each Replace works on the previous result and replaces every occurrence, matching
        /// case-sensitively; words not listed stay Slovak.
        /// </summary>
        private static string Axis(string value)
        {
            return value.Replace("Umiestni ", "Position ", StringComparison.Ordinal)
                        .Replace("Prejdi ", "Move ", StringComparison.Ordinal)
                        .Replace("os ", "axis ", StringComparison.Ordinal)
                        .Replace("Zobraz ", "Show ", StringComparison.Ordinal)
                        .Replace("Go na", "Go to", StringComparison.Ordinal)
                        .Replace("X nadol", "X backward", StringComparison.Ordinal);
        }

        /// <summary>
        /// Keyed by the full id with ordinal comparison; only English names are held here, because
        /// Slovak text always comes from the caller's fallback.
        /// </summary>
        private static readonly Dictionary<string, string> UiFixedData = new(StringComparer.Ordinal)
        {
            ["F5-G0"] = "Move explicit XY",
            ["F5-G1"] = "Cut explicit XY",
            ["F5-G3"] = "Move arc",
            ["F5-G2"] = "Cut arc",
            ["F5-G4"] = "Move square",
            ["F5-G5"] = "Cut square",
            ["F5-M8001"] = "Engraving preview: separate ink",
            ["F5-M8002"] = "Engraving preview: overlap ink",
            ["DIO-SET-IN"] = "Set input",
            ["DIO-SET-OUT"] = "Set output",
            ["DIO-READ-OUT"] = "Read output",
            ["DIO-READ-IN"] = "Scan input",
            ["DIO-RESET-IN-OUT"] = "Reset input/output",
            ["DIO-STATUS-IN"] = "Input status",
            ["DIO-LISTEN"] = "Input pin stream",
            ["DIO-STOP-LISTEN"] = "Stop input stream",
            ["DIO-SAVE"] = "Save DIO scan",
            ["DIO-LOAD"] = "Load saved DIO",
            ["AIR-ON"] = "Air on",
            ["AIR-OFF"] = "Air off",
            ["AIROUT-SET-OUT"] = "Set output",
            ["AIROUT-SET-ALL"] = "Set all outputs",
            ["AIROUT-RESET-OUT"] = "Reset output",
            ["AIROUT-READ-AIR"] = "Scan air",
            ["AIROUT-SCAN"] = "Scan output cycle",
            ["AIROUT-CONT"] = "Continuous output scan",
            ["AIROUT-RESET-ALL"] = "Reset outputs",
            ["AIROUT-SAVE-AIR"] = "Save air scan",
            ["AIROUT-LOAD-AIR"] = "Load saved air",
            ["CUT-PAUSE-BEFORE"] = "Pause before cutting",
            ["CUT-JUMPSPEED"] = "Jump speed",
            ["CUT-C-Y-PULSE"] = "Marker pulse",
            ["CUT-M112-Y-ON"] = "Marker on",
            ["CUT-M113-Y-OFF"] = "Marker off",
            ["CUT-PREPARE"] = "Prepare job",
            ["CUT-ASSIGN-RUNTIME"] = "Apply settings",
            ["SET_TRIG"] = "Trigger position",
            ["SET_TRIGPOS"] = "Current trigger position",
            ["FILE-LOG"] = "Save log",
            ["FILE-LOG-TAIL"] = "Show log",
            ["F12-REFRESH"] = "Refresh preview",
            ["F12-FIT"] = "Fit job",
            ["F12-SVG"] = "Export SVG for Inkscape",
            ["UPDATE"] = "Update",
            ["ESTOP"] = "EMERGENCY STOP",
            ["RESET"] = "Reset controller",
            ["R1"] = "Move right",
            ["R2"] = "Move right up",
            ["R3"] = "Move up",
            ["R4"] = "Move left up",
            ["R5"] = "Move left",
            ["R6"] = "Move left down",
            ["R7"] = "Move down",
            ["R8"] = "Move right down",
            ["ZERO"] = "Zero position",
            ["STOP"] = "Send stop",
            ["STEP-FINE"] = "Fine step",
            ["STEP-MEDIUM"] = "Medium step",
            ["STEP-COARSE"] = "Coarse step",
            ["SPEED-NORMAL"] = "Normal speed",
            ["SPEED-FAST"] = "Fast speed",
            ["SCRIPTS"] = "Scripts"
        };

        /// <summary>
        /// Keyed by the id with its "MACRO-" prefix removed, so entries such as "31-01" match ids
        /// like "MACRO-31-01".
        /// </summary>
        private static readonly Dictionary<string, string> UiMacroData = new(StringComparer.Ordinal)
        {
            ["11"] = "Task 1",
            ["12"] = "Task 2",
            ["13"] = "Task 3",
            ["14"] = "Task 4",
            ["15"] = "Wait 1 ms",
            ["16"] = "Wait 200 ms",
            ["17"] = "Wait 500 ms",
            ["18"] = "Wait 800 ms",
            ["19"] = "Wait 1000 ms",
            ["21"] = "Start Task 1",
            ["22"] = "Resume Task 1",
            ["31"] = "Pause Task 1",
            ["41"] = "Stop Task 1",
            ["51"] = "Wait Task 1",
            ["61"] = "Start Task 2",
            ["62"] = "Resume Task 2",
            [""] = "Pause Task 2",
            ["71"] = "Stop Task 2",
            ["81"] = "Wait Task 2",
            ["91"] = "Start Task 3",
            ["92"] = "Resume Task 3",
            ["A1"] = "Pause Task 3",
            ["B1"] = "Stop Task 3",
            ["C1"] = "Wait Task 3",
            ["E1"] = "Start Task 4",
            ["E2"] = "Resume Task 4",
            ["G1"] = "Pause Task 4",
            ["H1"] = "Stop Task 4",
            ["I1"] = "Wait Task 4",
            ["Y1"] = "Wait Task 1",
            ["Y2"] = "Wait Task 2",
            ["Y3"] = "Wait Task 3",
            ["Y4"] = "Wait Task 4",
            ["31-01"] = "§H Pause Task 1",
            ["32-01"] = "§H Resume Task 1",
            ["33-01"] = "§H Stop Task 1",
            ["34-01"] = "§H Start Task 1",
            ["51-02"] = "§H Pause Task 2",
            ["52-02"] = "§H Resume Task 2",
            ["53-02"] = "§H Stop Task 2",
            ["54-02"] = "§H Start Task 2",
            ["61-03"] = "§H Pause Task 3",
            ["62-03"] = "§H Resume Task 3",
            ["63-03"] = "§H Stop Task 3",
            ["64-03"] = "§H Start Task 3",
            ["81-04"] = "§H Pause Task 4",
            ["82-04"] = "§H Resume Task 4",
            ["83-04"] = "§H Stop Task 4",
            ["84-04"] = "§H Start Task 4"
        };
    }

    /// <summary>
    /// Lets XAML translate group headings bound as strings; the language is read at conversion
    /// time, so already-bound headings change only when the binding updates.
    /// </summary>
    public sealed class GroupLabelConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
            => value is string key ? UiText.Group(key) : string.Empty;

        /// <summary>
        /// Only one-way conversion is supported; a TwoWay binding that writes back would throw
        /// here.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter,
            System.Globalization.CultureInfo culture) => throw new System.NotSupportedException();
    }
}
