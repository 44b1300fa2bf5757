/*
 * Text hook used by ResolumeLink. Its texts are handed back unchanged: this repository holds no
 * decoder for them.
 */
namespace CalneDex.Rmc260.Deck;

internal static class S
{
    public static string Rs(string text) => text;
}
