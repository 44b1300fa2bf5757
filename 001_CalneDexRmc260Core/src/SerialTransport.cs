/*
 * Wraps a serial port as an IByteTransport. Open builds the port from the stored settings and
 * starts a background thread that blocks on reads and raises Received with each chunk, while Write
 * sends synchronously. A single lock guards the port and its lifecycle fields. Close cancels the
 * reader, closes the port so its blocking read returns, waits briefly for the thread outside the
 * lock, then disposes. Received and Faulted fire on the reader thread, so UI handlers must marshal
 * themselves.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace CalneDex.Rmc260.Core;

/// <summary>Synchronní COM transport – žiadny GUI dispatcher ani async state machine v ceste.</summary>
public sealed class SerialTransport : IByteTransport
{
    private SerialPort? _port;
    private Thread? _reader;
    private CancellationTokenSource? _cts;
    private readonly object _gate = new();
    private readonly SerialLinkSettings _settings;

    public event Action<byte[]>? Received;
    public event Action<string>? Faulted;

    public SerialTransport(SerialLinkSettings settings, string name)
    {
        _settings = settings.Clone();
        Name = name;
    }

    public string Name { get; }
    public DataOrigin Origin => DataOrigin.Hardware;
    public bool IsOpen { get; private set; }

    public void Open()
    {
        lock (_gate)
        {
            if (IsOpen) return;
            if (string.IsNullOrWhiteSpace(_settings.PortName))
                throw new InvalidOperationException("Nie je vybraný COM port.");
            // The 200 ms ReadTimeout makes the reader wake up regularly to check for cancellation;
            // ReadLoop swallows those timeouts.
            var port = new SerialPort(
                _settings.PortName,
                _settings.BaudRate,
                ParseParity(_settings.Parity),
                _settings.DataBits,
                ParseStopBits(_settings.StopBits))
            {
                Handshake = ParseHandshake(_settings.Handshake),
                ReadTimeout = 200,
                WriteTimeout = 1000,
                DtrEnable = _settings.DtrEnable,
                RtsEnable = _settings.RtsEnable
            };
            // If Open throws here, no field has been set yet, so the transport stays closed and
            // can be opened again.
            port.Open();
            _port = port;
            _cts = new CancellationTokenSource();
            IsOpen = true;
            var token = _cts.Token;
            // The reader captures the port and token as locals, so it keeps its own references
            // after Close clears the fields.
            _reader = new Thread(() => ReadLoop(port, token))
            {
                IsBackground = true,
                Name = $"rmc260-{Name}"
            };
            _reader.Start();
        }
    }

    public void Close()
    {
        Thread? reader;
        lock (_gate)
        {
            // After a first Close both IsOpen and _port are cleared, so a second call returns at
            // once.
            if (!IsOpen && _port == null) return;
            IsOpen = false;
            // Cancelling before the port is closed makes the reader treat the resulting exception
            // as shutdown, so Faulted is not raised.
            _cts?.Cancel();
            try { if (_port?.IsOpen == true) _port.Close(); } catch { }
            reader = _reader;
            _reader = null;
        }
        // Po zatvorení portu sa blokujúci Read vráti; join musí byť mimo gate
        // a musí byť obmedzený, aby GUI nezamrzlo ani pri problémovom drivery.
        if (reader != null && reader.IsAlive
            && !ReferenceEquals(Thread.CurrentThread, reader))
            reader.Join(800);
        lock (_gate)
        {
            _port?.Dispose();
            _port = null;
            _cts?.Dispose();
            _cts = null;
        }
    }

    public void Write(byte[] data)
    {
        lock (_gate)
        {
            // Writing under the lock means a slow write, up to the 1000 ms WriteTimeout, also
            // holds up Close.
            if (_port == null || !_port.IsOpen) throw new InvalidOperationException("Port nie je otvorený.");
            _port.Write(data, 0, data.Length);
        }
    }

    public void Dispose() => Close();

    private void ReadLoop(SerialPort port, CancellationToken token)
    {
        var buffer = new byte[4096];
        while (!token.IsCancellationRequested)
        {
            try
            {
                var length = port.Read(buffer, 0, buffer.Length);
                if (length <= 0) continue;
                // Each chunk is copied into its own array, so handlers can keep it while the
                // 4096-byte buffer is reused by the next read.
                var copy = new byte[length];
                Buffer.BlockCopy(buffer, 0, copy, 0, length);
                Received?.Invoke(copy);
            }
            catch (TimeoutException) { }
            catch (Exception ex) when (ex is System.IO.IOException or InvalidOperationException
                or OperationCanceledException)
            {
                // Faulted reports only errors that occur outside shutdown; either way the reader
                // thread ends, and data flows again only after Close and then Open.
                if (!token.IsCancellationRequested) Faulted?.Invoke(ex.Message);
                break;
            }
        }
    }

    /// <summary>
    /// The parsers trim and ignore letter case, and unrecognised text falls back to no parity, one
    /// stop bit or no handshake instead of throwing.
    /// </summary>
    public static Parity ParseParity(string value) => value.Trim().ToLowerInvariant() switch
    {
        "odd" => Parity.Odd,
        "even" => Parity.Even,
        "mark" => Parity.Mark,
        "space" => Parity.Space,
        _ => Parity.None
    };

    public static StopBits ParseStopBits(string value) => value.Trim().ToLowerInvariant() switch
    {
        "two" or "2" => StopBits.Two,
        "onepointfive" or "1.5" => StopBits.OnePointFive,
        _ => StopBits.One
    };

    public static Handshake ParseHandshake(string value) => value.Trim().ToLowerInvariant() switch
    {
        "xonxoff" or "xon/xoff" => Handshake.XOnXOff,
        "rts/cts" or "requesttosend" or "rts" => Handshake.RequestToSend,
        "requesttosendxonxoff" or "rts/cts+xon/xoff" => Handshake.RequestToSendXOnXOff,
        _ => Handshake.None
    };
}
