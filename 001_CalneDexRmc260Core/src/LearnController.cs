/*
 * Collects frames for one armed control into repetitions, splitting them on pauses or a change of
 * origin, and turns the finished repetitions into a mapping record. Arm or Restore starts a
 * session, Observe and AddExternal feed it, and Confirm closes the open repetition, compares all
 * of them through MappingEngine.Compare and picks the status. Every public method takes the same
 * lock, and samples are copied on the way in and out so callers never hold the internal buffers.
 */
namespace CalneDex.Rmc260.Core;

/// <summary>
/// State of the currently armed control and the repetitions captured for it.
/// </summary>
public sealed class LearnController
{
    private readonly object _gate = new();
    private readonly List<CaptureSample> _samples = new();
    private CaptureSample? _open;
    /// <summary>
    /// Timestamp of the last frame added by Observe, or the maximum after Restore; the next frame's
    /// gap is measured against it.
    /// </summary>
    private DateTimeOffset _lastFrame;

    public bool IsArmed { get; private set; }
    public string ControlId { get; private set; } = "";
    public EventKind Event { get; private set; }
    public List<string> CombinationIds { get; } = new();
    /// <summary>
    /// Pause in milliseconds that separates one repetition from the next.
    /// </summary>
    public int RepetitionGapMs { get; set; } = 400;

    public void Arm(string controlId, EventKind ev, IEnumerable<string> combination)
    {
        lock (_gate)
        {
            IsArmed = true;
            ControlId = controlId;
            Event = ev;
            CombinationIds.Clear();
            // The armed control itself and any duplicates are removed from the combination list.
            CombinationIds.AddRange(combination.Where(id => id != controlId).Distinct());
            // Arming discards earlier repetitions, including one still open.
            _samples.Clear();
            _open = null;
        }
    }

    public void Restore(LearnSnapshot snapshot)
    {
        lock (_gate)
        {
            IsArmed = true;
            ControlId = snapshot.ControlId;
            Event = snapshot.Event;
            CombinationIds.Clear();
            CombinationIds.AddRange(snapshot.CombinationIds);
            _samples.Clear();
            // Restored samples are cloned, so later edits to the snapshot do not reach this
            // controller.
            _samples.AddRange(snapshot.Samples.Select(CloneSample));
            _open = snapshot.OpenSample == null ? null : CloneSample(snapshot.OpenSample);
            // The snapshot keeps no frame time, so the first frame after a restore continues the
            // open repetition instead of being measured against an earlier session's frame.
            _lastFrame = DateTimeOffset.MaxValue;
        }
    }

    public void Disarm()
    {
        lock (_gate)
        {
            // Closed repetitions are kept after disarming; only the open one is dropped.
            IsArmed = false;
            _open = null;
        }
    }

    /// <summary>
    /// Capture every frame in arrival order. A gap longer than RepetitionGapMs
    /// or a change of origin closes one repetition.
    /// </summary>
    public void Observe(CandidateFrame frame)
    {
        lock (_gate)
        {
            if (!IsArmed)
            {
                return;
            }
            // The gap is checked before the frame is added, so a late frame starts a new
            // repetition instead of extending the old one.
            if (_open is not null && (frame.Timestamp - _lastFrame).TotalMilliseconds > RepetitionGapMs)
            {
                CloseOpen();
            }
            _open ??= new CaptureSample { Timestamp = frame.Timestamp, Origin = frame.Origin };
            if (_open.Origin != frame.Origin)
            {
                CloseOpen();
                _open = new CaptureSample { Timestamp = frame.Timestamp, Origin = frame.Origin };
            }
            // The frame bytes are copied, so the caller can reuse its buffer.
            _open.Frames.Add(frame.Data.ToArray());
            _lastFrame = frame.Timestamp;
        }
    }

    public void CloseSample()
    {
        lock (_gate)
        {
            CloseOpen();
        }
    }

    /// <summary>
    /// Records one frame as a complete repetition on its own. Any open repetition is closed first
    /// so the two are not merged, and the call is ignored while disarmed.
    /// </summary>
    public void AddExternal(CandidateFrame frame)
    {
        lock (_gate)
        {
            if (!IsArmed)
            {
                return;
            }
            CloseOpen();
            _samples.Add(new CaptureSample
            {
                Timestamp = frame.Timestamp,
                Origin = frame.Origin,
                Frames = new List<byte[]> { frame.Data.ToArray() }
            });
        }
    }

    public LearnSnapshot Snapshot()
    {
        lock (_gate)
        {
            return new LearnSnapshot
            {
                ControlId = ControlId,
                Event = Event,
                CombinationIds = CombinationIds.ToList(),
                Samples = _samples.Select(CloneSample).ToList(),
                OpenSample = _open == null ? null : CloneSample(_open)
            };
        }
    }

    public IReadOnlyList<CaptureSample> Samples()
    {
        lock (_gate)
        {
            var result = _samples.Select(CloneSample).ToList();
            // The open repetition appears in the preview without being closed, so further frames
            // can still join it.
            if (_open?.Frames?.Count > 0)
            {
                result.Add(CloneSample(_open));
            }
            return result;
        }
    }

    /// <summary>
    /// Build a mapping record from the captured repetitions. Buttons need at least
    /// three; simulated data stays captured, and ambiguous or overlapping hardware
    /// patterns are stored as conflicts.
    /// </summary>
    public (MappingRecord? Record, string Message) Confirm(
        string notes,
        IReadOnlyList<MappingRecord> existing)
    {
        lock (_gate)
        {
            // Closing first lets the repetition still in progress count toward the minimum.
            CloseOpen();
            var samples = _samples.Select(CloneSample).ToList();
            // Value-change events skip the three-repetition rule but still need two repetitions
            // for Compare to succeed.
            if (samples.Count < 3 && Event != EventKind.ValueChange)
            {
                return (null, "Tlačidlo treba zopakovať aspoň trikrát."); // button step: at least 3 repetitions
            }
            if (samples.Any(s => s.Origin == DataOrigin.Simulated) && samples.Any(s => s.Origin == DataOrigin.Hardware))
            {
                return (null, "Simulované a hardvérové vzorky nemožno spojiť.");
            }
            var comparison = MappingEngine.Compare(samples);
            if (!comparison.Comparable)
            {
                return (null, comparison.Reason);
            }
            // Mixed origins were already rejected above, so the first sample's origin stands for
            // all of them.
            var origin = samples[0].Origin;
            var record = new MappingRecord
            {
                ControlId = ControlId,
                Event = Event,
                CombinationIds = CombinationIds.ToList(),
                Origin = origin,
                VerificationCount = samples.Count,
                Samples = samples,
                Patterns = comparison.Patterns,
                Notes = notes,
                UpdatedAt = DateTimeOffset.Now
            };
            if (origin == DataOrigin.Simulated)
            {
                record.Status = MapStatus.Captured;
                record.Notes = (record.Notes + " Simulované dáta, nie protokol RMC-260.").Trim();
                return (record, "Uložené ako simulovaný test. Nie je to potvrdené mapovanie pultu.");
            }
            if (comparison.Ambiguous)
            {
                record.Status = MapStatus.Conflict;
                return (record, "Uložené ako konflikt. Opakovania nie sú jednoznačné.");
            }
            // Only other controls, or other events of this control, are checked against confirmed
            // or conflicting hardware records; a record with the same control and event is never
            // treated as an overlap.
            bool overlaps = existing.Any(other => other.Origin == DataOrigin.Hardware &&
                (other.Status == MapStatus.Confirmed || other.Status == MapStatus.Conflict) &&
                (other.ControlId != record.ControlId || other.Event != record.Event) &&
                ProtocolAnalyzer.PatternsOverlap(other, record));
            record.Status = overlaps ? MapStatus.Conflict : MapStatus.Confirmed;
            return (record, overlaps
                ? "Vzor sa prekrýva s iným prvkom. Stav je konflikt, nie potvrdené mapovanie."
                : "Priradenie je potvrdené z hardvérových opakovaní.");
        }
    }

    void CloseOpen()
    {
        // Empty repetitions are never stored, and the open slot is cleared in every case.
        if (_open?.Frames?.Count > 0)
        {
            _samples.Add(_open);
        }
        _open = null;
    }

    static CaptureSample CloneSample(CaptureSample sample) => new()
    {
        Timestamp = sample.Timestamp,
        Origin = sample.Origin,
        Frames = sample.Frames.Select(f => f.ToArray()).ToList()
    };
}
