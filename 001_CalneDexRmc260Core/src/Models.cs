/*
 * Data models shared by the session, the learn controllers, the emulator, the project store and the
 * exports: link settings, the saved project with its raw log, mappings and revisions, captured
 * frames and repetitions, patterns and value models, live-test hits, the emulator profile, the
 * panel control definition and the Resolume show. They hold data only; the logic lives in the
 * classes that use them. Every list starts empty, never null, so callers need no null checks.
 */
namespace CalneDex.Rmc260.Core;

/// <summary>
/// Serial line settings. Parity, StopBits and Handshake are the texts SerialTransport parses; the
/// defaults are the manual's 19200 8O1 without flow control.
/// </summary>
public sealed class SerialLinkSettings
{
    public string PortName { get; set; } = "";
    public int BaudRate { get; set; } = 19200;
    public int DataBits { get; set; } = 8;
    public string Parity { get; set; } = "Odd";
    public string StopBits { get; set; } = "One";
    public string Handshake { get; set; } = "None";
    public bool DtrEnable { get; set; }
    public bool RtsEnable { get; set; }
    public int FrameGapMs { get; set; } = 18;
    public int RepetitionGapMs { get; set; } = 400;

    public SerialLinkSettings Clone() => (SerialLinkSettings)MemberwiseClone();
}

public sealed class ProtocolProject
{
    public int SchemaVersion { get; set; } = ProjectStore.CurrentSchema;
    public DateTimeOffset UpdatedAt { get; set; } = DateTimeOffset.Now;
    public int ProtocolRevision { get; set; }
    public WorkMode Mode { get; set; }
    public SerialLinkSettings Link { get; set; } = new();
    public EmulatorProfile Emulator { get; set; } = new();
    public List<RawChunk> RawLog { get; set; } = [];
    public List<MappingRecord> Mappings { get; set; } = [];
    public List<RevisionEntry> Revisions { get; set; } = [];
    public List<TestCommand> TestCommands { get; set; } = [];
    public List<string> Notes { get; set; } = [];
    public LearnSnapshot? ActiveLearn { get; set; }
    public LearnSnapshot? ActiveAnalog { get; set; }
}

/// <summary>One block of bytes as a transport delivered it, numbered by RawRecorder.</summary>
public sealed class RawChunk
{
    public long Sequence { get; set; }
    public DateTimeOffset Timestamp { get; set; }
    public DataOrigin Origin { get; set; }
    public CaptureChannel Channel { get; set; }
    public string Port { get; set; } = "";
    public byte[] Data { get; set; } = [];
}

/// <summary>A frame that FrameAssembler closed; Timestamp is the time of its first byte.</summary>
public sealed class CandidateFrame
{
    public DateTimeOffset Timestamp { get; set; }
    public DataOrigin Origin { get; set; }
    public CaptureChannel Channel { get; set; }
    public string Port { get; set; } = "";
    public byte[] Data { get; set; } = [];
}

/// <summary>One repetition of a control's action: the frames it produced, in arrival order.</summary>
public sealed class CaptureSample
{
    public DateTimeOffset Timestamp { get; set; }
    public DataOrigin Origin { get; set; }
    public List<byte[]> Frames { get; set; } = [];
}

/// <summary>The saved state of an armed learn controller, so a project can resume learning.</summary>
public sealed class LearnSnapshot
{
    public string ControlId { get; set; } = "";
    public EventKind Event { get; set; }
    public List<string> CombinationIds { get; set; } = [];
    public List<CaptureSample> Samples { get; set; } = [];
    public CaptureSample? OpenSample { get; set; }
}

public sealed class ComparisonResult
{
    public bool Comparable { get; set; }
    public bool Ambiguous { get; set; }
    public string Reason { get; set; } = "";
    public List<FramePattern> Patterns { get; set; } = [];
}

/// <summary>A frame shape: the example bytes, and per byte whether it must equal the example.</summary>
public sealed class FramePattern
{
    public int Length { get; set; }
    public byte[] Example { get; set; } = [];
    public bool[] Constant { get; set; } = [];
    public string MaskHex { get; set; } = "";
}

public sealed class AnalogReport
{
    public int SampleCount { get; set; }
    public bool HasMotion { get; set; }
    public string Hypothesis { get; set; } = "";
    public string Direction { get; set; } = "";
    public List<int> ChangingIndexes { get; set; } = [];
    public ValueModel? Value { get; set; }
}

/// <summary>Where an analog value sits in a frame and how it reads.</summary>
public sealed class ValueModel
{
    public List<int> ByteIndexes { get; set; } = [];
    public string Endian { get; set; } = "single";
    public int Minimum { get; set; }
    public int Maximum { get; set; }
    public int UniqueCount { get; set; }
    public ValueInterpretation Interpretation { get; set; }
    public string Evidence { get; set; } = "";
}

public sealed class MappingRecord
{
    public string Id { get; set; } = Guid.NewGuid().ToString("N");
    public string ControlId { get; set; } = "";
    public EventKind Event { get; set; }
    public List<string> CombinationIds { get; set; } = [];
    public MapStatus Status { get; set; }
    public DataOrigin Origin { get; set; }
    public int VerificationCount { get; set; }
    public List<CaptureSample> Samples { get; set; } = [];
    public List<FramePattern> Patterns { get; set; } = [];
    public ValueModel? Value { get; set; }
    public List<ReverseCommand> Reverse { get; set; } = [];
    public string Notes { get; set; } = "";
    public DateTimeOffset UpdatedAt { get; set; }
}

/// <summary>A frame seen going back to the panel for a mapped control, such as a lamp command.</summary>
public sealed class ReverseCommand
{
    public string Hex { get; set; } = "";
    public string Note { get; set; } = "";
    public bool Confirmed { get; set; }
    public DataOrigin Origin { get; set; }
    public DateTimeOffset CapturedAt { get; set; }
}

public sealed class RevisionEntry
{
    public int Revision { get; set; }
    public DateTimeOffset Timestamp { get; set; }
    public string Note { get; set; } = "";
    public int ConfirmedControls { get; set; }
    public int MappingCount { get; set; }
}

/// <summary>A command sent by hand, with the replies that each reaction watch saw after it.</summary>
public sealed class TestCommand
{
    public string Hex { get; set; } = "";
    public List<ObservedReaction> Reactions { get; set; } = [];
}

public sealed class ObservedReaction
{
    public DateTimeOffset SentAt { get; set; }
    public string SentHex { get; set; } = "";
    public List<string> FollowingRxHex { get; set; } = [];
}

/// <summary>
/// The result of matching one live frame: no Mapping means unknown, Ambiguous lists every
/// candidate, otherwise the single mapping with its decoded value.
/// </summary>
public sealed class LiveHit
{
    public CandidateFrame Frame { get; set; } = new();
    public MappingRecord? Mapping { get; set; }
    public bool Ambiguous { get; set; }
    public List<MappingRecord> Candidates { get; set; } = [];
    public int? RawValue { get; set; }
    public double? NormalizedValue { get; set; }
}

/// <summary>
/// What the emulated panel may send. It starts passive, so nothing goes out until the operator
/// turns replies or the heartbeat on.
/// </summary>
public sealed class EmulatorProfile
{
    public bool Passive { get; set; } = true;
    public bool ResponsesEnabled { get; set; }
    public bool HeartbeatEnabled { get; set; }
    public string HeartbeatHex { get; set; } = "03 04 6E 01";
    public int HeartbeatIntervalMs { get; set; } = 32;
    public List<ResponseRule> Rules { get; set; } = [];
}

public sealed class ResponseRule
{
    public string Name { get; set; } = "";
    public bool Enabled { get; set; } = true;
    public string MatchHex { get; set; } = "";
    public string ResponseHex { get; set; } = "";
}

public sealed class InitSequence
{
    public string Name { get; set; } = "";
    public string Hex { get; set; } = "";
}

public sealed record PortInfo(string Name, string Description, bool Likely);

/// <summary>One control of the panel, placed on the PanelCatalog canvas.</summary>
public sealed class ControlDefinition
{
    public string Id { get; set; } = "";
    public string Name { get; set; } = "";
    public string Sublabel { get; set; } = "";
    public string Group { get; set; } = "";
    public string Note { get; set; } = "";
    /// <summary>"panel" where the name is printed on the panel, "manual" where only the manual gives it.</summary>
    public string LabelSource { get; set; } = "panel";
    public ControlKind Kind { get; set; }
    public FaceRole Face { get; set; }
    public EventKind PrimaryEvent { get; set; }
    public double X { get; set; }
    public double Y { get; set; }
    public double W { get; set; }
    public double H { get; set; }
    public int CatalogIndex { get; set; }
}

public sealed class ResolumeShow
{
    public string Name { get; set; } = "";
    public double Opacity { get; set; }
    public List<ResolumeColumn> Columns { get; set; } = [];
    public List<ResolumeClip> Clips { get; set; } = [];
}

public sealed class ResolumeClip
{
    public int Layer { get; set; }
    public int Column { get; set; }
    public string Name { get; set; } = "";
    public bool Connected { get; set; }
}

public sealed class ResolumeColumn
{
    public int Index { get; set; }
    public string Name { get; set; } = "";
    public bool Connected { get; set; }
}
