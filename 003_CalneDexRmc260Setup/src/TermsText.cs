/*
 * Supplies the licence text for the terms page. It picks one of two fixed raw string literals
 * using the same English flag that drives every other caption. The window reads the text through
 * Body each time Paint runs, so a language switch swaps the whole text at once.
 */
namespace CalneDex.Rmc260.Setup;

/// <summary>
/// Holds no state. Both texts are compile-time constants, so Body always returns one of two fixed
/// strings and never builds text at runtime.
/// </summary>
public static class TermsText
{
    /// <summary>
    /// Returns the English text for true and the Slovak text for false. There is no third choice,
    /// so any caller that does not pass true gets Slovak, which matches the window's default where
    /// _english starts false.
    /// </summary>
    public static string Body(bool english)
    {
        return english ? English : Slovak;
    }

    /// <summary>
    /// Raw string literal whose content starts on the line after the opening quotes and ends before
    /// the closing ones. Because the closing quotes sit at the line start, no indentation is
    /// removed, and headings and blank lines appear exactly as written. Its ten numbered sections
    /// are mirrored one for one in the English constant, so a change to one normally needs the same
    /// change in the other.
    /// </summary>
    private const string Slovak = """
Licenčné podmienky programu RMC-260 DECK

Tieto podmienky vydáva CalneDex s.r.o. Platia pre program RMC-260 DECK.

1. Súhlas
Zaškrtnutím súhlasu používateľ potvrdzuje, že si podmienky prečítal a súhlasí s nimi. Bez súhlasu sa licencia nevydá.

2. Čo sa povoľuje
CalneDex dáva právo používať program na ovládanie pultu RMC-260 s programom vMix, ATEM alebo Resolume, vždy len s jedným z nich naraz. Právo je nevýhradné a trvá len počas platnej licencie. vMix, ATEM, Resolume a pult RMC-260 sú výrobky iných firiem.

3. Skúšobná a plná licencia
Prvá registrácia jedného počítača dostane skúšobnú licenciu na 14 dní. Ďalšia skúška na tom istom počítači sa nevydá. Plnú licenciu vydá CalneDex na dobu, ktorú určí. Počet počítačov je počet miest zadaný pri registrácii.

4. Jeden počítač
Licencia je viazaná na počítač, z ktorého registrácia odišla. Nie je viazaná na meno používateľa vo Windows. Na inom počítači treba ďalšie miesto a novú licenciu.

5. Platnosť
Licencia platí podľa druhu licencie. Môže vypršať.

6. Kedy pult pracuje
Pult ovláda vMix, ATEM alebo Resolume len kým beží toto okno programu, pult je pripojený a licencia je platná. Po zatvorení programu tlačidlá pultu nič nespustia. Priradenia ostanú v počítači.

7. Zákaz šírenia
Program a jeho kód sa nesmú kopírovať, zverejňovať, požičiavať, predávať ani dávať tretej osobe. Licencia sa nesmie obchádzať. Iné použitie povoľuje len CalneDex písomne.

8. Údaje
Údaje v registrácii musia byť pravdivé. Slúžia na vydanie licencie a na správu o nej.

9. Zodpovednosť
Program sa poskytuje tak, ako je. CalneDex neručí za chod vMixu, ATEM, Resolume, pultu ani za vysielanie. Zodpovednosť CalneDex za škodu z použitia programu je najviac suma, ktorú používateľ za túto licenciu zaplatil. Za bezplatnú skúšku CalneDex za škodu nezodpovedá.

10. Záver
Podmienky sa riadia právom Slovenskej republiky. Neplatnosť jednej vety neruší ostatné.

CalneDex s.r.o.
""";

    /// <summary>
    /// Same layout as the Slovak text, section for section. The terms page shows it in a wrapping
    /// TextBlock inside a ScrollViewer, so lines here can be any length and the whole text scrolls
    /// when it is taller than the page.
    /// </summary>
    private const string English = """
License terms of RMC-260 DECK

These terms are issued by CalneDex s.r.o. They apply to the program RMC-260 DECK.

1. Consent
By ticking the consent, the user confirms that they have read these terms and agree to them. Without consent the license is not issued.

2. What is allowed
CalneDex grants the right to use the program to control the RMC-260 panel with vMix, ATEM, or Resolume, only one of them at a time. The right is non-exclusive and lasts only while the license is valid. vMix, ATEM, Resolume, and the RMC-260 panel are products of other companies.

3. Trial and full license
The first registration of one computer receives a 14-day trial license. Another trial is not issued for the same computer. CalneDex issues the full license for a period it sets. The number of computers is the number of seats entered at registration.

4. One computer
The license is tied to the computer from which the registration was sent. It is not tied to the Windows user name. Another computer needs another seat and a new license.

5. Validity
The license lasts according to its kind. It can expire.

6. When the panel works
The panel controls vMix, ATEM, or Resolume only while this program window is running, the panel is connected, and the license is valid. After you close the program, the panel buttons start nothing. The assignments stay on the computer.

7. No distribution
The program and its code must not be copied, published, lent, sold, or given to a third party. The license must not be bypassed. Any other use is allowed only by CalneDex in writing.

8. Details
The registration details must be true. They are used to issue the license and to report on it.

9. Liability
The program is provided as it is. CalneDex does not warrant the operation of vMix, ATEM, Resolume, the panel, or the broadcast. CalneDex's liability for damage from use of the program is at most the amount the user paid for this license. For the free trial, CalneDex is not liable for damage.

10. Closing
The terms are governed by the law of the Slovak Republic. Invalidity of one sentence does not cancel the others.

CalneDex s.r.o.
""";
}
