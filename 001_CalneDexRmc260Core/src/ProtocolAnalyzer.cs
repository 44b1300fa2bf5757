/*
 * Pattern rules shared by live matching and conflict checks. A pattern is its example bytes with a
 * constant mask: a frame matches when it has the pattern's length and equals the example at every
 * constant byte. Two mappings overlap when some frame could match a pattern of each, that is, two of
 * their patterns have one length and agree wherever both hold a constant byte.
 */
namespace CalneDex.Rmc260.Core;

public static class ProtocolAnalyzer
{
    public static bool PatternMatches(FramePattern pattern, byte[] data)
    {
        if (data.Length != pattern.Length || pattern.Example.Length != data.Length) return false;
        for (var i = 0; i < data.Length; i++)
            if (i < pattern.Constant.Length && pattern.Constant[i] && data[i] != pattern.Example[i]) return false;
        return true;
    }

    public static bool PatternsOverlap(MappingRecord first, MappingRecord second)
        => first.Patterns.Any(a => second.Patterns.Any(b => Overlap(a, b)));

    private static bool Overlap(FramePattern a, FramePattern b)
    {
        if (a.Length != b.Length || a.Example.Length != b.Example.Length) return false;
        for (var i = 0; i < a.Example.Length; i++)
            if (Fixed(a, i) && Fixed(b, i) && a.Example[i] != b.Example[i]) return false;
        return true;
    }

    private static bool Fixed(FramePattern pattern, int index)
        => index < pattern.Constant.Length && pattern.Constant[index];
}
