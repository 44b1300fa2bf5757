/*
 * Compares captured repetitions byte by byte into patterns. From one ordered sweep it guesses
 * which byte or little-endian word carries an analog value, and whether that value acts as an
 * absolute position or a relative step. It reads and scales that value from later frames, and
 * reports per-control colour state, overall progress and the next control to map. AnalyzeTrace
 * produces the ValueModel that ReadValue and Normalize consume. DisplayStatus, Completion and
 * NextUnmapped all count a control as done only through a confirmed hardware record of its primary
 * event, so the three agree; no method keeps state.
 */
namespace CalneDex.Rmc260.Core;

/// <summary>
/// Turns repeated captures into a conservative mapping. Single examples stay
/// inactive, mixed simulator/hardware samples are rejected, and an analog
/// movement profile is only a hypothesis until absolute position and relative
/// step are verified by repeated bidirectional sweeps.
/// </summary>
public static class MappingEngine
{
    public static ComparisonResult Compare(IReadOnlyList<CaptureSample> samples)
    {
        // Fewer than two repetitions give nothing to contrast, so the result is neither comparable
        // nor ambiguous.
        if (samples.Count < 2)
        {
            return new ComparisonResult { Comparable = false, Reason = "Na porovnanie sú potrebné aspoň dve opakovania." };
        }
        // Any mix of origins rejects the whole set before frames are compared, and marks it
        // ambiguous.
        if (samples.Select(static s => s.Origin).Distinct().Count() > 1)
        {
            return new ComparisonResult
            {
                Comparable = false,
                Ambiguous = true,
                Reason = "Vzorky miešajú hardvér a simulátor. Také priradenie sa neuloží."
            };
        }

        // Frames are compared by position. A frame missing from any repetition
        // or differing in length is not turned into a pattern and marks the
        // result as ambiguous.
        int maxFrames = samples.Max(s => s.Frames.Count);
        var patterns = new List<FramePattern>();
        bool inconsistent = false;
        for (int index = 0; index < maxFrames; index++)
        {
            // A frame index counts only in repetitions long enough to have it; if one repetition
            // has three frames and another two, index 2 is skipped and the result becomes
            // inconsistent.
            var present = samples.Where(s => s.Frames.Count > index).Select(s => s.Frames[index]).ToList();
            if (present.Count != samples.Count)
            {
                inconsistent = true;
                continue;
            }
            int length = present[0].Length;
            if (present.Any(f => f.Length != length))
            {
                inconsistent = true;
                continue;
            }
            var constants = new bool[length];
            for (int b = 0; b < length; b++)
            {
                // A byte is constant only when every repetition matches the first one at that
                // position; frames 90 10 7F and 90 10 40 give true, true, false.
                constants[b] = present.All(f => f[b] == present[0][b]);
            }
            // The first repetition's frame serves as the example, copied so the pattern does not
            // share the sample buffers.
            patterns.Add(new FramePattern
            {
                Length = length,
                Example = present[0].ToArray(),
                Constant = constants,
                MaskHex = HexCodec.FormatMask(present[0], constants)
            });
        }

        // A set with some usable frames still counts as comparable even when others were skipped,
        // but Ambiguous stays true so the caller can store it as a conflict.
        return new ComparisonResult
        {
            Comparable = patterns.Count > 0,
            Ambiguous = inconsistent || patterns.Count == 0,
            Reason = inconsistent ? "Opakovania nemajú rovnaký počet alebo dĺžku rámcov. Identifikácia je nejednoznačná." : patterns.All(p => p.Constant.All(static c => c)) ? "Všetky porovnané bajty sú konštantné." : "Časť bajtov sa medzi opakovaniami mení.",
            Patterns = patterns
        };
    }

    /// <summary>
    /// Analyze one repeated sweep in original arrival order. It classifies the first changing
    /// byte/word and its ordered movement; it never returns an arbitrarily sampled
    /// extreme and never calls ordinary multi-byte text a counter.
    /// </summary>
    public static AnalogReport AnalyzeTrace(IReadOnlyList<CandidateFrame> trace)
    {
        // Empty frames are dropped first, so SampleCount counts only frames that carry data.
        var frames = trace.Where(static f => f.Data.Length > 0).ToList();
        var report = new AnalogReport { SampleCount = frames.Count };
        if (frames.Count < 2)
        {
            return new AnalogReport
            {
                SampleCount = frames.Count,
                Hypothesis = "Pohyb zatiaľ nemá dosť vzoriek. Hypotéza sa neurobí z jedného rámca."
            };
        }

        // The most common frame length wins; on a tie, OrderByDescending is stable, so the length
        // seen first in arrival order wins. Frames of any other length are left out of the
        // analysis.
        int length = frames.GroupBy(static f => f.Data.Length)
            .OrderByDescending(static g => g.Count())
            .First()
            .Key;
        var stable = frames.Where(f => f.Data.Length == length).ToList();
        var changing = new List<int>();
        int bestIndex = -1;
        int bestDelta = -1;
        for (int i = 0; i < length; i++)
        {
            var column = stable.Select(f => f.Data[i]).ToList();
            // bestIndex ends on the byte with the widest min-to-max span, and the strict
            // greater-than keeps the lower index on ties.
            int delta = column.Max() - column.Min();
            if (column.Distinct().Count() > 1)
            {
                changing.Add(i);
            }
            if (delta > bestDelta)
            {
                bestDelta = delta;
                bestIndex = i;
            }
        }
        if (bestIndex < 0 || changing.Count == 0)
        {
            return new AnalogReport
            {
                SampleCount = stable.Count,
                Hypothesis = "Počas pohybu sa žiadny bajt nemenil. Rozsah nie je identifikovaný."
            };
        }

        var single = stable.Select(f => (int)f.Data[bestIndex]).ToList();
        string endian = "single";
        var indexes = new List<int> { bestIndex };
        var values = single;
        // The next byte is tried as the high half of a little-endian word only when it also
        // changes.
        if (bestIndex + 1 < length && changing.Contains(bestIndex + 1))
        {
            var candidate = stable.Select(f => f.Data[bestIndex] | (f.Data[bestIndex + 1] << 8)).ToList();
            int singleKinds = single.Distinct().Count();
            int wordKinds = candidate.Distinct().Count();
            var span = candidate.Max() - candidate.Min();
            // The pair becomes a word only when it spans at least 32, has at least 8 distinct
            // values and has four times as many distinct values as the low byte alone; a low byte
            // with 4 distinct values needs at least 16 distinct words.
            bool pairIsTooWideForOneRotary = span >= 32 && wordKinds >= 8 && wordKinds >= singleKinds * 4;
            if (pairIsTooWideForOneRotary)
            {
                endian = "little";
                indexes.Add(bestIndex + 1);
                values = candidate;
            }
        }

        int min = values.Min();
        int max = values.Max();
        int unique = values.Distinct().Count();
        int reversals = 0;
        int? lastSign = null;
        // Reversals count sign changes between successive nonzero steps, and repeated values are
        // skipped so a pause does not break a run; values 10, 20, 20, 15, 30 give steps +10, -5,
        // +15 and two reversals.
        for (int i = 1; i < values.Count; i++)
        {
            int delta = values[i] - values[i - 1];
            if (delta != 0)
            {
                if (lastSign is { } previous && Math.Sign(delta) != Math.Sign(previous))
                {
                    reversals++;
                }
                lastSign = delta;
            }
        }

        int first = values[0];
        int last = values[^1];
        string dir = last == first ? "bez čistého posunu" : (last > first ? "nárast" : "pokles");
        int range = Math.Max(1, max - min);
        // The tolerance is a twentieth of the span, at least 1: a span of 200 lets the last value
        // lie within 10 of the first, while a span of 10 allows only 1.
        bool returnsStart = Math.Abs(last - first) <= Math.Max(1, range / 20);
        var kind = ValueInterpretation.Unknown;
        string hypothesis;
        // Absolute needs at least 8 distinct values, one change of direction and an end away from
        // the start. Relative needs a return near the start with at most max(6, a quarter of the
        // frames) distinct values, so 40 frames allow up to 10.
        if (unique >= 8 && reversals >= 1 && !returnsStart)
        {
            kind = ValueInterpretation.Absolute;
            hypothesis = "Hypotéza: hodnota vyzerá ako absolútna poloha. Rovnaký bajt mení smer spolu s pohybom a nevracia sa len do stredu.";
        }
        else if (returnsStart && unique <= Math.Max(6, stable.Count / 4))
        {
            kind = ValueInterpretation.Relative;
            hypothesis = "Hypotéza: hodnota vyzerá ako relatívny krok. Po pohybe sa vracia blízko východiskovej hodnoty.";
        }
        else
        {
            hypothesis = "Hypotéza je nejednoznačná. Absolútnu polohu a relatívny krok treba rozlíšiť ďalším prejazdom oboma smermi a návratom na rovnaké miesto.";
        }

        report.Value = new ValueModel
        {
            ByteIndexes = indexes,
            Endian = endian,
            Minimum = min,
            Maximum = max,
            UniqueCount = unique,
            Interpretation = kind,
            Evidence = hypothesis
        };
        report.HasMotion = true;
        report.SampleCount = stable.Count;
        report.Hypothesis = hypothesis;
        report.Direction = $"{dir}, obrátení smeru: {reversals}";
        report.ChangingIndexes = changing;
        return report;
    }

    /// <summary>
    /// Reads the value described by a ValueModel from a new frame, returning null when the model
    /// has no indexes or any index falls outside the frame. With little-endian indexes 3 and 4
    /// holding 0x34 and 0x12 the result is 0x1234; any other endian, or a single index, reads one
    /// byte.
    /// </summary>
    public static int? ReadValue(byte[] data, ValueModel model)
    {
        if (model.ByteIndexes.Count == 0 || model.ByteIndexes.Any(i => i < 0 || i >= data.Length))
        {
            return null;
        }
        return model.Endian switch
        {
            "little" when model.ByteIndexes.Count >= 2 => data[model.ByteIndexes[0]] | (data[model.ByteIndexes[1]] << 8),
            "big" when model.ByteIndexes.Count >= 2 => (data[model.ByteIndexes[0]] << 8) | data[model.ByteIndexes[1]],
            _ => data[model.ByteIndexes[0]]
        };
    }

    /// <summary>
    /// Scales a raw absolute value to 0..1 against the minimum and maximum seen in the sweep,
    /// clamping values outside that range; minimum 20, maximum 220 and raw 120 give 0.5.
    /// </summary>
    public static double? Normalize(int raw, ValueModel model)
    {
        if (model.Interpretation == ValueInterpretation.Unknown)
        {
            return null;
        }
        if (model.Interpretation == ValueInterpretation.Relative)
        {
            return null; // delta has a neutral point, not a 0..100% range
        }
        int range = model.Maximum - model.Minimum;
        if (range == 0)
        {
            return null;
        }
        return Math.Clamp((raw - model.Minimum) / (double)range, 0, 1);
    }

    /// <summary>
    /// Color state for the mapping window. Any conflict on the control or a
    /// combination containing it wins; the control counts as confirmed only
    /// when a hardware record of its primary event is confirmed.
    /// </summary>
    public static MapStatus DisplayStatus(string controlId, bool learning, IReadOnlyList<MappingRecord> mappings, ControlKind kind)
    {
        if (learning)
        {
            return MapStatus.Learning;
        }
        // A control also takes the state of combination records that include it.
        var local = mappings.Where(m => m.ControlId == controlId || m.CombinationIds.Contains(controlId)).ToList();
        if (local.Any(static m => m.Status == MapStatus.Conflict))
        {
            return MapStatus.Conflict;
        }
        // Rotaries and sliders are judged by their value-change record, and every other kind by
        // its press record.
        bool analog = kind is ControlKind.Knob or ControlKind.TBar;
        var primary = analog ? EventKind.ValueChange : EventKind.Press;
        // Only the control's own record confirms it, as in Completion and NextUnmapped.
        if (local.Any(m => m.ControlId == controlId && m.Event == primary && m.Status == MapStatus.Confirmed && m.Origin == DataOrigin.Hardware))
        {
            return MapStatus.Confirmed;
        }
        // Any captured or confirmed record, including simulated ones or secondary events, shows as
        // captured while the primary hardware confirmation is absent.
        if (local.Any(static m => m.Status is MapStatus.Captured or MapStatus.Confirmed))
        {
            return MapStatus.Captured;
        }
        return MapStatus.Unmapped;
    }

    public static (int Done, int Total, double Percent) Completion(IReadOnlyList<MappingRecord> mappings)
    {
        // Progress is measured against the whole catalog, not only controls that have records; 12
        // confirmed out of 48 gives 25 percent.
        int total = PanelCatalog.Count;
        // Duplicate records for one control count once, because the count runs over catalog
        // entries.
        int done = PanelCatalog.All.Count(control => mappings.Any(m =>
            m.ControlId == control.Id && m.Event == control.PrimaryEvent && m.Status == MapStatus.Confirmed && m.Origin == DataOrigin.Hardware));
        double percent = total == 0 ? 0 : (done * 100.0 / total);
        return (done, total, percent);
    }

    public static string? NextUnmapped(string? currentId, IReadOnlyList<MappingRecord> mappings)
    {
        var all = PanelCatalog.All;
        int start = 0;
        // An empty or unknown id starts the search at the first catalog entry.
        if (!string.IsNullOrEmpty(currentId))
        {
            int index = all.ToList().FindIndex(c => c.Id == currentId);
            if (index >= 0)
            {
                start = index + 1;
            }
        }
        for (int offset = 0; offset < all.Count; offset++)
        {
            // The search wraps past the end of the catalog, so the current control is checked last
            // and is returned if it is the only one left; null means every control is confirmed.
            var control = all[(start + offset) % all.Count];
            if (!mappings.Any(m => m.ControlId == control.Id && m.Event == control.PrimaryEvent && m.Status == MapStatus.Confirmed && m.Origin == DataOrigin.Hardware))
            {
                return control.Id;
            }
        }
        return null;
    }
}
