/*
 * Enumerations shared across the core, covering work modes, control kinds, mapping states, capture
 * channels, link roles, data origins, event kinds, face roles and value interpretations.
 */
namespace CalneDex.Rmc260.Core;

public enum WorkMode
{
    Listen,
    Learn,
    AnalogLearn,
    LiveTest
}

public enum ControlKind
{
    Button,
    Knob,
    TBar
}

public enum MapStatus
{
    Unmapped,
    Learning,
    Captured,
    Confirmed,
    Conflict
}

public enum CaptureChannel
{
    LocalRx,
    /// <summary>
    /// Bytes this application wrote itself; the session logs them but keeps them out of learning,
    /// live matching and the emulator.
    /// </summary>
    LocalTx,
    MonitorPanel,
    MonitorSwitcher
}

public enum LinkRole
{
    Local,
    Simulator,
    Monitor
}

public enum DataOrigin
{
    Hardware,
    Simulated
}

public enum EventKind
{
    Press,
    Release,
    Hold,
    Repeat,
    Combination,
    ValueChange
}

public enum FaceRole
{
    Neutral = 0,
    Program = 1,
    Preview = 2,
    Key1 = 3,
    Key2 = 4,
    Logo = 5,
    User = 6,
    Transition = 7,
    Adjust = 8,
    Record = 9,
    Stream = 10,
    Caution = 11,
    Stop = 12,
    Play = 13,
    Pause = 14,
    Afl = 15,
    Jog = 16
}

public enum ValueInterpretation
{
    Unknown,
    Absolute,
    Relative
}
