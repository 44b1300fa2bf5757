/*
 * Ties capture, framing, learning and sending into one session. Each received block, from the
 * local port, the panel and switcher taps or the simulator, passes through Accept, which logs it,
 * adds it to an open reaction watch and feeds the assembler. A finished frame goes to Publish,
 * which stores it and, depending on the mode, hands it to learning, live matching and the
 * emulator. A 20 ms timer flushes frames closed by the gap timeout and records expired reaction
 * watches. All sending goes through TryTransmit, whose bytes come back as LocalTx: logged, but
 * never learned or matched. Frames, unknowns, mappings, relative positions and reaction state
 * share one lock.
 */
namespace CalneDex.Rmc260.Core;

public sealed class AnalyzerSession : IDisposable
{
    public RawRecorder Recorder { get; } = new();
    public FrameAssembler Assembler { get; } = new();
    public LearnController Learn { get; } = new();
    public AnalogLearnController Analog { get; } = new();
    public DeviceEmulator Emulator { get; } = new();
    public ProtocolProject Project { get; private set; }
    public WorkMode Mode { get; private set; }
    public bool TransmitArmed { get; private set; }
    public LinkRole Link { get; private set; }
    /// <summary>
    /// True when the local transport (serial or simulator) or the panel tap is open; the switcher
    /// tap is not consulted.
    /// </summary>
    public bool IsConnected => _local?.IsOpen == true || _panelTap?.IsOpen == true;
    public bool RepeatRunning => _repeatTimer is not null;
    private IByteTransport _local;
    private IByteTransport _panelTap;
    /// <summary>
    /// Both monitor taps are set only by ConnectMonitor, and only after both ports have opened.
    /// </summary>
    private IByteTransport _switcherTap;
    /// <summary>
    /// Same object as _local while the simulator is connected, kept with its concrete type for the
    /// simulator-only calls.
    /// </summary>
    private SimulatedTransport _simulator;
    /// <summary>
    /// Created in the constructor and fires every 20 ms on a thread-pool thread until Dispose.
    /// </summary>
    private System.Threading.Timer _flushTimer;
    private System.Threading.Timer _repeatTimer;
    /// <summary>
    /// Private copy of the repeated bytes; the timer callback treats null as stopped.
    /// </summary>
    private byte[] _repeatPayload;
    private TestCommand _openReaction;
    /// <summary>
    /// Watch start plus 500 ms; CloseReaction subtracts the 500 ms again to recover the start time.
    /// </summary>
    private DateTimeOffset _reactionDeadline;
    private readonly object _gate = new();
    private readonly List<CandidateFrame> _frames = [];
    /// <summary>
    /// Newest first, capped at 200 entries.
    /// </summary>
    private readonly List<CandidateFrame> _unknowns = [];
    /// <summary>
    /// Per control id, these hold the last raw value and the estimated 0..1 position of relative
    /// controls, for MatchLive.
    /// </summary>
    private readonly Dictionary<string, int> _lastAnalogRaw = new();
    private readonly Dictionary<string, double> _analogPosition = new();
    private string _repeatReason = "";
    private readonly List<string> _reactionRx = [];

    public event Action<RawChunk> ChunkRecorded;
    public event Action<CandidateFrame> FrameReady;
    public event Action<LiveHit> LiveMatched;
    public event Action<string> StatusMessage;
    public event Action Changed;

    /// <summary>
    /// Restores a saved project: the raw log is reloaded and replayed into frames, any open learn
    /// state is restored, and the gap settings are pushed into Learn and the assembler. The flush
    /// timer starts last, after the assembler holds the replayed state.
    /// </summary>
    public AnalyzerSession(ProtocolProject project = null)
    {
        Project = project ?? new ProtocolProject();
        Recorder.Replace(Project.RawLog);
        RebuildFrames();
        if (Project.ActiveLearn is not null) Learn.Restore(Project.ActiveLearn);
        if (Project.ActiveAnalog is not null) Analog.Restore(Project.ActiveAnalog);
        Mode = Project.Mode;
        Learn.RepetitionGapMs = Project.Link.RepetitionGapMs;
        Assembler.GapMs = Project.Link.FrameGapMs;
        // The emulator sends through SendFromEmulator, so its output passes the same arming and
        // link checks as manual sends.
        Emulator.Bind(Project.Emulator, SendFromEmulator);
        _flushTimer = new System.Threading.Timer(_ => FlushAssembler(), null, 20, 20);
    }

    public void SetMode(WorkMode mode)
    {
        Mode = mode;
        Project.Mode = mode;
        // Leaving a learn mode disarms its controller so it stops observing frames.
        if (mode != WorkMode.Learn) Learn.Disarm();
        if (mode != WorkMode.AnalogLearn) Analog.Disarm();
        Changed?.Invoke();
    }

    public void SetTransmitArmed(bool armed)
    {
        TransmitArmed = armed;
        // Disarming also stops a running repeat.
        if (!armed) StopRepeat();
        Emulator.Refresh();
        StatusMessage?.Invoke(armed
            ? "Odosielanie je zapnuté. Nič sa neodošle, kým príkaz nespustíš ručne."
            : "Odosielanie je vypnuté.");
    }

    public void SetGaps(int frameGapMs, int repetitionGapMs)
    {
        // Values are clamped before use: SetGaps(0, 10000) stores 1 ms and 5000 ms.
        Project.Link.FrameGapMs = Math.Clamp(frameGapMs, 1, 2000);
        Project.Link.RepetitionGapMs = Math.Clamp(repetitionGapMs, 20, 5000);
        Assembler.GapMs = Project.Link.FrameGapMs;
        Learn.RepetitionGapMs = Project.Link.RepetitionGapMs;
    }

    public void ConnectLocal(SerialLinkSettings settings)
    {
        // Validation runs before Disconnect, so bad settings throw while the current connection is
        // still up. If Open throws, the old link is already gone and _local stays null.
        Validate(settings);
        Disconnect();
        Project.Link = settings.Clone();
        // Clamps the gaps just copied into Project.Link and pushes them into the assembler and
        // Learn.
        SetGaps(settings.FrameGapMs, settings.RepetitionGapMs);
        var transport = new SerialTransport(settings, "local");
        transport.Received += data => Accept(transport, CaptureChannel.LocalRx, data);
        transport.Faulted += message => StatusMessage?.Invoke("Sériový port: " + message);
        transport.Open();
        _local = transport;
        Link = LinkRole.Local;
        StatusMessage?.Invoke($"Pripojené {settings.PortName} {settings.BaudRate} {settings.DataBits}{settings.Parity} {settings.StopBits}.");
    }

    public void ConnectMonitor(SerialLinkSettings panelSide, SerialLinkSettings switcherSide)
    {
        Validate(panelSide);
        Validate(switcherSide);
        // Names are compared case-insensitively, so COM3 and com3 count as the same port.
        if (string.Equals(panelSide.PortName, switcherSide.PortName, StringComparison.OrdinalIgnoreCase))
            throw new InvalidOperationException("Odposluch potrebuje dva rôzne COM porty.");
        Disconnect();
        var panel = new SerialTransport(panelSide, "panel");
        var switcher = new SerialTransport(switcherSide, "switcher");
        panel.Received += data => Accept(panel, CaptureChannel.MonitorPanel, data);
        switcher.Received += data => Accept(switcher, CaptureChannel.MonitorSwitcher, data);
        panel.Faulted += message => StatusMessage?.Invoke("Port pultu: " + message);
        switcher.Faulted += message => StatusMessage?.Invoke("Port strižne: " + message);
        panel.Open();
        // If the switcher port fails to open, the already open panel port is released before
        // rethrowing, which leaves no connection.
        try { switcher.Open(); }
        catch { panel.Dispose(); throw; }
        _panelTap = panel;
        _switcherTap = switcher;
        Link = LinkRole.Monitor;
        // Monitor mode forces sending off; TryTransmit also refuses while Link is Monitor.
        TransmitArmed = false;
        StatusMessage?.Invoke("Odposluch zapnutý. Odosielanie je v tomto režime vypnuté.");
    }

    public void ConnectSimulator()
    {
        Disconnect();
        var sim = new SimulatedTransport();
        sim.Received += data => Accept(sim, CaptureChannel.LocalRx, data);
        sim.Faulted += message => StatusMessage?.Invoke("Simulátor: " + message);
        sim.Open();
        _local = sim;
        _simulator = sim;
        Link = LinkRole.Simulator;
        StatusMessage?.Invoke("Syntetický testovací vektor. Nie je to protokol Datavideo RMC-260 a nesmie sa exportovať ako overený príkaz.");
    }

    public void Disconnect()
    {
        StopRepeat();
        _local?.Dispose();
        _panelTap?.Dispose();
        _switcherTap?.Dispose();
        _local = null; _panelTap = null; _switcherTap = null; _simulator = null;
        // Link falls back to Local even with nothing open; IsConnected reports whether a link is
        // actually live.
        Link = LinkRole.Local;
        // Forces out any partly assembled frame from the closed link.
        FlushAssembler();
    }

    public void EmitSimulated(byte controlIndex, byte eventCode, ushort value)
    {
        if (_simulator is null || !_simulator.IsOpen) throw new InvalidOperationException("Simulátor nie je zapnutý.");
        _simulator.EmitControl(controlIndex, eventCode, value);
    }

    public void SetSimulatedHeartbeat(bool enabled, int intervalMs)
    {
        if (_simulator is null) throw new InvalidOperationException("Simulovaný heartbeat patrí len simulátoru.");
        _simulator.SetSyntheticHeartbeat(enabled, intervalMs);
        StatusMessage?.Invoke(enabled
            ? "Beží syntetický heartbeat. Nie je to správa RMC-260."
            : "Syntetický heartbeat je vypnutý.");
    }

    public bool TryTransmit(byte[] data, string reason, out string error)
    {
        // Checks run in this order: armed, not monitoring, transport open, payload not empty. The
        // first failure sets the message and nothing is written. An exception from Write is caught
        // and returned as the error.
        if (!TransmitArmed) { error = "Odosielanie je vypnuté."; return false; }
        if (Link == LinkRole.Monitor) { error = "V režime odposluchu sa neodosiela."; return false; }
        var local = _local;
        if (local is null || !local.IsOpen) { error = "Transport nie je pripojený."; return false; }
        if (data.Length == 0) { error = "Prázdna sekvencia."; return false; }
        try
        {
            local.Write(data);
        }
        catch (Exception ex) { error = ex.Message; return false; }
        // Sent bytes are fed back as LocalTx so they enter the raw log and the frame list; Publish
        // keeps LocalTx frames away from learning, matching and the emulator.
        Accept(local, CaptureChannel.LocalTx, data);
        error = "";
        StatusMessage?.Invoke($"TX {data.Length} B — {reason}");
        return true;
    }

    public void StartRepeat(byte[] data, int intervalMs, string reason)
    {
        // The first send happens immediately and throws on refusal, so the timer is created only
        // after a successful send; StopRepeat then discards any earlier repeat.
        if (!TryTransmit(data, reason, out var error)) throw new InvalidOperationException(error);
        StopRepeat();
        _repeatPayload = data.ToArray();
        _repeatReason = reason;
        // The interval is clamped to 20..60000 ms, so a request of 5 ms repeats every 20 ms.
        int interval = Math.Clamp(intervalMs, 20, 60000);
        _repeatTimer = new System.Threading.Timer(_ =>
        {
            var payload = _repeatPayload;
            if (payload is null) return;
            // The repeat stops itself at the first refused send, for example after disarming or
            // disconnecting.
            if (!TryTransmit(payload, _repeatReason, out string _))
            {
                StopRepeat();
            }
        }, null, interval, interval);
    }

    public void StopRepeat()
    {
        _repeatTimer?.Dispose();
        _repeatTimer = null;
        _repeatPayload = null;
    }

    public void BeginReactionWatch(TestCommand command)
    {
        // CloseReaction records only a watch whose 500 ms window has passed, so a watch that is
        // still open is replaced without adding a reaction.
        lock (_gate)
        {
            CloseReaction();
            _openReaction = command;
            _reactionDeadline = DateTimeOffset.UtcNow.AddMilliseconds(500);
            _reactionRx.Clear();
        }
    }

    /// <summary>
    /// Both return copies taken under the lock, so callers can enumerate them while timer and port
    /// threads add frames.
    /// </summary>
    public IReadOnlyList<CandidateFrame> Frames() { lock (_gate) return _frames.ToList(); }
    public IReadOnlyList<CandidateFrame> Unknowns() { lock (_gate) return _unknowns.ToList(); }

    public string ConfirmLearn(string notes)
    {
        // A null record means Learn refused to confirm; its message is returned and the project is
        // left unchanged.
        var (record, message) = Learn.Confirm(notes, Project.Mappings);
        if (record is null) return message;
        Upsert(record);
        Project.ActiveLearn = null;
        Learn.Disarm();
        Changed?.Invoke();
        return message;
    }

    public string ConfirmAnalog(ValueInterpretation chosen, string notes)
    {
        // As in ConfirmLearn, a null record leaves the project unchanged.
        var (record, _, message) = Analog.Confirm(chosen, notes);
        if (record is null) return message;
        Upsert(record);
        Project.ActiveAnalog = null;
        Analog.Disarm();
        Changed?.Invoke();
        return message;
    }

    public void RememberReverse(string controlId, EventKind ev, CandidateFrame frame, string note)
    {
        // Reverse commands attach to an existing mapping with the same control id and event;
        // without one, this throws.
        var mapping = Project.Mappings.FirstOrDefault(m => m.ControlId == controlId && m.Event == ev)
            ?? throw new InvalidOperationException("Najprv ulož mapovanie tohto prvku.");
        mapping.Reverse.Add(new ReverseCommand
        {
            Hex = HexCodec.Format(frame.Data),
            Note = note,
            Origin = frame.Origin,
            CapturedAt = frame.Timestamp
        });
        mapping.UpdatedAt = DateTimeOffset.Now;
        Changed?.Invoke();
    }

    /// <summary>
    /// Copies live state into the project before saving; learn snapshots are kept only while their
    /// controller is armed.
    /// </summary>
    public void SyncProject()
    {
        Project.RawLog = Recorder.Snapshot().ToList();
        Project.ActiveLearn = Learn.IsArmed ? Learn.Snapshot() : null;
        Project.ActiveAnalog = Analog.IsArmed ? Analog.Snapshot() : null;
        Project.Mode = Mode;
        Project.UpdatedAt = DateTimeOffset.Now;
    }

    public void ReplaceProject(ProtocolProject project)
    {
        // Disconnects and disarms before restoring, so no connection or armed capture carries over
        // from the previous project. SetGaps re-clamps the loaded gap values.
        Disconnect();
        Project = project;
        Recorder.Replace(project.RawLog);
        Learn.Disarm();
        Analog.Disarm();
        if (project.ActiveLearn is not null) Learn.Restore(project.ActiveLearn);
        if (project.ActiveAnalog is not null) Analog.Restore(project.ActiveAnalog);
        Mode = project.Mode;
        SetGaps(project.Link.FrameGapMs, project.Link.RepetitionGapMs);
        Emulator.Bind(project.Emulator, SendFromEmulator);
        RebuildFrames();
        Changed?.Invoke();
    }

    public void FlushNow() => FlushAssembler();

    public void Dispose()
    {
        // The flush timer is disposed first; Disconnect still performs one final flush itself.
        _flushTimer?.Dispose();
        Disconnect();
        Emulator.Dispose();
    }

    private bool SendFromEmulator(byte[] data, string reason)
    {
        // The error text is dropped; the emulator only learns whether the send happened.
        return TryTransmit(data, reason, out _);
    }

    private void Accept(IByteTransport transport, CaptureChannel channel, byte[] data)
    {
        // Every transport's Received handler ends here. The chunk is logged and announced before
        // framing, and offered to the reaction watch, which accepts only LocalRx chunks.
        var chunk = Recorder.Append(DateTimeOffset.Now, transport.Origin, channel, transport.Name, data);
        ChunkRecorded?.Invoke(chunk);
        WatchReaction(chunk);
        var frame = Assembler.Push(chunk.Timestamp, chunk.Origin, chunk.Channel, chunk.Port, chunk.Data);
        if (frame is not null) Publish(frame);
    }

    private void FlushAssembler()
    {
        // Called by the 20 ms timer, by Disconnect and by FlushNow. Besides emitting a frame that
        // the gap timeout has closed, this is where an expired reaction watch gets recorded, so a
        // reaction lands about one timer tick after its deadline.
        var frame = Assembler.Flush(DateTimeOffset.Now);
        if (frame is not null) Publish(frame);
        lock (_gate) CloseReaction();
    }

    private void Publish(CandidateFrame frame)
    {
        lock (_gate)
        {
            _frames.Add(frame);
            // Bounded at 8000: adding the 8001st frame drops the oldest.
            if (_frames.Count > 8000) _frames.RemoveAt(0);
        }
        FrameReady?.Invoke(frame);
        // Own transmissions (LocalTx) stay out of learning, live matching and the emulator; the
        // emulator sees all other frames in every mode.
        if (Mode == WorkMode.Learn && Learn.IsArmed && frame.Channel != CaptureChannel.LocalTx)
            Learn.Observe(frame);
        if (Mode == WorkMode.AnalogLearn && Analog.IsArmed && frame.Channel != CaptureChannel.LocalTx)
            Analog.Observe(frame);
        if (Mode == WorkMode.LiveTest && frame.Channel != CaptureChannel.LocalTx)
            MatchLive(frame);
        if (frame.Channel != CaptureChannel.LocalTx) Emulator.OnFrame(frame);
        Changed?.Invoke();
    }

    private void MatchLive(CandidateFrame frame)
    {
        List<MappingRecord> mappings;
        // Mappings are copied under the lock because Upsert can change the list from another
        // thread.
        lock (_gate) mappings = Project.Mappings.ToList();
        // Only confirmed mappings of the same origin are candidates, so simulated frames never
        // match hardware mappings. A mapping hits when any of its patterns matches.
        var hits = mappings.Where(m => m.Origin == frame.Origin && m.Status == MapStatus.Confirmed)
            .Where(m => m.Patterns.Any(p => ProtocolAnalyzer.PatternMatches(p, frame.Data)))
            .ToList();
        if (hits.Count == 0)
        {
            // With no match, the frame goes to the front of the unknown list, which is trimmed
            // from the end at 200, and a LiveHit carrying only the frame is raised.
            lock (_gate) { _unknowns.Insert(0, frame); if (_unknowns.Count > 200) _unknowns.RemoveAt(_unknowns.Count - 1); }
            LiveMatched?.Invoke(new LiveHit { Frame = frame });
            return;
        }
        if (hits.Count > 1)
        {
            // Several matches are reported as ambiguous, with all candidates, and no value is
            // decoded.
            LiveMatched?.Invoke(new LiveHit { Frame = frame, Ambiguous = true, Candidates = hits });
            return;
        }
        var mapping = hits[0];
        double? normalized = null;
        int? raw = null;
        var value = mapping.Value;
        if (value is not null)
        {
            raw = MappingEngine.ReadValue(frame.Data, value);
            if (raw is int current)
            {
                if (value.Interpretation == ValueInterpretation.Absolute)
                    normalized = MappingEngine.Normalize(current, value);
                else if (value.Interpretation == ValueInterpretation.Relative)
                {
                    // Relative controls add up deltas, and the first frame uses its own value as
                    // the previous one, so the position starts at 0.5. Example: position 0.5,
                    // previous 100, current 116 gives 0.5 + 16/64 = 0.75; results are clamped to
                    // 0..1.
                    // Port threads and the flush timer publish concurrently, so the per-control
                    // state is read and written under the lock.
                    lock (_gate)
                    {
                        int previous = _lastAnalogRaw.TryGetValue(mapping.ControlId, out var seen) ? seen : current;
                        _lastAnalogRaw[mapping.ControlId] = current;
                        double position = _analogPosition.TryGetValue(mapping.ControlId, out var p) ? p : 0.5;
                        position = Math.Clamp(position + (current - previous) / 64.0, 0.0, 1.0);
                        _analogPosition[mapping.ControlId] = position;
                        normalized = position;
                    }
                }
            }
        }
        LiveMatched?.Invoke(new LiveHit { Frame = frame, Mapping = mapping, RawValue = raw, NormalizedValue = normalized });
    }

    private void WatchReaction(RawChunk chunk)
    {
        // Only bytes received on the local link count as a reaction; the monitor taps and own
        // transmissions are ignored.
        if (chunk.Channel != CaptureChannel.LocalRx) return;
        lock (_gate)
        {
            if (_openReaction is null || DateTimeOffset.UtcNow > _reactionDeadline) return;
            _reactionRx.Add(HexCodec.Format(chunk.Data));
        }
    }

    private void CloseReaction()
    {
        // The caller holds _gate. The watch is recorded only once its deadline has passed: SentAt
        // is the start time, FollowingRxHex holds the hex of each LocalRx chunk seen in the
        // window, and then the watch is cleared.
        if (_openReaction is null || DateTimeOffset.UtcNow <= _reactionDeadline) return;
        _openReaction.Reactions.Add(new ObservedReaction
        {
            SentAt = _reactionDeadline.AddMilliseconds(-500),
            SentHex = _openReaction.Hex,
            FollowingRxHex = _reactionRx.ToList()
        });
        _openReaction = null;
        _reactionRx.Clear();
    }

    private void Upsert(MappingRecord record)
    {
        int revision;
        lock (_gate)
        {
            // Replaces any mapping with the same control id and event, so each pair has at most
            // one record.
            Project.Mappings.RemoveAll(m => m.ControlId == record.ControlId && m.Event == record.Event);
            Project.Mappings.Add(record);
            // Only the first value from Completion, the confirmed count, goes into the revision
            // entry.
            var (confirmed, _, _) = MappingEngine.Completion(Project.Mappings);
            Project.ProtocolRevision++;
            revision = Project.ProtocolRevision;
            Project.Revisions.Add(new RevisionEntry
            {
                Revision = revision,
                Timestamp = DateTimeOffset.Now,
                Note = $"{record.ControlId} / {record.Event} → {record.Status}",
                ConfirmedControls = confirmed,
                MappingCount = Project.Mappings.Count
            });
            // The history keeps the latest 50 entries, while the revision counter keeps rising.
            if (Project.Revisions.Count > 50) Project.Revisions.RemoveAt(0);
        }
        StatusMessage?.Invoke($"Revízia {revision}: {record.ControlId} je {record.Status}.");
    }

    private void RebuildFrames()
    {
        // Replays the whole raw log through a reset assembler without calling Publish, so no
        // events, learning, matching or emulator calls happen, and unknowns start empty.
        lock (_gate) { _frames.Clear(); _unknowns.Clear(); }
        Assembler.Reset();
        Assembler.GapMs = Project.Link.FrameGapMs;
        var chunks = Recorder.Snapshot();
        foreach (var chunk in chunks)
        {
            var frame = Assembler.Push(chunk.Timestamp, chunk.Origin, chunk.Channel, chunk.Port, chunk.Data);
            if (frame is not null) lock (_gate) _frames.Add(frame);
        }
        // The final flush is dated one gap plus 5 ms after the last chunk, so a trailing frame
        // closes as if the gap had elapsed: with a 10 ms gap and the last chunk at t, the flush is
        // at t + 15 ms. An empty log flushes at the current time.
        var last = chunks.Count == 0 ? DateTimeOffset.Now : chunks[^1].Timestamp.AddMilliseconds(Project.Link.FrameGapMs + 5);
        var pending = Assembler.Flush(last);
        if (pending is not null) lock (_gate) _frames.Add(pending);
    }

    private static void Validate(SerialLinkSettings settings)
    {
        // Requires a port name, a baud rate of 300 to 921600 and 5 to 8 data bits.
        if (string.IsNullOrWhiteSpace(settings.PortName)) throw new InvalidOperationException("Vyber COM port.");
        if (settings.BaudRate is < 300 or > 921600) throw new InvalidOperationException("Baud rate je mimo rozsahu 300 až 921600.");
        if (settings.DataBits is < 5 or > 8) throw new InvalidOperationException("Data bits musia byť 5 až 8.");
    }
}
