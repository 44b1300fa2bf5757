/*
 * Drives the emulated panel's outgoing traffic through a send callback supplied by Bind. That
 * traffic covers a heartbeat timer, configured replies to received frames, one-shot init
 * sequences, and a start-up test that answers a poll and then repeats a lamp frame every 32 ms.
 * Bind must be called first: until then the callback is null, so frames get no reply and SendInit
 * reports that there is no transport. Shared state is guarded by _gate, and the lamp timer is
 * detached inside the lock and disposed after the lock is released.
 */
using System.Threading;

namespace CalneDex.Rmc260.Core;

public sealed class DeviceEmulator : IDisposable
{
    // Test inicializácie panela: [02 00 6F] = Poll → [03 00 EF 00] = Version; [03 00 6E 01] → [09 00 EE ...] = obraz lámp, opakovaný každých 32 ms.
    private static readonly byte[] Poll = { 0x02, 0x00, 0x6F };
    private static readonly byte[] VersionReply = { 0x03, 0x00, 0xEF, 0x00 };
    private static readonly byte[] LampRequest = { 0x03, 0x00, 0x6E, 0x01 };
    private static readonly byte[] LampImage = { 0x09, 0x00, 0xEE, 0x62, 0x01, 0x22, 0x01, 0x00, 0x81, 0x82 };
    private Timer? _heartbeat;
    private Timer? _lampRepeat;
    private Func<byte[], string, bool>? _send;
    /// <summary>
    /// _initTestArmed gates the whole test, while _versionSent and _lampRunning let each test reply
    /// go out only once per arming.
    /// </summary>
    private bool _initTestArmed;
    private bool _versionSent;
    private bool _lampRunning;
    private readonly object _gate = new();

    public EmulatorProfile Profile { get; private set; } = new();
    public bool InitTestArmed { get { lock (_gate) return _initTestArmed; } }
    public string LampImageHex => HexCodec.Format(LampImage, " ");

    public void Bind(EmulatorProfile profile, Func<byte[], string, bool> send)
    {
        // Binding a new profile restarts the heartbeat from that profile's settings, but it leaves
        // a running lamp repeater alone.
        lock (_gate) { Profile = profile; _send = send; RestartHeartbeat(); }
    }

    public void Refresh()
    {
        Timer? old;
        lock (_gate)
        {
            RestartHeartbeat();
            // In passive mode the lamp repeater is detached and the test is disarmed. Otherwise a
            // running test continues unchanged.
            old = Profile.Passive ? TakeLampTimer() : null;
            if (Profile.Passive)
                ClearInitFlags();
        }
        old?.Dispose();
    }

    // Opakovaný test vždy začína od Version a vypne starý 32 ms opakovač.
    public void StartPanelInitTest()
    {
        Timer? old;
        lock (_gate)
        {
            _versionSent = false;
            _lampRunning = false;
            old = _lampRepeat;
            _lampRepeat = null;
            // The flags are reset before arming, so a new run answers the poll again even if an
            // earlier run already did.
            _initTestArmed = true;
        }
        old?.Dispose();
    }

    // Zastaví opakovanie a ukončí test.
    public void StopPanelInitTest()
    {
        Timer? old;
        lock (_gate)
        {
            ClearInitFlags();
            old = TakeLampTimer();
        }
        old?.Dispose();
    }

    public void OnFrame(CandidateFrame frame)
    {
        // Frames on LocalTx are ignored, so the emulator does not answer its own transmissions.
        if (frame.Channel == CaptureChannel.LocalTx) return;
        // While the test is armed it consumes every incoming frame, including ones it does not
        // recognize, so no configured rule fires during the test.
        if (TryPanelInitTest(frame)) return;
        Func<byte[], string, bool>? send;
        ResponseRule? rule;
        lock (_gate)
        {
            if (Profile.Passive || !Profile.ResponsesEnabled) return;
            rule = Profile.Rules.FirstOrDefault(r => r.Enabled && RuleMatches(r, frame.Data));
            // A reply is sent only when exactly one enabled rule matches. If two rules match,
            // nothing is sent.
            if (rule is null || Profile.Rules.Count(r => r.Enabled && RuleMatches(r, frame.Data)) > 1) return;
            send = _send;
        }
        // The callback runs outside the lock. A ResponseHex that fails to parse is skipped without
        // any report.
        if (send is not null && HexCodec.TryParse(rule.ResponseHex, out var response, out _))
            send(response, "emulovaná odpoveď " + rule.Name);
    }

    private bool TryPanelInitTest(CandidateFrame frame)
    {
        byte[]? response = null;
        var label = "";
        var arm = false;
        lock (_gate)
        {
            if (!_initTestArmed) return false;
            if (frame.Data.AsSpan().SequenceEqual(Poll))
            {
                // A poll that arrives after the first one in the same arming is swallowed without
                // a reply.
                if (_versionSent) return true;
                _versionSent = true;
                response = VersionReply;
                label = "test: 02 00 6F → 03 00 EF 00";
            }
            else if (frame.Data.AsSpan().SequenceEqual(LampRequest))
            {
                // A second lamp request is swallowed while the repeater is already running.
                if (_lampRunning) return true;
                _lampRunning = true;
                response = LampImage;
                label = "test: 03 00 6E 01 → 09 00 EE";
                arm = true;
            }
            else return true;
        }
        // The repeater is armed before the first lamp frame is sent, and its first tick comes 32
        // ms after arming.
        if (arm) ArmLampRepeat();
        _send?.Invoke(response!, label);
        return true;
    }

    private void ArmLampRepeat()
    {
        Timer? old;
        lock (_gate)
        {
            old = _lampRepeat;
            _lampRepeat = new Timer(_ =>
            {
                Func<byte[], string, bool>? send;
                // Each tick rechecks the flags under the lock, so a stopped or restarted test
                // stops sending even before its timer is disposed.
                lock (_gate) { if (!_initTestArmed || !_lampRunning) return; send = _send; }
                send?.Invoke(LampImage, "test: EE 32 ms");
            }, null, 32, 32);
        }
        old?.Dispose();
    }

    private void ClearInitFlags()
    {
        _initTestArmed = false;
        _versionSent = false;
        _lampRunning = false;
    }

    private Timer? TakeLampTimer()
    {
        var t = _lampRepeat;
        _lampRepeat = null;
        return t;
    }

    public string? SendInit(InitSequence sequence)
    {
        // The checks run in this order and return the first failure message: passive mode,
        // unparsable hex, empty payload, no transport, refused send. A null result means the
        // payload was accepted.
        if (Profile.Passive) return "Pasívny režim odpovede neodosiela. Prepni na manuálnu inicializáciu.";
        if (!HexCodec.TryParse(sequence.Hex, out var payload, out var error)) return error;
        if (payload.Length == 0) return "Inicializačná sekvencia je prázdna. Nevkladaj predpokladané príkazy.";
        if (_send is null) return "Emulátor nie je pripojený k transportu.";
        return _send(payload, "inicializácia " + sequence.Name) ? null : "Odoslanie bolo odmietnuté. TX musí byť zapnuté ručne.";
    }

    public void Dispose()
    {
        Timer? timer;
        Timer? lamp;
        // Dispose also clears the test flags, so a lamp tick that is already in flight returns
        // without sending.
        lock (_gate) { timer = _heartbeat; _heartbeat = null; ClearInitFlags(); lamp = TakeLampTimer(); }
        timer?.Dispose();
        lamp?.Dispose();
    }

    private void RestartHeartbeat()
    {
        _heartbeat?.Dispose();
        _heartbeat = null;
        if (Profile.Passive || !Profile.HeartbeatEnabled) return;
        if (!HexCodec.TryParse(Profile.HeartbeatHex, out var payload, out _) || payload.Length == 0) return;
        // The interval is clamped to the range 20 to 60000 ms. For example, 5 becomes 20 and
        // 120000 becomes 60000.
        var interval = Math.Clamp(Profile.HeartbeatIntervalMs, 20, 60000);
        var data = payload.ToArray();
        _heartbeat = new Timer(_ => _send?.Invoke(data, "emulovaný heartbeat"), null, interval, interval);
    }

    /// <summary>
    /// Matching requires exact equality, so a frame that merely begins with the match bytes does
    /// not count. A MatchHex that fails to parse never matches.
    /// </summary>
    private static bool RuleMatches(ResponseRule rule, byte[] frame)
        => HexCodec.TryParse(rule.MatchHex, out var expected, out _) && expected.AsSpan().SequenceEqual(frame);
}
