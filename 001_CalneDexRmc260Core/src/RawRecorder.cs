/*
 * Keeps the raw log: every chunk a transport delivered, numbered from 1 in arrival order. Append
 * stores a copy of the bytes, Snapshot hands out the log as it stands, and Replace loads a saved
 * log and continues numbering after its highest sequence. One lock guards the list, since port and
 * timer threads append while the UI reads.
 */
namespace CalneDex.Rmc260.Core;

public sealed class RawRecorder
{
    private readonly object _gate = new();
    private readonly List<RawChunk> _chunks = [];
    private long _sequence;

    public RawChunk Append(DateTimeOffset timestamp, DataOrigin origin, CaptureChannel channel, string port, byte[] data)
    {
        lock (_gate)
        {
            var chunk = new RawChunk
            {
                Sequence = ++_sequence,
                Timestamp = timestamp,
                Origin = origin,
                Channel = channel,
                Port = port,
                Data = data.ToArray()
            };
            _chunks.Add(chunk);
            return chunk;
        }
    }

    public IReadOnlyList<RawChunk> Snapshot()
    {
        lock (_gate) return _chunks.ToList();
    }

    public void Replace(IEnumerable<RawChunk> chunks)
    {
        lock (_gate)
        {
            _chunks.Clear();
            _chunks.AddRange(chunks ?? []);
            _sequence = _chunks.Count == 0 ? 0 : _chunks.Max(c => c.Sequence);
        }
    }
}
