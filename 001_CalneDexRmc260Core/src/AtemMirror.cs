/*
 * Models the switcher side of the system: inputs as id and name pairs, a mix state record, and a
 * device description with unit counts and feature flags. It also provides a catalog that turns the
 * device's inputs into display rows. Rows builds ids such as atem-pgm-2000 and TrySource reads
 * those ids back, so the two prefixes must stay the same in both places.
 */
namespace CalneDex.Rmc260.Core;

/// <summary>Jedna položka zoznamu vstupov ATEM-u — ID a názov.</summary>
public readonly record struct AtemInput(long Id, string Name);

/// <summary>Stav Mix Effect bloku — programový a náhľadový zdroj a príznak plne čierneho obrazu.</summary>
public readonly record struct AtemMix(long Program, long Preview, bool FullyBlack);

public static class AtemLamps
{
    /// <summary>Číslo zdroja 1–6 pre zbernicu. Pre číslo mimo 1–6 vracia 0.</summary>
    public static int BusNibble(long input) => input is < 1 or > 6 ? 0 : (int)input;
}

public sealed class AtemDevice
{
    public int MixEffects { get; init; }
    public int UpstreamKeys { get; init; }
    public int DownstreamKeys { get; init; }
    public int MediaPlayers { get; init; }
    public int MultiViews { get; init; }
    public int HyperDecks { get; init; }
    public int MacroSlots { get; init; }
    public int SuperSourceBoxes { get; init; }
    public bool Fairlight { get; init; }
    public bool ClassicAudio { get; init; }
    public bool Record { get; init; }
    public bool Stream { get; init; }
    public List<AtemInput> Inputs { get; init; } = new();
    public string Product { get; init; } = "";

    /// <summary>Či zoznam vstupov obsahuje toto ID.</summary>
    public bool HasInput(long id) => Inputs.Any(input => input.Id == id);

    /// <summary>Názov vstupu, alebo ID v tvare textu, keď názov chýba.</summary>
    public string InputName(long id)
    {
        // FirstOrDefault on a record struct returns the default value when no id matches, and that
        // value's Name is null. A missing input therefore falls back to the id text in the same
        // way as a blank name does.
        var name = Inputs.FirstOrDefault(input => input.Id == id).Name;
        return string.IsNullOrWhiteSpace(name) ? id.ToString() : name;
    }
}

public static class AtemCatalog
{
    /// <summary>Riadky pre zobrazenie: pevné prechodové riadky + jeden PGM a PVW riadok pre každý vstup ATEM-u (napr. <c>atem-pgm-2000</c>).</summary>
    public static IReadOnlyList<(string Id, string Bus, string Label, bool Variable)> Rows(
        AtemDevice device)
    {
        var rows = new List<(string Id, string Bus, string Label, bool Variable)>
        {
            ("cut", "Prechod", "Strih", false),
            ("fade", "Prechod", "Prechod", false),
            ("ftb", "Prechod", "Do čierna", false),
            ("fader", "Prechod", "Ťahák", true),
            ("preview-to-program", "Program", "Náhľad do programu", false),
        };
        // Sorting by id makes the row order independent of the order of the Inputs list. Duplicate
        // input ids would produce duplicate row ids.
        foreach (var input in device.Inputs.OrderBy(item => item.Id))
        {
            // This uses the same fallback as InputName, so a blank name shows the id, for example
            // "2000 do programu".
            var name = string.IsNullOrWhiteSpace(input.Name) ? input.Id.ToString() : input.Name;
            rows.Add(("atem-pgm-" + input.Id, "Program", name + " do programu", false));
            rows.Add(("atem-pvw-" + input.Id, "Náhľad", name + " náhľad", false));
        }
        return rows;
    }

    /// <summary>Rozparsuje ID riadku na vstup ATEM-u a zbernicu, pokiaľ ide o PGM alebo PVW riadok.</summary>
    public static bool TrySource(string id, out long input, out bool preview)
    {
        preview = false;
        input = 0;
        const string pvw = "atem-pvw-", pgm = "atem-pgm-";
        string prefix;
        // Ordinal matching keeps the check independent of culture. Only a preview match sets the
        // preview flag.
        if (id.StartsWith(pvw, StringComparison.Ordinal)) { prefix = pvw; preview = true; }
        else if (id.StartsWith(pgm, StringComparison.Ordinal)) { prefix = pgm; }
        else { return false; }
        // The text after the prefix must parse as a long. For example, atem-pvw-2000 gives input
        // 2000 with preview true, while atem-pgm-abc returns false with input 0.
        return long.TryParse(id[prefix.Length..], out input);
    }
}
