// Core jobs through the library's own classes, as an analyzer caller joins them.
using System.Diagnostics;
using CalneDex.Rmc260.Core;
using Xunit;

namespace CalneDex.Tests;

/// <summary>
/// Each test drives the library's public classes. The serial tests start real socat processes, so
/// they need socat installed and a platform with pseudo-terminals.
/// </summary>
public class CoreTests
{
    /// <summary>A socat virtual serial pair standing in for the panel: ends dir/a and dir/b.</summary>
    internal static Process StartSerialPair(out string dir)
    {
        // A fresh temp folder keeps the two symlink names, a and b, from colliding when one test
        // starts several pairs.
        var folder = Directory.CreateTempSubdirectory().FullName;
        // socat links two raw, non-echoing pseudo-terminals, so bytes written to one end come out
        // unchanged at the other. The null-forgiving operator covers Process.Start's nullable
        // result.
        var socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={folder}/a pty,raw,echo=0,link={folder}/b"))!;
        // The links appear only once socat has created the terminals. Opening an end before then
        // would find no file.
        WaitFor(() => File.Exists($"{folder}/a") && File.Exists($"{folder}/b"));
        dir = folder;
        // The caller owns the process and must kill it; every test here does so in a finally
        // block.
        return socat;
    }

    /// <summary>
    /// Polls every 10 ms until the condition holds or the time runs out. It returns silently on
    /// timeout, so only the assertion that follows turns a missed condition into a failure.
    /// </summary>
    internal static void WaitFor(Func<bool> done, int ms = 3000)
    {
        var watch = Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < ms) Thread.Sleep(10);
    }

    [Fact]
    public void SimulatorFramesAreCapturedAndLearnedAsSimulatedTest()
    {
        // Each emission is followed by a 120 ms pause, which is longer than either value passed to
        // SetGaps. The asserts therefore expect three separate identical frames, not one merged
        // frame.
        using var session = new AnalyzerSession();
        session.SetGaps(5, 40);
        session.ConnectSimulator();
        session.SetMode(WorkMode.Learn);
        session.Learn.Arm("trans.cut", EventKind.Press, []);
        for (var i = 0; i < 3; i++)
        {
            session.EmitSimulated(7, 1, 0);
            Thread.Sleep(120);
        }
        WaitFor(() => session.Frames().Count == 3);
        Assert.All(session.Frames(), f => Assert.Equal(SyntheticFrame.Build(7, 1, 0), f.Data));
        // Frames from the simulator leave the learned record at Captured rather than Confirmed.
        // The returned message carries the word checked below.
        var message = session.ConfirmLearn("");
        var record = Assert.Single(session.Project.Mappings);
        Assert.Equal(MapStatus.Captured, record.Status);
        Assert.Contains("simulovaný", message);
        // The mask has no "??" positions because all three repetitions were byte-for-byte
        // identical.
        Assert.Equal("A5 5A 07 01 00 00 F9", record.Patterns[0].MaskHex);
    }

    [Fact]
    public void LearnNeedsThreeRepetitions()
    {
        var learn = new LearnController();
        learn.Arm("trans.cut", EventKind.Press, []);
        // Only one candidate frame is added before Confirm. Confirm then yields no record.
        learn.AddExternal(new CandidateFrame { Data = [1, 2] });
        var (record, _) = learn.Confirm("", []);
        Assert.Null(record);
    }

    [Fact]
    public void FrameAssemblerClosesOnGapAndSourceChange()
    {
        // Trace with GapMs 10: byte 2 arrives 10 ms after byte 1 and joins its frame. Byte 3
        // arrives 11 ms later, so [1,2] closes. Byte 4 is only 1 ms later, but it comes on LocalTx
        // instead of LocalRx, so [3] closes. Flush at 8 ms after byte 4 returns null, and flush at
        // 11 ms returns [4].
        var asm = new FrameAssembler { GapMs = 10 };
        var t = DateTimeOffset.Now;
        Assert.Null(asm.Push(t, DataOrigin.Hardware, CaptureChannel.LocalRx, "a", [1]));
        Assert.Null(asm.Push(t.AddMilliseconds(10), DataOrigin.Hardware, CaptureChannel.LocalRx, "a", [2]));
        var closed = asm.Push(t.AddMilliseconds(21), DataOrigin.Hardware, CaptureChannel.LocalRx, "a", [3]);
        Assert.Equal(new byte[] { 1, 2 }, closed!.Data);
        Assert.Equal(new byte[] { 3 }, asm.Push(t.AddMilliseconds(22), DataOrigin.Hardware, CaptureChannel.LocalTx, "a", [4])!.Data);
        Assert.Null(asm.Flush(t.AddMilliseconds(30)));
        Assert.Equal(new byte[] { 4 }, asm.Flush(t.AddMilliseconds(33))!.Data);
    }

    [Fact]
    public void AnalogSweepBecomesConfirmedValueMappingThatLiveTestDecodes()
    {
        var analog = new AnalogLearnController();
        analog.Arm("tbar");
        // The sweep steps back once, from 160 to 120, and still ends at 200. Only the third byte
        // varies, so the first two bytes become the constant part of the pattern.
        int[] sweep = [0, 20, 40, 60, 80, 100, 120, 140, 160, 120, 200];
        foreach (var v in sweep)
            analog.Observe(new CandidateFrame { Origin = DataOrigin.Hardware, Data = [0x90, 0x10, (byte)v] });
        var (record, report, _) = analog.Confirm(ValueInterpretation.Absolute, "");
        Assert.Equal(ValueInterpretation.Absolute, report.Value!.Interpretation);
        Assert.Equal(MapStatus.Confirmed, record!.Status);
        Assert.True(ProtocolAnalyzer.PatternMatches(record.Patterns[0], [0x90, 0x10, 0x33]));
        Assert.False(ProtocolAnalyzer.PatternMatches(record.Patterns[0], [0x91, 0x10, 0x33]));
        // The sweep spans 0 to 200, and 100 lies halfway, so the normalized value is 0.5.
        Assert.Equal(0.5, MappingEngine.Normalize(MappingEngine.ReadValue([0x90, 0x10, 100], record.Value!)!.Value, record.Value));
    }

    [Fact]
    public void LiveTestMatchesConfirmedMappingsAndReportsAmbiguity()
    {
        // All seven bytes are marked constant, so the pattern matches only the exact synthetic
        // frame for (3, 1, 0).
        var pattern = new FramePattern { Length = 7, Example = SyntheticFrame.Build(3, 1, 0), Constant = Enumerable.Repeat(true, 7).ToArray() };
        var project = new ProtocolProject();
        project.Mappings.Add(new MappingRecord { ControlId = "trans.cut", Origin = DataOrigin.Simulated, Status = MapStatus.Confirmed, Patterns = [pattern] });
        using var session = new AnalyzerSession(project);
        var hits = new List<LiveHit>();
        // Hits arrive through an event, so the test polls with WaitFor instead of assuming the
        // handler ran before EmitSimulated returned.
        session.LiveMatched += hits.Add;
        session.ConnectSimulator();
        session.SetMode(WorkMode.LiveTest);
        session.EmitSimulated(3, 1, 0);
        WaitFor(() => hits.Count == 1);
        Assert.Equal("trans.cut", hits[0].Mapping!.ControlId);
        // A second confirmed mapping with the same pattern is added to the live project object
        // after the session was built. The pause keeps the next emission from joining the previous
        // frame.
        project.Mappings.Add(new MappingRecord { ControlId = "trans.auto", Origin = DataOrigin.Simulated, Status = MapStatus.Confirmed, Patterns = [pattern] });
        Thread.Sleep(50);
        session.EmitSimulated(3, 1, 0);
        WaitFor(() => hits.Count == 2);
        // Both mappings now match the same frame, so the hit is flagged ambiguous.
        Assert.True(hits[1].Ambiguous);
        Assert.True(ProtocolAnalyzer.PatternsOverlap(project.Mappings[0], project.Mappings[1]));
    }

    [Fact]
    public void SerialPairFramesPanelBytes()
    {
        var socat = StartSerialPair(out var dir);
        try
        {
            using var session = new AnalyzerSession();
            // Only end a is opened by the session. The test plays the panel by writing to end b.
            session.ConnectLocal(new SerialLinkSettings { PortName = $"{dir}/a", Parity = "None", FrameGapMs = 20 });
            // Disposing the stream closes the panel side right after the three bytes are flushed.
            // With FrameGapMs 20, they arrive as a single frame.
            using (var panel = new FileStream($"{dir}/b", FileMode.Open, FileAccess.Write)) { panel.Write([0x02, 0x00, 0x6F]); panel.Flush(); }
            WaitFor(() => session.Frames().Count == 1);
            Assert.Equal(new byte[] { 0x02, 0x00, 0x6F }, Assert.Single(session.Frames()).Data);
            Assert.Equal(CaptureChannel.LocalRx, session.Recorder.Snapshot()[0].Channel);
        }
        finally { socat.Kill(); }
    }

    [Fact]
    public void MonitorModeTapsTwoPairsAndRefusesToSend()
    {
        var panelPair = StartSerialPair(out var panelDir);
        var switcherPair = StartSerialPair(out var switcherDir);
        try
        {
            using var session = new AnalyzerSession();
            // In monitor mode the session listens on two ports at once, and each pair's b end
            // stands in for one device.
            session.ConnectMonitor(new SerialLinkSettings { PortName = $"{panelDir}/a" }, new SerialLinkSettings { PortName = $"{switcherDir}/a" });
            File.WriteAllBytes($"{panelDir}/b", [0x02, 0x00, 0x6F]);
            File.WriteAllBytes($"{switcherDir}/b", [0x03, 0x00, 0xEF, 0x00]);
            WaitFor(() => session.Frames().Count == 2);
            // Ordering by channel is needed because the two ports deliver in no fixed order.
            Assert.Equal([CaptureChannel.MonitorPanel, CaptureChannel.MonitorSwitcher], session.Frames().Select(f => f.Channel).Order());
            session.SetTransmitArmed(true);
            // Arming does not override monitor mode; the send is still refused.
            Assert.False(session.TryTransmit([1], "test", out _));
        }
        finally { panelPair.Kill(); switcherPair.Kill(); }
    }

    [Fact]
    public void TransmitRepeatAndReactionWatchOverSimulator()
    {
        using var session = new AnalyzerSession();
        session.ConnectSimulator();
        // Before SetTransmitArmed(true), even the simulator refuses to send.
        Assert.False(session.TryTransmit([1], "off", out _));
        session.SetTransmitArmed(true);
        var command = new TestCommand { Hex = "01 02" };
        // The reaction watch links receive frames that follow the transmit to this command's
        // Reactions list.
        session.BeginReactionWatch(command);
        Assert.True(session.TryTransmit([1, 2], "test", out _));
        session.EmitSimulated(1, 1, 1);
        Thread.Sleep(600);
        // FlushNow closes the frame still pending after the sleep, so it is recorded as the
        // reaction.
        session.FlushNow();
        var reaction = Assert.Single(command.Reactions);
        Assert.Equal([HexCodec.Format(SyntheticFrame.Build(1, 1, 1))], reaction.FollowingRxHex);
        session.StartRepeat([9], 20, "repeat");
        Thread.Sleep(150);
        session.StopRepeat();
        // With 20 as the interval argument, 150 ms allows roughly seven sends. The bound of three
        // leaves room for timer jitter.
        Assert.True(session.Recorder.Snapshot().Count(c => c.Channel == CaptureChannel.LocalTx && c.Data[0] == 9) >= 3);
        Assert.Throws<InvalidOperationException>(() => session.RememberReverse("tbar", EventKind.ValueChange, session.Frames()[0], ""));
    }

    [Fact]
    public void SavedCaptureIsReframedWithOtherGaps()
    {
        var t = DateTimeOffset.Now;
        var project = new ProtocolProject();
        // The two chunks are 30 ms apart. A 10 ms gap splits them into two frames, and after
        // ReplaceProject the 50 ms gap rebuilds them into one frame from the raw log.
        project.RawLog.Add(new RawChunk { Sequence = 1, Timestamp = t, Data = [1] });
        project.RawLog.Add(new RawChunk { Sequence = 2, Timestamp = t.AddMilliseconds(30), Data = [2] });
        project.Link.FrameGapMs = 10;
        using var session = new AnalyzerSession(project);
        Assert.Equal(2, session.Frames().Count);
        project.Link.FrameGapMs = 50;
        session.ReplaceProject(project);
        Assert.Equal(new byte[] { 1, 2 }, Assert.Single(session.Frames()).Data);
    }

    [Fact]
    public void EmulatorAnswersPanelInitTestAndRefusesInitWhilePassive()
    {
        using var emulator = new DeviceEmulator();
        var sent = new List<string>();
        // The send delegate records each outgoing frame under a lock, because WaitFor reads the
        // list concurrently.
        emulator.Bind(new EmulatorProfile(), (data, _) => { lock (sent) sent.Add(HexCodec.Format(data)); return true; });
        // The non-null result, together with "01" never appearing in sent, shows the init was
        // refused.
        Assert.NotNull(emulator.SendInit(new InitSequence { Hex = "01" }));
        emulator.StartPanelInitTest();
        emulator.OnFrame(new CandidateFrame { Data = [0x02, 0x00, 0x6F] });
        emulator.OnFrame(new CandidateFrame { Data = [0x03, 0x00, 0x6E, 0x01] });
        WaitFor(() => { lock (sent) return sent.Count >= 3; });
        emulator.StopPanelInitTest();
        lock (sent)
        {
            // The panel-init test answers the first frame with this reply, then sends the lamp
            // image twice.
            Assert.Equal("03 00 EF 00", sent[0]);
            Assert.Equal(emulator.LampImageHex, sent[1]);
            Assert.Equal(emulator.LampImageHex, sent[2]);
        }
    }

    [Fact]
    public void ProjectSavesLoadsBacksUpAndExports()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        var path = Path.Combine(dir, "p.rmc260.json");
        var project = new ProtocolProject();
        // The port name and the data both contain commas. This exercises CSV quoting: 0x41 0x2C is
        // shown as hex "41 2C", decimal "65 44" and text "A,".
        project.RawLog.Add(new RawChunk { Sequence = 1, Port = "x,y", Data = [0x41, 0x2C] });
        project.Mappings.Add(new MappingRecord { ControlId = "tbar", Origin = DataOrigin.Hardware, Status = MapStatus.Confirmed, Event = EventKind.ValueChange });
        ProjectStore.Save(path, project);
        var loaded = ProjectStore.Load(path);
        Assert.Equal(new byte[] { 0x41, 0x2C }, loaded.RawLog[0].Data);
        Assert.NotEmpty(ProjectStore.Backup(path));
        var csv = ExportEngine.CommunicationCsv(loaded.RawLog).Split('\n')[1];
        Assert.EndsWith("\"x,y\",2,41 2C,65 44,\"A,\"", csv.TrimEnd());
        // One done control out of the 53 catalog controls asserted further down gives 1/53 ≈ 1.89,
        // printed as 1.9.
        Assert.Contains("\"completionPercent\": 1.9", ExportEngine.MappingJson(loaded));
        Assert.Contains("0,2", ExportEngine.TimelineCsv(loaded.RawLog));
        Assert.Equal(2, ExportEngine.BinaryStream(loaded.RawLog).Length);
    }

    [Fact]
    public void HexCodecFormatsAndRejectsBadHex()
    {
        // Parse accepts 0x prefixes and comma separators. TryParse rejects an odd digit count
        // ("ABC") and non-hex characters ("GG").
        Assert.Equal(new byte[] { 0x1F, 0x20 }, HexCodec.Parse("0x1F, 0x20"));
        Assert.Equal("1F-20", HexCodec.Format([0x1F, 0x20], "-"));
        Assert.Equal("90 ??", HexCodec.FormatMask([0x90, 0x10], [true, false]));
        Assert.False(HexCodec.TryParse("ABC", out _, out _));
        Assert.False(HexCodec.TryParse("GG", out _, out _));
    }

    [Fact]
    public void ProgressFollowsConfirmedHardwarePrimaryEvents()
    {
        var first = PanelCatalog.All[0].Id;
        // A confirmed hardware Press on the first catalog control counts as done, so the next
        // unmapped control, searched from null, is the second one.
        var mappings = new List<MappingRecord> { new() { ControlId = first, Event = EventKind.Press, Status = MapStatus.Confirmed, Origin = DataOrigin.Hardware } };
        Assert.Equal(1, MappingEngine.Completion(mappings).Done);
        Assert.Equal(PanelCatalog.All[1].Id, MappingEngine.NextUnmapped(null, mappings));
        Assert.Equal(MapStatus.Confirmed, MappingEngine.DisplayStatus(first, false, mappings, ControlKind.Button));
        Assert.Equal(MapStatus.Unmapped, MappingEngine.DisplayStatus("tbar", false, mappings, ControlKind.TBar));
    }

    [Fact]
    public void ResolumeAndAtemModelsParseAndRoundTripIds()
    {
        // An opacity of 1.4 is clamped to 1. Layer 1, clip 1 is connected, so id "res-clip-1-1"
        // reports as live.
        var show = ResolumeCatalog.Parse("{\"layers\":[{\"clips\":[{\"name\":\"A\",\"connected\":\"Connected\"}]}],\"video\":{\"opacity\":1.4}}");
        Assert.Equal(1, show.Opacity);
        Assert.True(ResolumeCatalog.IsLive(show, "res-clip-1-1"));
        // The id is parsed back into input 2000 with the preview flag set.
        Assert.True(AtemCatalog.TrySource("atem-pvw-2000", out var input, out var preview) && input == 2000 && preview);
        Assert.Equal(53, PanelCatalog.Count);
    }
}
