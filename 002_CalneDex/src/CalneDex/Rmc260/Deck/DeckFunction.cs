/*
 * Builds a fixed, in-memory catalogue of deck function records once, and offers lookup by id plus
 * command and label formatting for each record. Every text value comes from StringTable accessors,
 * so the code here fixes only the structure: which fields share which strings, how the numbered
 * series are generated, and the order in which records are appended. Build fills a List in a fixed
 * sequence, All keeps that result, and Find scans it linearly. On each record, CommandFor puts a
 * clamped fader value into the command, while DisplayName and ListLabel leave the visible text to
 * UiText.
 */
using StringTable = global::Resources.StringTable;

namespace CalneDex.Rmc260.Deck;

/// <summary>One assignable deck function cell.</summary>
public sealed record DeckFunction(string Id, string Group, string Name, string Command, bool Fader)
{
    /// <summary>
    /// Not cached: each read calls UiText.FunctionName with this record's Id and Name, so any
    /// change in what that call returns shows up on the next read.
    /// </summary>
    public string DisplayName => UiText.FunctionName(Id, Name);
    /// <summary>
    /// Joins three parts in a fixed order: the text UiText.Group returns for Group, the string from
    /// StringTable.Str119(), then DisplayName. Because it goes through DisplayName, it is also
    /// rebuilt on every read.
    /// </summary>
    public string ListLabel => UiText.Group(Group) + StringTable.Str119() + DisplayName;

    /// <summary>Return Command with the value placeholder replaced by faderValue (clamped to 0-255) for fader cells.
    /// Non-fader cells ignore faderValue and return Command unchanged.</summary>
    public string CommandFor(int faderValue) => Fader
        ? Command.Replace(StringTable.Str120(), System.Math.Clamp(faderValue, 0, 255).ToString(),
                          System.StringComparison.Ordinal)
        : Command;

    /// <summary>
    /// Set once, when the type is first used, by a single call to Build, and the order of records
    /// is exactly the order Build appended them. Every record except the one built from Str199()
    /// has Fader false, so CommandFor alters the command for that record only.
    /// </summary>
    public static IReadOnlyList<DeckFunction> All { get; } = Build();

    /// <summary>
    /// Linear scan using ordinal string equality, so matching is case-sensitive and costs one
    /// comparison per record. Returns null when no record has this id. If two records ever shared
    /// an id, the one Build appended first would be returned, so reordering Build can change what
    /// Find gives back.
    /// </summary>
    public static DeckFunction? Find(string id) => All.FirstOrDefault(f => f.Id == id);

    /// <summary>
    /// Appends records in a fixed sequence: the explicit list first, then the numbered input and
    /// bus series, then grouped batches through Add. This sequence sets both the order of All and
    /// which record Find reaches first, so inserting entries in the middle shifts every later
    /// position.
    /// </summary>
    private static IReadOnlyList<DeckFunction> Build()
    {
        // Explicit records, each with its own id. Many share the command from Str3() and differ
        // only in id, group and name. The Str199() record is the only one in the whole catalogue
        // built with Fader true. The Str194() record uses Str191() as both its group and its name.
        var all = new List<DeckFunction>
        {
            new(StringTable.Str121(), StringTable.Str122(), StringTable.Str123(), StringTable.Str3(), false),
            new(StringTable.Str124(), StringTable.Str122(), StringTable.Str125(), StringTable.Str3(), false),
            new(StringTable.Str126(), StringTable.Str122(), StringTable.Str127(), StringTable.Str3(), false),
            new(StringTable.Str128(), StringTable.Str122(), StringTable.Str129(), StringTable.Str3(), false),
            new(StringTable.Str130(), StringTable.Str122(), StringTable.Str131(), StringTable.Str3(), false),
            new(StringTable.Str132(), StringTable.Str122(), StringTable.Str133(), StringTable.Str3(), false),
            new(StringTable.Str134(), StringTable.Str135(), StringTable.Str136(), StringTable.Str3(), false),
            new(StringTable.Str137(), StringTable.Str135(), StringTable.Str138(), StringTable.Str3(), false),
            new(StringTable.Str139(), StringTable.Str135(), StringTable.Str140(), StringTable.Str3(), false),
            new(StringTable.Str141(), StringTable.Str135(), StringTable.Str142(), StringTable.Str3(), false),
            new(StringTable.Str143(), StringTable.Str135(), StringTable.Str144(), StringTable.Str3(), false),
            new(StringTable.Str145(), StringTable.Str135(), StringTable.Str146(), StringTable.Str3(), false),
            new(StringTable.Str147(), StringTable.Str135(), StringTable.Str148(), StringTable.Str3(), false),
            new(StringTable.Str149(), StringTable.Str135(), StringTable.Str150(), StringTable.Str3(), false),
            new(StringTable.Str151(), StringTable.Str135(), StringTable.Str152(), StringTable.Str3(), false),
            new(StringTable.Str153(), StringTable.Str135(), StringTable.Str154(), StringTable.Str3(), false),
            new(StringTable.Str155(), StringTable.Str135(), StringTable.Str156(), StringTable.Str3(), false),
            new(StringTable.Str157(), StringTable.Str135(), StringTable.Str158(), StringTable.Str3(), false),
            new(StringTable.Str159(), StringTable.Str135(), StringTable.Str160(), StringTable.Str3(), false),
            new(StringTable.Str161(), StringTable.Str135(), StringTable.Str162(), StringTable.Str3(), false),
            new(StringTable.Str163(), StringTable.Str135(), StringTable.Str164(), StringTable.Str3(), false),
            new(StringTable.Str165(), StringTable.Str135(), StringTable.Str166(), StringTable.Str3(), false),
            new(StringTable.Str167(), StringTable.Str135(), StringTable.Str168(), StringTable.Str3(), false),
            new(StringTable.Str169(), StringTable.Str135(), StringTable.Str170(), StringTable.Str3(), false),
            new(StringTable.Str171(), StringTable.Str135(), StringTable.Str172(), StringTable.Str3(), false),
            new(StringTable.Str173(), StringTable.Str135(), StringTable.Str174(), StringTable.Str3(), false),
            new(StringTable.Str175(), StringTable.Str135(), StringTable.Str176(), StringTable.Str3(), false),
            new(StringTable.Str177(), StringTable.Str178(), StringTable.Str179(), StringTable.Str3(), false),
            new(StringTable.Str180(), StringTable.Str181(), StringTable.Str182(), StringTable.Str183(), false),
            new(StringTable.Str184(), StringTable.Str181(), StringTable.Str185(), StringTable.Str186(), false),
            new(StringTable.Str187(), StringTable.Str181(), StringTable.Str188(), StringTable.Str189(), false),
            new(StringTable.Str190(), StringTable.Str191(), StringTable.Str192(), StringTable.Str193(), false),
            new(StringTable.Str194(), StringTable.Str191(), StringTable.Str191(), StringTable.Str195(), false),
            new(StringTable.Str196(), StringTable.Str191(), StringTable.Str197(), StringTable.Str198(), false),
            new(StringTable.Str199(), StringTable.Str191(), StringTable.Str200(), StringTable.Str201(), true),
        };
        // Inputs 1 to 8 each get two records, one in group Str203() and one in group Str178(). The
        // int is appended as decimal text, so for input 3 the first record's id is Str202()
        // followed by "3", and its command is Str206() followed by "3".
        for (var input = 1; input <= 8; input++)
        {
            all.Add(new DeckFunction(StringTable.Str202() + input, StringTable.Str203(), StringTable.Str204() + input + StringTable.Str205(), StringTable.Str206() + input, false));
            all.Add(new DeckFunction(StringTable.Str207() + input, StringTable.Str178(), StringTable.Str204() + input + StringTable.Str208(), StringTable.Str209() + input, false));
        }
        // Continues the Str207() series from 9 to 30 with the same id, group and command pattern
        // as the loop above, but the names start with Str210() instead of Str204(). Together the
        // two loops give Str207() ids for every input from 1 to 30, while the Str202() series
        // stops at 8.
        for (var input = 9; input <= 30; input++)
        {
            all.Add(new DeckFunction(StringTable.Str207() + input, StringTable.Str178(), StringTable.Str210() + input + StringTable.Str208(), StringTable.Str209() + input, false));
        }
        // Buses 1 to 4 each get a pair of records in group Str213(), told apart by the suffix
        // after the bus number: Str212() or Str217() in the id, and Str216() or Str219() in the
        // command. For bus 2 the first id is Str211(), then "2", then Str212().
        for (var bus = 1; bus <= 4; bus++)
        {
            all.Add(new DeckFunction(StringTable.Str211() + bus + StringTable.Str212(), StringTable.Str213(), StringTable.Str214() + bus, StringTable.Str215() + bus + StringTable.Str216(), false));
            all.Add(new DeckFunction(StringTable.Str211() + bus + StringTable.Str217(), StringTable.Str213(), StringTable.Str214() + bus + StringTable.Str218(), StringTable.Str215() + bus + StringTable.Str219(), false));
        }
        // A single record in group Str181(), placed after the numbered series. It therefore comes
        // later in All than the three Str181() records in the explicit list.
        all.Add(new DeckFunction(StringTable.Str220(), StringTable.Str181(), StringTable.Str221(), StringTable.Str222(), false));
        // Each (token, name) pair becomes one record whose id and command are both built from the
        // token. This call adds 25 records to group Str191(), after the explicit records that
        // already use that group.
        Add(all, StringTable.Str191(), (StringTable.Str223(), StringTable.Str224()), (StringTable.Str225(), StringTable.Str226()), (StringTable.Str227(), StringTable.Str228()), (StringTable.Str229(), StringTable.Str230()), (StringTable.Str231(), StringTable.Str232()), (StringTable.Str233(), StringTable.Str234()), (StringTable.Str235(), StringTable.Str236()), (StringTable.Str237(), StringTable.Str238()), (StringTable.Str239(), StringTable.Str240()), (StringTable.Str241(), StringTable.Str242()), (StringTable.Str243(), StringTable.Str244()), (StringTable.Str245(), StringTable.Str246()), (StringTable.Str247(), StringTable.Str248()), (StringTable.Str249(), StringTable.Str250()), (StringTable.Str251(), StringTable.Str252()), (StringTable.Str253(), StringTable.Str254()), (StringTable.Str255(), StringTable.Str256()), (StringTable.Str257(), StringTable.Str258()), (StringTable.Str259(), StringTable.Str260()), (StringTable.Str261(), StringTable.Str262()), (StringTable.Str263(), StringTable.Str264()), (StringTable.Str265(), StringTable.Str266()), (StringTable.Str267(), StringTable.Str268()), (StringTable.Str269(), StringTable.Str270()), (StringTable.Str271(), StringTable.Str272()));
        // Adds two records to group Str203(), after the eight input records that already carry
        // that group.
        Add(all, StringTable.Str203(), (StringTable.Str273(), StringTable.Str274()), (StringTable.Str275(), StringTable.Str276()));
        // Adds 20 more records to group Str135(), after the explicit ones in that group.
        Add(all, StringTable.Str135(), (StringTable.Str277(), StringTable.Str278()), (StringTable.Str279(), StringTable.Str280()), (StringTable.Str281(), StringTable.Str282()), (StringTable.Str283(), StringTable.Str284()), (StringTable.Str285(), StringTable.Str286()), (StringTable.Str287(), StringTable.Str288()), (StringTable.Str289(), StringTable.Str290()), (StringTable.Str291(), StringTable.Str292()), (StringTable.Str293(), StringTable.Str294()), (StringTable.Str295(), StringTable.Str296()), (StringTable.Str297(), StringTable.Str298()), (StringTable.Str299(), StringTable.Str300()), (StringTable.Str301(), StringTable.Str302()), (StringTable.Str303(), StringTable.Str304()), (StringTable.Str305(), StringTable.Str306()), (StringTable.Str307(), StringTable.Str308()), (StringTable.Str309(), StringTable.Str310()), (StringTable.Str311(), StringTable.Str312()), (StringTable.Str313(), StringTable.Str314()), (StringTable.Str315(), StringTable.Str316()));
        // The names Str319(), Str321(), Str323(), Str341() and Str343() in this batch are reused
        // with different tokens by the GetString432() batch below. A name alone therefore does not
        // identify a record; only Id does.
        Add(all, StringTable.Str317(), (StringTable.Str318(), StringTable.Str319()), (StringTable.Str320(), StringTable.Str321()), (StringTable.Str322(), StringTable.Str323()), (StringTable.Str324(), StringTable.Str325()), (StringTable.Str326(), StringTable.Str327()), (StringTable.Str328(), StringTable.Str329()), (StringTable.Str330(), StringTable.Str331()), (StringTable.Str332(), StringTable.Str333()), (StringTable.Str334(), StringTable.Str335()), (StringTable.Str336(), StringTable.Str337()), (StringTable.Str338(), StringTable.Str339()), (StringTable.Str340(), StringTable.Str341()), (StringTable.Str342(), StringTable.Str343()), (StringTable.Str344(), StringTable.Str345()), (StringTable.Str346(), StringTable.Str347()));
        // Adds 14 records to group Str348(). Its names Str370() and Str372() appear again in the
        // GetString543() batch with other tokens.
        Add(all, StringTable.Str348(), (StringTable.Str349(), StringTable.Str350()), (StringTable.Str351(), StringTable.Str352()), (StringTable.Str353(), StringTable.Str354()), (StringTable.Str355(), StringTable.Str356()), (StringTable.Str357(), StringTable.Str358()), (StringTable.Str359(), StringTable.Str360()), (StringTable.Str361(), StringTable.Str362()), (StringTable.Str363(), StringTable.Str364()), (StringTable.Str365(), StringTable.Str366()), (StringTable.Str367(), StringTable.Str368()), (StringTable.Str369(), StringTable.Str370()), (StringTable.Str371(), StringTable.Str372()), (StringTable.Str373(), StringTable.Str374()), (StringTable.GetString375(), StringTable.GetString376()));
        // Adds 12 records to group GetString377().
        Add(all, StringTable.GetString377(), (StringTable.GetString378(), StringTable.GetString379()), (StringTable.GetString380(), StringTable.GetString381()), (StringTable.GetString382(), StringTable.GetString383()), (StringTable.GetString384(), StringTable.GetString385()), (StringTable.GetString386(), StringTable.GetString387()), (StringTable.GetString388(), StringTable.GetString389()), (StringTable.GetString390(), StringTable.GetString391()), (StringTable.GetString392(), StringTable.GetString393()), (StringTable.GetString394(), StringTable.GetString395()), (StringTable.GetString396(), StringTable.GetString397()), (StringTable.GetString398(), StringTable.GetString399()), (StringTable.GetString400(), StringTable.GetString401()));
        // Second pass over buses 1 to 4, this time through Add, so these ids start with
        // GetString553() and then GetString402() before the number. Each bus gets three records,
        // with token suffixes GetString403(), GetString405() and Str225(). For bus 4 the first
        // token is GetString402(), "4", GetString403(), and its command is GetString554() followed
        // by that token.
        for (var bus = 1; bus <= 4; bus++)
        {
            Add(all, StringTable.Str213(),
                (StringTable.GetString402() + bus + StringTable.GetString403(), StringTable.Str214() + bus + StringTable.GetString404()),
                (StringTable.GetString402() + bus + StringTable.GetString405(), StringTable.Str214() + bus + StringTable.GetString406()),
                (StringTable.GetString402() + bus + StringTable.Str225(), StringTable.Str214() + bus + StringTable.GetString407()));
        }
        // Buses 5 to 8 get five records each: the same three as the loop above, plus two with the
        // suffixes Str216() and Str219(). Buses 1 to 4 received those two as direct records in the
        // earlier bus loop, where the id has a different form. A name of just Str214() plus the
        // number is used only here.
        for (var bus = 5; bus <= 8; bus++)
        {
            Add(all, StringTable.Str213(),
                (StringTable.GetString402() + bus + StringTable.Str216(), StringTable.Str214() + bus),
                (StringTable.GetString402() + bus + StringTable.Str219(), StringTable.Str214() + bus + StringTable.Str218()),
                (StringTable.GetString402() + bus + StringTable.GetString403(), StringTable.Str214() + bus + StringTable.GetString404()),
                (StringTable.GetString402() + bus + StringTable.GetString405(), StringTable.Str214() + bus + StringTable.GetString406()),
                (StringTable.GetString402() + bus + StringTable.Str225(), StringTable.Str214() + bus + StringTable.GetString407()));
        }
        // One more record in group Str213(), appended after all of the bus series.
        Add(all, StringTable.Str213(), (StringTable.GetString408(), StringTable.GetString409()));
        // Adds 11 more records to group Str181(), after the single one added directly above.
        Add(all, StringTable.Str181(), (StringTable.GetString410(), StringTable.GetString411()), (StringTable.GetString412(), StringTable.GetString413()), (StringTable.GetString414(), StringTable.GetString415()), (StringTable.GetString416(), StringTable.GetString417()), (StringTable.GetString418(), StringTable.GetString419()), (StringTable.GetString420(), StringTable.GetString421()), (StringTable.GetString422(), StringTable.GetString423()), (StringTable.GetString424(), StringTable.GetString425()), (StringTable.GetString426(), StringTable.GetString427()), (StringTable.GetString428(), StringTable.GetString429()), (StringTable.GetString430(), StringTable.GetString431()));
        // Adds 33 records to group GetString432(). Several of its names are shared with the
        // Str317() batch, and GetString437() is shared with the GetString529() batch.
        Add(all, StringTable.GetString432(), (StringTable.GetString433(), StringTable.Str319()), (StringTable.GetString434(), StringTable.Str321()), (StringTable.GetString435(), StringTable.Str323()), (StringTable.GetString436(), StringTable.GetString437()), (StringTable.GetString438(), StringTable.GetString439()), (StringTable.GetString440(), StringTable.GetString441()), (StringTable.GetString442(), StringTable.GetString443()), (StringTable.GetString444(), StringTable.GetString445()), (StringTable.GetString446(), StringTable.GetString447()), (StringTable.GetString448(), StringTable.GetString449()), (StringTable.GetString450(), StringTable.GetString451()), (StringTable.GetString452(), StringTable.GetString453()), (StringTable.GetString454(), StringTable.GetString455()), (StringTable.GetString456(), StringTable.Str341()), (StringTable.GetString457(), StringTable.Str343()), (StringTable.GetString458(), StringTable.GetString459()), (StringTable.GetString460(), StringTable.GetString461()), (StringTable.GetString462(), StringTable.GetString463()), (StringTable.GetString464(), StringTable.GetString465()), (StringTable.GetString466(), StringTable.GetString467()), (StringTable.GetString468(), StringTable.GetString469()), (StringTable.GetString470(), StringTable.GetString471()), (StringTable.GetString472(), StringTable.GetString473()), (StringTable.GetString474(), StringTable.GetString475()), (StringTable.GetString476(), StringTable.GetString477()), (StringTable.GetString478(), StringTable.GetString479()), (StringTable.GetString480(), StringTable.GetString481()), (StringTable.GetString482(), StringTable.GetString483()), (StringTable.GetString484(), StringTable.GetString485()), (StringTable.GetString486(), StringTable.GetString487()), (StringTable.GetString488(), StringTable.GetString489()), (StringTable.GetString490(), StringTable.GetString491()), (StringTable.GetString492(), StringTable.GetString493()));
        // Adds 17 records to group GetString494().
        Add(all, StringTable.GetString494(), (StringTable.GetString495(), StringTable.GetString496()), (StringTable.GetString497(), StringTable.GetString498()), (StringTable.GetString499(), StringTable.GetString500()), (StringTable.GetString501(), StringTable.GetString502()), (StringTable.GetString503(), StringTable.GetString504()), (StringTable.GetString505(), StringTable.GetString506()), (StringTable.GetString507(), StringTable.GetString508()), (StringTable.GetString509(), StringTable.GetString510()), (StringTable.GetString511(), StringTable.GetString512()), (StringTable.GetString513(), StringTable.GetString514()), (StringTable.GetString515(), StringTable.GetString516()), (StringTable.GetString517(), StringTable.GetString518()), (StringTable.GetString519(), StringTable.GetString520()), (StringTable.GetString521(), StringTable.GetString522()), (StringTable.GetString523(), StringTable.GetString524()), (StringTable.GetString525(), StringTable.GetString526()), (StringTable.GetString527(), StringTable.GetString528()));
        // Adds seven records to group GetString529(). The name GetString437() repeats one from the
        // GetString432() batch under a different token.
        Add(all, StringTable.GetString529(), (StringTable.GetString530(), StringTable.GetString531()), (StringTable.GetString532(), StringTable.GetString437()), (StringTable.GetString533(), StringTable.GetString534()), (StringTable.GetString535(), StringTable.GetString536()), (StringTable.GetString537(), StringTable.GetString538()), (StringTable.GetString539(), StringTable.GetString540()), (StringTable.GetString541(), StringTable.GetString542()));
        // Adds six records to group GetString543(), reusing the names Str323(), Str370() and
        // Str372() from earlier batches with new tokens.
        Add(all, StringTable.GetString543(), (StringTable.GetString544(), StringTable.GetString545()), (StringTable.GetString546(), StringTable.GetString547()), (StringTable.GetString548(), StringTable.Str323()), (StringTable.GetString549(), StringTable.Str370()), (StringTable.GetString550(), StringTable.Str372()), (StringTable.GetString551(), StringTable.GetString552()));
        // Returns the List instance itself as an IReadOnlyList, and All keeps this one instance.
        return all;
    }

    /// <summary>
    /// Appends one non-fader record per pair, in argument order, all in the given group, and adds
    /// nothing when no pairs are passed. The id is GetString553() followed by the token, and the
    /// command is GetString554() followed by the same token, so a record's id and command differ
    /// only in their prefix. The loop deconstructs each pair by position, so the element names
    /// Item1 and Item2 play no part.
    /// </summary>
    private static void Add(List<DeckFunction> all, string group, params (string Item1, string Item2)[] items)
    {
        foreach (var (token, name) in items)
            all.Add(new DeckFunction(StringTable.GetString553() + token, group, name, StringTable.GetString554() + token, false));
    }
}
