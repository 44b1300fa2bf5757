/*
 * The worker half of AtemLink, started by Use for one address and generation. It creates the
 * switcher discovery object of Blackmagic's ATEM Switcher SDK (a Windows COM server installed with
 * ATEM Software Control), connects to the address, reads the device, subscribes to the first
 * mix-effect block and raises Ready. It then serves queued commands, the newest fader position and
 * mix-change signals until Stop or a newer Use changes the generation, and detaches at the end.
 */
using System.Runtime.InteropServices;
using DeckControls;

namespace CalneDex.Rmc260.Deck;

public sealed partial class AtemLink
{
    private const string DiscoveryProgId = "BMDSwitcherAPI.CBMDSwitcherDiscovery";

    private void Run(int generation, string host)
    {
        // What this worker opens stays in locals; the shared fields get them only while its
        // generation is current, and the end releases only these.
        IIntegerProperties? switcher = null;
        IPropertyAccessor? mixEffect = null;
        AtemMixCallback? callback = null;
        try
        {
            // Without the SDK the class is not registered and the connection fails.
            var type = Type.GetTypeFromProgID(DiscoveryProgId);
            if (type is null) { Failed?.Invoke(Reason(0)); return; }
            var discovery = (ILookupByName)Activator.CreateInstance(type)!;
            int hr = discovery.FindByName(host, out switcher, out int failure);
            Release(discovery);
            if (hr < 0 || switcher is null) { if (IsCurrent(generation)) Failed?.Invoke(Reason(failure)); return; }
            var device = Read(switcher, out mixEffect);
            if (mixEffect is not null)
            {
                callback = new AtemMixCallback(this);
                Check(mixEffect.Subscribe(callback));
            }
            lock (_gate)
            {
                if (generation != _generation) return;
                _switcher = switcher; _mixEffect = mixEffect; _mixCallback = callback;
                _readyForCommands = true;
            }
            Ready?.Invoke(device);
            ReadMix();
            while (IsCurrent(generation))
            {
                _wake.WaitOne(100);
                while (true)
                {
                    Action? command;
                    lock (_gate)
                    {
                        if (generation != _generation) return;
                        command = _commands.Count > 0 ? _commands.Dequeue() : null;
                    }
                    if (command is null) break;
                    Run(command);
                }
                double? fader;
                lock (_gate) { fader = _pendingFader; _pendingFader = null; }
                if (fader is double position) Run(() => Check(_mixEffect!.SetTransitionPosition(position)));
                if (Interlocked.Exchange(ref _mixChangedSignal, 0) == 1) ReadMix();
            }
        }
        catch (Exception ex) when (ex is COMException or InvalidCastException or InvalidOperationException)
        {
            if (IsCurrent(generation)) Failed?.Invoke(ex.Message);
        }
        finally
        {
            Detach(switcher, mixEffect, callback);
        }
    }

    private bool IsCurrent(int generation) { lock (_gate) return generation == _generation; }
}
