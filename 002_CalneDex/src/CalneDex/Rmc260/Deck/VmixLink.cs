/*
 * Sends text commands to a vMix instance over one persistent TCP connection, one command at a
 * time, with a single background worker draining a shared queue. Post adds commands and starts
 * ProcessQueue if no worker is running. The worker connects on demand, writes a line and requires
 * a reply containing "OK". The queue, target host and port, and the flags are changed under _lock,
 * while socket reads and writes run outside it. Hold and Dispose clear the queue and close the
 * socket; a failed command is dropped and reported through Failed, and the next command
 * reconnects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace CalneDex.Rmc260.Deck;

/// <summary>
/// vMix TCP link: sends commands through the vMix TCP API (8099 by default).
/// Each request is one line; the connection is kept open and commands are sent in order.
/// </summary>
public sealed class VmixLink : IDisposable
{
    private readonly object _lock = new();
    /// <summary>
    /// Commands waiting to be sent, in order; touched only under _lock.
    /// </summary>
    private readonly Queue<string> _queue = new();
    /// <summary>
    /// Received text not yet split into lines; bytes after a line's "\n" stay here for the next
    /// ReadLine.
    /// </summary>
    private readonly StringBuilder _buffer = new();
    private readonly byte[] _recvBuffer = new byte[256];
    private TcpClient? _client;
    private NetworkStream? _stream;
    /// <summary>
    /// Host and port of the latest Post; the worker reads them at each dequeue, so queued commands
    /// go to whichever target was posted last.
    /// </summary>
    private string _host = DeploymentSource.DefaultHost;
    private int _port = 8099;
    /// <summary>
    /// True while a ProcessQueue task exists, so Post starts at most one worker.
    /// </summary>
    private bool _running;
    private bool _disposed;
    private bool _paused;          // during Hold: keeps commands from piling up

    /// <summary>
    /// Raised on the worker thread, outside _lock, with the exception message of a failed command.
    /// </summary>
    public event Action<string>? Failed;

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, the "Value=" check applies only to the FUNCTION
    /// AudioProgram prefix; each other prefix matches on its own, trailing space included.
    /// </summary>
    private static bool IsAudioCommand(string command) =>
        command.StartsWith("VOLUME ", StringComparison.Ordinal) ||
        command.StartsWith("AUDIOVOLUME ", StringComparison.Ordinal) ||
        command.StartsWith("AUDIOGAIN ", StringComparison.Ordinal) ||
        command.StartsWith("AUDIOBALANCE ", StringComparison.Ordinal) ||
        command.StartsWith("AUDIOMASTERVOLUME ", StringComparison.Ordinal) ||
        command.StartsWith("FUNCTION AudioProgram", StringComparison.Ordinal) && command.Contains("Value=", StringComparison.Ordinal);

    /// <summary>Queues the commands and sends them in order in the background.</summary>
    /// <param name="replaceAudio">When true, audio commands still queued are dropped before the new ones
    /// are added (only the last value is sent); the same purpose as replaceFader.</param>
    public void Post(string host, int port, IReadOnlyList<string> commands, bool replaceFader, bool replaceAudio = false)
    {
        // A Post to a paused or disposed link discards its commands silently.
        lock (_lock)
        {
            if (_disposed || _paused)
            {
                return;
            }
            _host = host;
            _port = port;
            // Removing queued "FADER_" commands keeps only the newest fader values, and other
            // commands keep their order, e.g. queue [FADER_A, CUT, FADER_B] plus new [FADER_C]
            // becomes [CUT, FADER_C].
            if (replaceFader)
            {
                string[] kept = _queue.Where(queued => !queued.StartsWith("FADER_", StringComparison.Ordinal)).ToArray();
                _queue.Clear();
                foreach (string item in kept)
                {
                    _queue.Enqueue(item);
                }
            }
            if (replaceAudio)
            {
                string[] kept = _queue.Where(queued => !IsAudioCommand(queued)).ToArray();
                _queue.Clear();
                foreach (string item in kept)
                {
                    _queue.Enqueue(item);
                }
            }
            foreach (string command in commands)
            {
                _queue.Enqueue(command);
            }
            // A running worker picks up the new items because it re-checks the queue under the
            // same lock.
            if (_running)
            {
                return;
            }
            _running = true;
            // Fire-and-forget: the worker ends itself when the queue is empty or the link is
            // disposed or paused.
            _ = Task.Run(ProcessQueue);
        }
    }

    /// <summary>When true, drops the waiting commands, closes the connection and blocks Post.</summary>
    public void Hold(bool hold)
    {
        lock (_lock)
        {
            // Releasing the hold only lifts the block; nothing reconnects until the next Post.
            _paused = hold;
            if (!hold)
            {
                return;
            }
            _queue.Clear();
            // Closing the stream makes a blocking read or write in the worker fail, and the worker
            // then stops without reporting it.
            Disconnect();
        }
    }

    public void Dispose()
    {
        lock (_lock)
        {
            // The worker checks this flag before each command, so it stops without sending what
            // remains.
            _disposed = true;
            _queue.Clear();
            Disconnect();
        }
    }

    private void ProcessQueue()
    {
        for (;;)
        {
            string command;
            string host;
            int port;
            lock (_lock)
            {
                if (_disposed)
                {
                    _running = false;
                    return;
                }
                if (_queue.Count == 0)
                {
                    _running = false;
                    if (_queue.Count == 0)
                    {
                        return;
                    }
                    _running = true;
                    continue;
                }
                // Host and port are copied under the lock so the socket work below runs without
                // holding it.
                command = _queue.Dequeue();
                host = _host;
                port = _port;
            }
            try
            {
                // Connect returns at once when a stream is already open, so consecutive commands
                // share one connection.
                Connect(host, port);
                Send(command);
                string response = ReadLine();
                // Any reply lacking "OK" anywhere (case-insensitive) counts as failure; the
                // message is the reply itself, or a fixed text when the reply is blank.
                if (response.IndexOf("OK", StringComparison.OrdinalIgnoreCase) < 0)
                {
                    throw new IOException(string.IsNullOrWhiteSpace(response) ? "응답 파싱 실패" : response);
                }
            }
            catch (Exception e)
            {
                lock (_lock)
                {
                    // Closing here makes the next command open a fresh connection; the failed
                    // command itself is not retried.
                    Disconnect();
                    // A failure caused by Hold or Dispose closing the connection is not reported.
                    if (_disposed || _paused)
                    {
                        _running = false;
                        return;
                    }
                }
                Failed?.Invoke(e.Message);
            }
        }
    }

    private void Connect(string host, int port)
    {
        if (_stream != null)
        {
            return;
        }
        var client = new TcpClient();
        try
        {
            // A connect that does not finish within 800 ms fails with TimeoutException; an error
            // from the connect itself arrives wrapped in AggregateException by Wait.
            if (!client.ConnectAsync(host, port).Wait(TimeSpan.FromMilliseconds(800)))
            {
                throw new TimeoutException("연결 실패(800ms) — " + host + ":" + port.ToString());
            }
        }
        catch
        {
            client.Dispose();
            throw;
        }
        var stream = client.GetStream();
        // These timeouts make a silent server raise an IOException instead of blocking the worker
        // indefinitely.
        stream.ReadTimeout = 800;
        stream.WriteTimeout = 800;
        lock (_lock)
        {
            // A Hold or Dispose while connecting keeps the link closed.
            if (_disposed || _paused) { client.Dispose(); throw new OperationCanceledException(); }
            _client = client;
            _stream = stream;
        }
        // Stale bytes from an earlier connection must not be taken as this connection's first
        // line.
        _buffer.Clear();
        // The first line the server sends after connecting must contain "OK" before any command is
        // written.
        string banner = ReadLine();
        if (banner.IndexOf("OK", StringComparison.OrdinalIgnoreCase) < 0)
        {
            throw new IOException(string.IsNullOrWhiteSpace(banner) ? "응답 파싱 실패" : banner);
        }
    }

    private void Send(string command)
    {
        // Trim removes stray whitespace and line breaks so each command is exactly one line; ASCII
        // encoding replaces non-ASCII characters with "?".
        byte[] data = Encoding.ASCII.GetBytes(command.Trim() + "\r\n");
        _stream!.Write(data, 0, data.Length);
    }

    /// <summary>Reads one response line (\r\n).</summary>
    private string ReadLine()
    {
        for (;;)
        {
            // Searches everything received so far, e.g. buffer "OK a\r\nOK b" returns "OK a" and
            // leaves "OK b" for the next call.
            string text = _buffer.ToString();
            int idx = text.IndexOf('\n');
            if (idx >= 0)
            {
                string line = text[..idx].Trim('\r');
                _buffer.Remove(0, idx + 1);
                return line;
            }
            int count = _stream!.Read(_recvBuffer, 0, _recvBuffer.Length);
            // Read returns 0 when the peer has closed the connection.
            if (count <= 0)
            {
                throw new IOException("연결 끊김");
            }
            _buffer.Append(Encoding.ASCII.GetString(_recvBuffer, 0, count));
        }
    }

    private void Disconnect()
    {
        // Null-conditional disposal lets this run when no connection is open, and clearing the
        // buffer drops any partial line.
        _stream?.Dispose();
        _stream = null;
        _client?.Dispose();
        _client = null;
        _buffer.Clear();
    }
}

/// <summary>One vMix input tile.</summary>
public record struct VmixTile(int Number, string Title, int Volume, bool Muted, int Gain, int Balance, bool HasAudio);
