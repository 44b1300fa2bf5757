/*
 * Holds an update notice: message text, download link and availability flag.
 */
namespace CalneDex.Rmc260.Deck;

public sealed class UpdateInfo
{
    public string Message { get; init; } = "";
    public string DownloadUrl { get; init; } = "";
    public bool Available { get; init; }
}
