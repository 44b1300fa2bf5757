/*
 * Turns a stream of received chunks into candidate frames. Bytes join the open frame while they
 * keep coming on the same channel, port and origin with no pause longer than GapMs; a longer pause
 * or another source closes it. Push returns the frame that the new chunk closed, and Flush returns
 * the open frame once GapMs has passed since its last byte, so a timer can close the final frame of
 * a burst. Reset drops the open frame. One lock guards the state, since the port threads push while
 * the timer flushes.
 */
namespace CalneDex.Rmc260.Core;

public sealed class FrameAssembler
{
    private readonly object _gate = new();
    private readonly List<byte> _data = [];
    private CandidateFrame? _open;
    private DateTimeOffset _lastByte;

    public int GapMs { get; set; } = 18;

    public CandidateFrame? Push(DateTimeOffset timestamp, DataOrigin origin, CaptureChannel channel, string port, byte[] data)
    {
        lock (_gate)
        {
            CandidateFrame? closed = null;
            if (_open is not null && ((timestamp - _lastByte).TotalMilliseconds > GapMs
                || _open.Origin != origin || _open.Channel != channel || _open.Port != port))
                closed = Close();
            if (data.Length == 0) return closed;
            _open ??= new CandidateFrame { Timestamp = timestamp, Origin = origin, Channel = channel, Port = port };
            _data.AddRange(data);
            _lastByte = timestamp;
            return closed;
        }
    }

    public CandidateFrame? Flush(DateTimeOffset now)
    {
        lock (_gate)
            return _open is not null && (now - _lastByte).TotalMilliseconds > GapMs ? Close() : null;
    }

    public void Reset()
    {
        lock (_gate)
        {
            _open = null;
            _data.Clear();
        }
    }

    private CandidateFrame Close()
    {
        var frame = _open!;
        frame.Data = _data.ToArray();
        _open = null;
        _data.Clear();
        return frame;
    }
}
