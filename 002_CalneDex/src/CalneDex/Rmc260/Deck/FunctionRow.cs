/*
 * Pairs a DeckFunction with a fixed assigned flag for list display. Label reads the function's
 * ListLabel each time it is asked.
 */
namespace CalneDex.Rmc260.Deck;

public sealed class FunctionRow
{
	private readonly DeckFunction function;
	private readonly bool assigned;

	public DeckFunction Function => function;

	public bool Assigned => assigned;

	public string Label => Function.ListLabel;

	public FunctionRow(DeckFunction function, bool assigned)
	{
		this.function = function;
		this.assigned = assigned;
	}
}
