/*
 * Learns one analog control (a knob or the T-bar) from a single sweep. Arm starts a trace for the
 * control, Observe appends each frame in arrival order, and Confirm runs MappingEngine.AnalyzeTrace
 * over the trace and turns it into a value-change mapping with the interpretation the operator
 * chose. The mapping's pattern is the first frame of the analysed length with the changing bytes
 * left free, so live matching recognises every position of the control. Simulated traces stay
 * captured, as in LearnController. Snapshot and Restore keep the trace as one repetition of a
 * LearnSnapshot. Every public method takes the same lock.
 */
namespace CalneDex.Rmc260.Core;

public sealed class AnalogLearnController
{
    private readonly object _gate = new();
    private readonly List<CandidateFrame> _trace = [];

    public bool IsArmed { get; private set; }
    public string ControlId { get; private set; } = "";

    public void Arm(string controlId)
    {
        lock (_gate)
        {
            IsArmed = true;
            ControlId = controlId;
            _trace.Clear();
        }
    }

    public void Disarm()
    {
        lock (_gate) IsArmed = false;
    }

    public void Observe(CandidateFrame frame)
    {
        lock (_gate)
        {
            if (!IsArmed) return;
            _trace.Add(new CandidateFrame { Timestamp = frame.Timestamp, Origin = frame.Origin, Channel = frame.Channel, Port = frame.Port, Data = frame.Data.ToArray() });
        }
    }

    public LearnSnapshot Snapshot()
    {
        lock (_gate)
        {
            var sample = new CaptureSample
            {
                Timestamp = _trace.Count == 0 ? DateTimeOffset.Now : _trace[0].Timestamp,
                Origin = _trace.Count == 0 ? DataOrigin.Hardware : _trace[0].Origin,
                Frames = _trace.Select(f => f.Data.ToArray()).ToList()
            };
            return new LearnSnapshot { ControlId = ControlId, Event = EventKind.ValueChange, Samples = [sample] };
        }
    }

    public void Restore(LearnSnapshot snapshot)
    {
        lock (_gate)
        {
            IsArmed = true;
            ControlId = snapshot.ControlId;
            _trace.Clear();
            foreach (var sample in snapshot.Samples)
                _trace.AddRange(sample.Frames.Select(f => new CandidateFrame { Timestamp = sample.Timestamp, Origin = sample.Origin, Data = f.ToArray() }));
        }
    }

    public (MappingRecord? Record, AnalogReport Report, string Message) Confirm(ValueInterpretation chosen, string notes)
    {
        lock (_gate)
        {
            var report = MappingEngine.AnalyzeTrace(_trace);
            if (report.Value is null) return (null, report, report.Hypothesis);
            if (chosen == ValueInterpretation.Unknown)
                return (null, report, "Vyber, či je hodnota absolútna poloha alebo relatívny krok.");
            if (_trace.Select(f => f.Origin).Distinct().Count() > 1)
                return (null, report, "Simulované a hardvérové vzorky nemožno spojiť.");
            var frames = _trace.Where(f => f.Data.Length > 0).ToList();
            // The example has the length AnalyzeTrace analysed: the most common one, first seen on a tie.
            var length = frames.GroupBy(f => f.Data.Length).OrderByDescending(g => g.Count()).First().Key;
            var example = frames.First(f => f.Data.Length == length).Data;
            var constant = Enumerable.Range(0, example.Length).Select(i => !report.ChangingIndexes.Contains(i)).ToArray();
            var origin = frames[0].Origin;
            report.Value.Interpretation = chosen;
            var record = new MappingRecord
            {
                ControlId = ControlId,
                Event = EventKind.ValueChange,
                Origin = origin,
                VerificationCount = 1,
                Samples = [new CaptureSample { Timestamp = frames[0].Timestamp, Origin = origin, Frames = frames.Select(f => f.Data.ToArray()).ToList() }],
                Patterns = [new FramePattern { Length = example.Length, Example = example.ToArray(), Constant = constant, MaskHex = HexCodec.FormatMask(example, constant) }],
                Value = report.Value,
                Notes = notes,
                UpdatedAt = DateTimeOffset.Now
            };
            if (origin == DataOrigin.Simulated)
            {
                record.Status = MapStatus.Captured;
                record.Notes = (record.Notes + " Simulované dáta, nie protokol RMC-260.").Trim();
                return (record, report, "Uložené ako simulovaný test. Nie je to potvrdené mapovanie pultu.");
            }
            record.Status = MapStatus.Confirmed;
            return (record, report, "Analógový prvok je uložený s vybraným výkladom hodnoty.");
        }
    }
}
