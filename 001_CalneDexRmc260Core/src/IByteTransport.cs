/*
 * Byte-stream contract: received data and faults arrive as events, writes go through Write, and
 * Name and Origin label the captured bytes.
 */
namespace CalneDex.Rmc260.Core;

public interface IByteTransport : IDisposable
{
    event Action<byte[]> Received;
    event Action<string> Faulted;
    string Name { get; }
    DataOrigin Origin { get; }
    bool IsOpen { get; }
    void Open();
    void Close();
    void Write(byte[] data);
}
