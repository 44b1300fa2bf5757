/*
 * Drives a switcher through a background worker thread that Use starts for an address. Public
 * commands never touch the device directly: they are queued under a shared lock and the worker is
 * woken through an event, while fader moves keep only their latest value. Read probes what the
 * device offers and returns its first mix-effect block, which the commands act on. A callback
 * flags mix changes, ReadMix reports program, preview and busy state through MixChanged, and
 * errors surface as text through Failed.
 */
using System.Runtime.InteropServices;
using DeckControls;
using CalneDex.Rmc260.Core;

namespace CalneDex.Rmc260.Deck;

public sealed partial class AtemLink : IDisposable
{
    private static readonly Guid InputIteratorId = new("9660bb66-340d-4d85-883e-b20f35a3efb3");
    private static readonly Guid DownstreamKeyIteratorId = new("802f2d9e-ca2a-452c-8d07-860b1d9a2de1");
    private static readonly Guid MixEffectIteratorId = new("7afe64e5-c284-44c8-96b4-7861b0ea0419");
    private static readonly Guid MixEffectId = new("a3a444e7-c719-48b8-92eb-65e885af6e54");
    private static readonly Guid UpstreamKeyIteratorId = new("d3958f77-589b-404a-8d24-2390c202a928");
    private static readonly Guid MediaPlayerIteratorId = new("026d13e5-14dd-4d80-9b37-3462e469c8c1");
    private static readonly Guid MultiViewIteratorId = new("6624f5d3-6c79-44e9-9fe3-62e9c153b06f");
    private static readonly Guid HyperDeckIteratorId = new("e7c46a20-c286-4ead-8b9a-e91d87cb78c3");
    private static readonly Guid ClassicAudioIteratorId = new("a5f7bb34-9fe4-42ad-9247-b11254b05d44");
    private static readonly Guid FairlightAudioMixerId = new("d0379bda-5fcf-4281-ac7d-8c6b8205b375");
    private static readonly Guid RecordAvId = new("953dbaea-20b7-4a53-bcdb-0452071a79b1");
    private static readonly Guid StreamAvId = new("40f7e2a3-72d3-4f24-a31f-028b1e99111a");
    private static readonly Guid MacroPoolId = new("d7764428-f6fd-49da-8923-94592f920da3");
    private static readonly Guid SuperSourceBoxIteratorId = new("ed3fa3b2-d9a9-4f79-8224-2ca118e809bc");
    /// <summary>
    /// Guards the queue, host, generation, ready flag and pending fader, which UI callers and the
    /// worker share.
    /// </summary>
    private readonly object _gate = new();
    private readonly Queue<Action> _commands = new();
    private readonly AutoResetEvent _wake = new(false);
    private string _host = "";
    /// <summary>
    /// Incremented by Stop and by every Use that starts a worker; each worker receives the value
    /// current at its start.
    /// </summary>
    private int _generation;
    private bool _readyForCommands;
    /// <summary>
    /// Latest fader target between 0 and 1, or null when none is pending; a newer move overwrites
    /// an unsent one.
    /// </summary>
    private double? _pendingFader;
    private IIntegerProperties? _switcher;
    private IPropertyAccessor? _mixEffect;
    private AtemMixCallback? _mixCallback;
    /// <summary>
    /// Set to 1 through Interlocked, so repeated notifications before it is handled count as one.
    /// </summary>
    private int _mixChangedSignal;

    public event Action<string>? Failed;
    public event Action<AtemDevice>? Ready;
    public event Action<AtemMix>? MixChanged;

    public void Use(string host)
    {
        host = host.Trim();
        if (host.Length == 0) { Failed?.Invoke(UiText.T("Nie je zadaná adresa ATEM", "No ATEM address provided")); return; }
        lock (_gate)
        {
            // Being ready on the same address, compared without case, means nothing to do; while
            // still connecting, the same address starts another worker with a newer generation.
            if (_readyForCommands && string.Equals(_host, host, StringComparison.OrdinalIgnoreCase)) return;
            _host = host; _readyForCommands = false; int mine = ++_generation;
            var thread = new Thread(() => Run(mine, host)) { IsBackground = true, Name = "ATEM worker" };
            thread.SetApartmentState(ApartmentState.MTA); thread.Start();
        }
    }

    /// <summary>
    /// Drops queued commands and any pending fader value inside the lock, then wakes the worker
    /// outside it.
    /// </summary>
    public void Stop() { lock (_gate) { _generation++; _readyForCommands = false; _commands.Clear(); _pendingFader = null; } _wake.Set(); }
    /// <summary>
    /// Each command only queues a call on the block held in _mixEffect; Check throws when that call
    /// returns a negative result.
    /// </summary>
    public void Cut() => Queue(() => Check(_mixEffect!.PerformCut()));
    public void Auto() => Queue(() => Check(_mixEffect!.PerformAutoTransition()));
    public void FadeToBlack() => Queue(() => Check(_mixEffect!.PerformFadeToBlack()));
    public void Program(long input) => Queue(() => Check(_mixEffect!.SetProgramInput(input)));
    public void Preview(long input) => Queue(() => Check(_mixEffect!.SetPreviewInput(input)));
    public void Fader(int position)
    {
        // Maps a 0 to 4095 position onto 0 to 1 and clamps the rest: 2048 gives about 0.5, 5000
        // gives 1, -10 gives 0.
        double progress = Math.Clamp(position / 4095d, 0, 1);
        lock (_gate) _pendingFader = progress;
        _wake.Set();
    }
    public void Dispose() => Stop();

    /// <summary>
    /// Until the link is ready, commands are refused with a Failed message, raised on the caller's
    /// thread inside the lock.
    /// </summary>
    private void Queue(Action action) { lock (_gate) { if (!_readyForCommands) { Failed?.Invoke(UiText.T("Pripájanie k ATEM ešte prebieha", "Still connecting to ATEM")); return; } _commands.Enqueue(action); } _wake.Set(); }
    /// <summary>
    /// A COM or invalid-operation error empties the rest of the queue, reports its message and
    /// returns false; other exception types propagate.
    /// </summary>
    private bool Run(Action action) { try { action(); return true; } catch (Exception ex) when (ex is COMException or InvalidOperationException) { lock (_gate) _commands.Clear(); Failed?.Invoke(ex.Message); return false; } }

    /// <summary>
    /// The first mix-effect block is returned through mixEffect and stays referenced for the caller;
    /// every other COM object obtained here is released.
    /// </summary>
    private AtemDevice Read(IIntegerProperties api, out IPropertyAccessor? mixEffect)
    {
        Check(api.GetProductName(out var product));
        var inputs = new List<AtemInput>();
        var inputIid = InputIteratorId;
        if (api.CreateIterator(ref inputIid, out var raw) >= 0 && raw != IntPtr.Zero)
        {
            var iterator = (IStringPropertiesProvider)Marshal.GetTypedObjectForIUnknown(raw, typeof(IStringPropertiesProvider));
            // Returns 0 while it yields another input; an unreadable name becomes empty.
            while (iterator.GetStringProperties(out var input) == 0 && input is not null)
            {
                input.GetInputId(out var id);
                string name = input.GetName(out var value) >= 0 ? value : "";
                inputs.Add(new AtemInput(id, name ?? ""));
                Marshal.ReleaseComObject(input);
            }
            Marshal.Release(raw);
        }
        mixEffect = null;
        int mixEffects = 0, upstreamKeys = 0;
        var mixEffectIid = MixEffectIteratorId;
        if (api.CreateIterator(ref mixEffectIid, out raw) >= 0 && raw != IntPtr.Zero)
        {
            var iterator = (IPropertyAccessorProvider)Marshal.GetTypedObjectForIUnknown(raw, typeof(IPropertyAccessorProvider));
            while (iterator.GetPropertyAccessor(out var block) == 0 && block is not null)
            {
                mixEffects++;
                // Only the first block is kept and supplies the upstream key count; further blocks
                // are counted and released.
                if (mixEffect is null)
                {
                    mixEffect = block;
                    var upstreamKeyIid = UpstreamKeyIteratorId;
                    if (mixEffect.CreateIterator(ref upstreamKeyIid, out var upstreamRaw) >= 0)
                    {
                        if (upstreamRaw != IntPtr.Zero) upstreamKeys = CountIterator<IIntPtrGetter>(upstreamRaw);
                    }
                }
                else Marshal.ReleaseComObject(block);
            }
            Marshal.Release(raw);
        }

        int macroCount = 0;
        // The macro pool is reached through QueryInterface on the switcher, and its slot count
        // comes from GetValue.
        if (QueryUnknown(api, MacroPoolId, out raw))
        {
            if (((IValueGetter)Marshal.GetTypedObjectForIUnknown(raw, typeof(IValueGetter))).GetValue(out uint slots) >= 0) macroCount = (int)slots;
            Marshal.Release(raw);
        }
        // These use the GUID declared on each type argument; a failed or null handle counts as 0.
        int downstreamKeys = CountIterator<IPointerGetter>(api);
        int mediaPlayers = CountIterator<IIntPtrProvider>(api);
        int multiViews = CountIterator<IPointerProvider>(api);
        int hyperDecks = CountIterator<IIntPtrSource>(api);
        int superSource = CountIterator<IIntPtrRetriever>(api);
        // A successful QueryInterface means the feature exists; ReleaseAndTrue drops the reference
        // it added so the expression stays true.
        bool hasFairlight = QueryUnknown(api, FairlightAudioMixerId, out raw) && ReleaseAndTrue(raw);
        int classicAudio = CountIterator<IPointerSource>(api);
        bool hasRecord = QueryUnknown(api, RecordAvId, out raw) && ReleaseAndTrue(raw);
        bool hasStream = QueryUnknown(api, StreamAvId, out raw) && ReleaseAndTrue(raw);
        return new AtemDevice { Product = product ?? "", Inputs = inputs, MixEffects = mixEffects, UpstreamKeys = upstreamKeys, DownstreamKeys = downstreamKeys, MediaPlayers = mediaPlayers, MultiViews = multiViews, HyperDecks = hyperDecks, MacroSlots = macroCount, SuperSourceBoxes = superSource, Fairlight = hasFairlight, ClassicAudio = classicAudio > 0, Record = hasRecord, Stream = hasStream };

        bool ReleaseAndTrue(nint value) { if (value != IntPtr.Zero) Marshal.Release(value); return true; }
    }

    private static int CountIterator<T>(IIntegerProperties api) where T : class
    {
        var id = typeof(T).GUID;
        if (api.CreateIterator(ref id, out var raw) < 0 || raw == IntPtr.Zero) return 0;
        return CountIterator<T>(raw);
    }
    private static int CountIterator<T>(nint raw) where T : class
    {
        // Calls T's one method, the iterator's Next, through reflection with a one-slot array that receives each item,
        // counting while Next returns 0 and releasing each non-null item: three items then a
        // non-zero result give 3. The finally releases raw in all cases, so callers hand over
        // their reference.
        try { var iterator = (T)Marshal.GetTypedObjectForIUnknown(raw, typeof(T)); var next = typeof(T).GetMethods().Single(); int count = 0; var args = new object[] { IntPtr.Zero }; while ((int)next.Invoke(iterator, args)! == 0) { count++; if (args[0] is nint item && item != IntPtr.Zero) Marshal.Release(item); args[0] = IntPtr.Zero; } return count; }
        finally { Marshal.Release(raw); }
    }
    /// <summary>
    /// The temporary IUnknown is always released; on success raw carries a reference the caller
    /// must release.
    /// </summary>
    private static bool QueryUnknown(object api, Guid iid, out nint raw) { raw = IntPtr.Zero; nint unknown = Marshal.GetIUnknownForObject(api); try { var id = iid; return Marshal.QueryInterface(unknown, in id, out raw) >= 0 && raw != IntPtr.Zero; } finally { Marshal.Release(unknown); } }

    internal void SignalMixChanged() { Interlocked.Exchange(ref _mixChangedSignal, 1); _wake.Set(); }

    private void ReadMix()
    {
        if (_mixEffect is null) return;
        if (_mixEffect.GetProgramInput(out long program) < 0 || _mixEffect.GetPreviewInput(out long preview) < 0) return;
        bool busy = false;
        // Busy when inTx or the fade status reads non-zero, a failed query leaving that part
        // false: program 1, preview 2 and inTx 1 give AtemMix(1, 2, true).
        if (_mixEffect.GetInTransition(out int inTx) >= 0 && inTx != 0) busy = true;
        if (_mixEffect.GetFadeToBlackStatus(out int fadeStatus) >= 0 && fadeStatus != 0) busy = true;
        MixChanged?.Invoke(new AtemMix(program, preview, busy));
    }

    private void Detach(IIntegerProperties? switcher, IPropertyAccessor? mixEffect, AtemMixCallback? callback)
    {
        // Clears the shared fields only while they still hold this worker's objects. Unsubscribes
        // before releasing the block; a COM error there is swallowed so release still happens.
        lock (_gate)
        {
            if (ReferenceEquals(_mixEffect, mixEffect)) { _mixEffect = null; _mixCallback = null; }
            if (ReferenceEquals(_switcher, switcher)) _switcher = null;
        }
        if (mixEffect is not null && callback is not null) { try { mixEffect.Unsubscribe(callback); } catch (COMException) { } }
        if (mixEffect is not null) Marshal.ReleaseComObject(mixEffect);
        if (switcher is not null) Marshal.ReleaseComObject(switcher);
    }

    private static void Release(object value) { Marshal.ReleaseComObject(value); }
    private static void Check(int hr) { if (hr < 0) Marshal.ThrowExceptionForHR(hr); }
    /// <summary>
    /// Maps connection failure codes to bilingual text; unlisted codes get the generic message.
    /// </summary>
    private static string Reason(int value) => value switch
    {
        0x63666e72 => UiText.T("je už pripojený iný ovládací klient", "another control client is already attached"),
        0x63666966 => UiText.T("nezhoduje sa verzia ATEM API", "an ATEM API version mismatch"),
        0x63666364 => UiText.T("ATEM odmietol pripojenie", "ATEM rejected the connection"),
        0x63667373 => UiText.T("nenašiel sa žiadny strihový pult ATEM", "no ATEM switcher found"),
        0x63667374 => UiText.T("zadaná adresa nie je strihový pult ATEM", "given ATEM address is not a switcher"),
        _ => UiText.T("pripojenie zlyhalo", "connection failed"),
    };
}
/// <summary>
/// COM-visible with no generated class interface, so unmanaged code reaches it only through the
/// callback interface.
/// </summary>
[ComVisible(true), ClassInterface(ClassInterfaceType.None)]
public sealed class AtemMixCallback(AtemLink link) : IBMDSwitcherMixEffectBlockCallback
{
    public int Notify(int eventType)
    {
        const int programInputChanged = 0x70676943, previewInputChanged = 0x70766943,
            inTransitionChanged = 0x69666243, fadeToBlackStateChanged = 0x66626243;
        // Only these four event codes signal the link; every event gets 0 back.
        if (eventType == programInputChanged || eventType == previewInputChanged
            || eventType == inTransitionChanged || eventType == fadeToBlackStateChanged)
            link.SignalMixChanged();
        return 0;
    }
}
