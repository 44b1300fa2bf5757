/*
 * Holds a named macro as an ordered list of step strings, both defaulting empty.
 */
namespace CalneDex.Rmc260.Deck;

public sealed class DeckMacro
{
    public string Name { get; set; } = "";
    public List<string> Steps { get; set; } = [];
}
