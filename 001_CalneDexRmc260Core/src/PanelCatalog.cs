/*
 * Builds a fixed catalog of the panel's controls once, when the type initializes. Each control
 * gets an id, labels, a group, a face role, a rectangle on a 1080 by 470 canvas, and a note. Build
 * stamps each control with CatalogIndex in the order it is added, so the order of the Add calls
 * sets both the indices and the sequence that All returns. Find compares ids exactly and returns
 * null when nothing matches; if two controls shared an id, only the first would be found.
 */
namespace CalneDex.Rmc260.Core;

public static class PanelCatalog
{
    /// <summary>
    /// X, Y, W and H below are measured in this canvas space. For example, AUTO TRANS starts at x
    /// 848 and is 86 wide, so it ends at 934.
    /// </summary>
    public const double CanvasWidth = 1080;
    public const double CanvasHeight = 470;

    /// <summary>
    /// The catalog is built during static initialization, before All, Find or Count can be read,
    /// and it is never rebuilt.
    /// </summary>
    private static readonly IReadOnlyList<ControlDefinition> Controls = Build();
    public static IReadOnlyList<ControlDefinition> All => Controls;
    public static ControlDefinition? Find(string id) => Controls.FirstOrDefault(c => c.Id == id);
    public static int Count => Controls.Count;

    private static IReadOnlyList<ControlDefinition> Build()
    {
        var list = new List<ControlDefinition>();
        var index = 0;
        // The local helper stamps the running index before appending. The first USER button gets
        // index 0, and the 53 controls added in total end at index 52.
        void Add(ControlDefinition control) { control.CatalogIndex = index++; list.Add(control); }

        // The wipe captions pair with USER 1 to 9 by position. The loop reads nine entries, so
        // this array must keep at least nine.
        var wipes = new[] { "L TO R", "U TO D", "DUAL L/R", "DUAL U/D", "SQUARE", "HEART", "REV", "BD MODE", "BD COLOR" };
        // USER buttons sit 50 apart starting at x 16, so USER 9 lands at 16 + 8*50 = 416 and USER
        // SAVE follows at 466.
        for (var i = 0; i < 9; i++)
            Add(new ControlDefinition { Id = $"user.{i + 1}", Name = $"USER {i + 1}", Sublabel = wipes[i],
                Group = "User Memory / WIPE", Kind = ControlKind.Button, Face = FaceRole.User,
                X = 16 + i * 50, Y = 46, W = 46, H = 34,
                Note = "Tlačidlo USER slúži na vyvolanie pamäte. Pri zapnutom USER WIPE nesie wipe funkciu vypísanú nad tlačidlom. Poradie wipe textov je podľa fotografie čelného panela." });
        Add(new ControlDefinition { Id = "user.save", Name = "USER SAVE", Group = "User Memory / WIPE", Kind = ControlKind.Button, Face = FaceRole.User,
            X = 466, Y = 46, W = 58, H = 34, Note = "Uloženie používateľskej pamäte. Manuál: po stlačení blikajú USER 1–9." });

        var bus = new[] { ("bus.pgm.blk", "BLK"), ("bus.pgm.1", "1"), ("bus.pgm.2", "2"), ("bus.pgm.3", "3"), ("bus.pgm.4", "4"), ("bus.pgm.5", "5"), ("bus.pgm.6", "6"), ("bus.pgm.bkg", "BKG"), ("bus.pgm.still", "STILL"), ("bus.pgm.userwipe", "USER WIPE") };
        // The ten program bus buttons use the same 50 spacing, so USER WIPE ends up at 16 + 9*50 =
        // 466, directly below USER SAVE.
        for (var i = 0; i < bus.Length; i++)
            Add(new ControlDefinition { Id = bus[i].Item1, Name = bus[i].Item2, Group = "Program", Kind = ControlKind.Button, Face = FaceRole.Program,
                X = 16 + i * 50, Y = 112, W = 46, H = 42, Note = "Programová zbernica. Poradie BLK, 1–6, BKG, STILL, USER WIPE je na fotografii aj v debug režime manuálu." });
        Add(new ControlDefinition { Id = "trans.ftb", Name = "FTB", Group = "Transition", Kind = ControlKind.Button, Face = FaceRole.Transition,
            X = 534, Y = 100, W = 68, H = 66, Note = "Fade To Black. Väčšie tlačidlo vľavo od T-baru." });

        Add(Button("pgm.xpt", "XPT", "Program / XPT", FaceRole.Neutral, 16,166,46,28, "Cross-point. Manuál opisuje postup priradenia vstupu k výstupu."));
        Add(Button("pgm.key1", "KEY 1", "Program Keyer", FaceRole.Key1, 191,166,46,28, "PGM KEY 1, zapnutie a vypnutie keyera 1 na programovom výstupe."));
        Add(Button("pgm.key2", "KEY 2", "Program Keyer", FaceRole.Key2, 241,166,46,28, "PGM KEY 2."));
        Add(Button("pgm.dsk", "DSK", "Program Keyer", FaceRole.Neutral, 291,166,46,28, "PGM DSK. Manuál: prechod DSK ide len cez CUT a AUTO, nie cez T-bar."));
        Add(Button("pgm.logo", "LOGO", "Program Keyer", FaceRole.Logo, 430,166,52,28, "PGM LOGO. Oranžové tlačidlo na fotografii, vpravo od skupiny KEY."));

        // This row mixes the preview bus with MIX and WIPE, so the loop index chooses both the
        // face role and the note. Entries 0 to 9 are Preview, and entries 10 and 11 are
        // Transition. The spacing here is 48, so WIPE sits at 16 + 11*48 = 544.
        var pvw = new[] { ("bus.pvw.blk", "BLK", "Preview"), ("bus.pvw.1", "1", "Preview"), ("bus.pvw.2", "2", "Preview"), ("bus.pvw.3", "3", "Preview"), ("bus.pvw.4", "4", "Preview"), ("bus.pvw.5", "5", "Preview"), ("bus.pvw.6", "6", "Preview"), ("bus.pvw.bkg", "BKG", "Preview"), ("bus.pvw.still", "STILL", "Preview"), ("bus.pvw.grab", "GRAB", "Preview"), ("trans.mix", "MIX", "Transition Effect"), ("trans.wipe", "WIPE", "Transition Effect") };
        for (var i = 0; i < pvw.Length; i++)
            Add(new ControlDefinition { Id = pvw[i].Item1, Name = pvw[i].Item2, Group = pvw[i].Item3, Kind = ControlKind.Button, Face = i < 10 ? FaceRole.Preview : FaceRole.Transition, X = 16 + i * 48, Y = 236, W = 44, H = 42, Note = i < 10 ? "Preview zbernica." : "MIX a WIPE sú na konci preview radu. Súčasné zapnutie oboch aktivuje podľa manuálu Clip." });
        Add(Button("pvw.transbg", "TRANS BG", "Preview Keyer", FaceRole.Neutral, 16,290,62,28, "Background transition. Určuje, že ďalší prechod zahrnie pozadie."));
        Add(Button("pvw.key1", "KEY 1", "Preview Keyer", FaceRole.Key1, 229,290,46,28, "PVW KEY 1. Krátke stlačenie prepína keyer, podržanie vyberá typ z radu CHROMA/LUMA/LINEAR."));
        Add(Button("pvw.key2", "KEY 2", "Preview Keyer", FaceRole.Key2, 279,290,46,28, "PVW KEY 2. Rovnaký krátky a dlhý režim ako PVW KEY 1."));
        Add(Button("pvw.dsk", "DSK", "Preview Keyer", FaceRole.Neutral, 329,290,46,28, "PVW DSK."));
        Add(Button("pvw.savegrab", "SAVE GRAB", "Preview", FaceRole.Neutral, 448,290,78,28, "Uloženie zachyteného snímku."));

        // Only the T-bar and the two knobs set PrimaryEvent to ValueChange. The buttons leave it
        // unset.
        Add(new ControlDefinition { Id = "tbar", Name = "T-BAR", Group = "Transition", Kind = ControlKind.TBar, Face = FaceRole.Transition, PrimaryEvent = EventKind.ValueChange,
            X = 612, Y = 96, W = 78, H = 250, Note = "Ručný prechod z programového zdroja na preview. DSK ním podľa manuálu prechádzať nejde." });

        Add(Button("keyer.chroma", "CHROMA", "Keyer Assignment", FaceRole.Neutral, 760,46,52,32,"Výber chroma keyera."));
        Add(Button("keyer.luma", "LUMA", "Keyer Assignment", FaceRole.Neutral, 818,46,52,32,"Výber luma keyera."));
        Add(Button("keyer.linear", "LINEAR", "Keyer Assignment", FaceRole.Neutral, 876,46,52,32,"Výber linear keyera."));
        Add(Button("keyer.adjust1", "KEY 1 ADJUST", "Keyer Adjustment", FaceRole.Adjust, 760,112,78,40,"Aktivuje doladenie keyera 1. Pod tlačidlom je ľavý knob."));
        Add(Button("keyer.adjust2", "KEY 2 ADJUST", "Keyer Adjustment", FaceRole.Adjust, 848,112,78,40,"Aktivuje doladenie keyera 2. Pod tlačidlom je pravý knob."));
        // LabelSource is set to manual only on these two knobs, which matches their notes saying
        // the name is not printed on the cap.
        Add(new ControlDefinition { Id = "knob.menu", Name = "MENU", Sublabel = "ľavý knob", Group = "Keyer Adjustment", Kind = ControlKind.Knob, Face = FaceRole.Adjust,
            PrimaryEvent = EventKind.ValueChange,
            X = 770, Y = 168, W = 58, H = 58, LabelSource = "manual",
            Note = "Manuál nazýva ľavý knob MENU: stlačenie otvorí OSD, otáčanie chodí po hlavnom menu, dlhé stlačenie 2–3 s resetuje menu. Na čiapočke knobu tento text vytlačený nie je. Skupina na šasi je KEYER ADJUSTMENT." });
        Add(new ControlDefinition { Id = "knob.enter", Name = "ENTER", Sublabel = "pravý knob", Group = "Keyer Adjustment", Kind = ControlKind.Knob, Face = FaceRole.Adjust,
            PrimaryEvent = EventKind.ValueChange,
            X = 858, Y = 168, W = 58, H = 58, LabelSource = "manual", Note = "Manuál nazýva pravý knob ENTER: stlačenie potvrdí položku, otáčanie mení parameter. Na čiapočke knobu tento text vytlačený nie je." });
        Add(Button("trans.cut", "CUT", "Transition", FaceRole.Transition,760,360,78,42,"Okamžitý prechod. Manuál vo vlastnostiach spomína aj Take; na paneli je tlačidlo označené CUT, samostatné TAKE na fotografii nie je."));
        Add(Button("trans.auto", "AUTO TRANS", "Transition", FaceRole.Transition,848,360,86,42,"Automatický prechod podľa času M/E v OSD."));

        return list;
    }

    /// <summary>
    /// This shorthand builds a plain button and sets the same fields as the inline definitions,
    /// leaving Sublabel, PrimaryEvent and LabelSource unset.
    /// </summary>
    private static ControlDefinition Button(string id, string name, string group, FaceRole face, double x, double y, double w, double h, string note)
        => new() { Id = id, Name = name, Group = group, Kind = ControlKind.Button, Face = face, X = x, Y = y, W = w, H = h, Note = note };
}
