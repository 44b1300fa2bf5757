/*
 * Builds and recognises fixed 7-byte test frames made of two marker bytes, a control index, an
 * event code, a little-endian 16-bit value and a checksum byte.
 */
using System;

namespace CalneDex.Rmc260.Core;

/// <summary>Syntetický framing. Marker je len test vektor, nie potvrdený protokol.</summary>
public static class SyntheticFrame
{
    public const byte Marker0 = 0xA5;
    public const byte Marker1 = 0x5A;

    public static byte[] Build(byte controlIndex, byte eventCode, ushort value)
    {
        var frame = new byte[7];
        frame[0] = Marker0;
        frame[1] = Marker1;
        frame[2] = controlIndex;
        frame[3] = eventCode;
        frame[4] = unchecked((byte)(value & 0xFF));
        frame[5] = unchecked((byte)(value >> 8));
        // The checksum is the XOR of the six bytes before it, so XOR-ing all seven bytes of a
        // valid frame gives 0.
        frame[6] = unchecked((byte)(frame[0] ^ frame[1] ^ frame[2] ^ frame[3] ^ frame[4] ^ frame[5]));
        return frame;
    }

    /// <summary>Only for the UI warning; never use this to reject hardware.</summary>
    public static bool LooksSynthetic(ReadOnlySpan<byte> data) =>
        data.Length >= 2 && data[0] == Marker0 && data[1] == Marker1;
}
