/*
 * Stands in for the hardware transport and always reports a simulated origin. Subscribers receive
 * bytes only from Emit calls or from an optional timer heartbeat, and writes are accepted while
 * open but discarded. Open and Close just switch IsOpen, and Close also stops the heartbeat.
 */
using System;
using System.Linq;
using System.Threading;

namespace CalneDex.Rmc260.Core;

/// <summary>Deklarovaný simulátor. Emit*() je jediná vstupná cesta a nikdy neprepne origin na hardware.</summary>
public sealed class SimulatedTransport : IByteTransport
{
    public const string Disclaimer = "Syntetický testovací vektor. Nie je to protokol Datavideo RMC-260 a nesmie sa exportovať ako overený príkaz.";

    public string Name => "SIM";
    public DataOrigin Origin => DataOrigin.Simulated;
    public bool IsOpen { get; private set; }

    public event Action<byte[]>? Received;
    public event Action<string>? Faulted;

    public void Open() => IsOpen = true;

    public void Close()
    {
        SetSyntheticHeartbeat(false, 1000);
        IsOpen = false;
    }

    public void Write(byte[] data)
    {
        if (!IsOpen) throw new InvalidOperationException("Simulátor nie je zapnutý.");
    }

    public void Emit(byte[] frame)
    {
        if (!IsOpen) throw new InvalidOperationException("Simulátor nie je zapnutý.");
        // Subscribers receive a copy, so changing the frame afterwards does not alter what they
        // got.
        Received?.Invoke(frame.ToArray());
    }

    /// <summary>Pomenovaná syntetická udalosť; nie je to skutočný board.</summary>
    public void EmitControl(byte controlIndex, byte eventCode, ushort value) =>
        Emit(SyntheticFrame.Build(controlIndex, eventCode, value));

    private readonly object _gate = new();
    private Timer? _heartbeat;
    private int _heartbeatValue;
    private bool _heartbeatOn;
    public void SetSyntheticHeartbeat(bool enabled, int intervalMs)
    {
        lock (_gate)
        {
            _heartbeat?.Dispose();
            _heartbeat = null;
            // Every call first disposes the previous timer, so calling again replaces the
            // interval, and asking for a heartbeat while closed leaves none running.
            _heartbeatOn = enabled && IsOpen;
            if (!_heartbeatOn) return;
            // Example: 50 becomes 100 and 120000 becomes 60000 ms; the first tick comes one
            // interval after the timer is created.
            var interval = Math.Clamp(intervalMs, 100, 60000);
            _heartbeat = new Timer(_ =>
            {
                try
                {
                    if (IsOpen && _heartbeatOn)
                        Emit(SyntheticFrame.Build(255, 0, (ushort)Interlocked.Increment(ref _heartbeatValue)));
                }
                catch (Exception ex) { Faulted?.Invoke(ex.Message); }
            }, null, interval, interval);
        }
    }

    public void Dispose() => Close();
}
