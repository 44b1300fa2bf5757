/*
 * The language codes that AppSettings stores and the Setup writes: Slovak is the default, and
 * UiText.Use turns English on for exactly "en".
 */
namespace CalneDex.Rmc260.Deck;

public static class UiLanguage
{
    public const string Default = "sk";
    public const string English = "en";
}
