/*
 * The Deck's licence. Its state lives in AppSettings: the licence number, the token the licence
 * server issued for it, the trial flag and the expiry date. Only a token from the server unlocks
 * the panel: the token carries the panel's 14-byte wake reply as hex, which PanelReply hands to
 * PanelLink. ClaimAsync asks the server for a token for the stored number, SubmitAsync sends a
 * licence request, and DropIfExpired forgets a licence past its expiry date. The server's address
 * is DeploymentSource.LicenseUrl; nothing here makes a token itself.
 */
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using CalneDex.Rmc260.Core;

namespace CalneDex.Rmc260.Deck;

public static class OfficeLicense
{
    public static event Action? Changed;

    public static bool AllowsPanel => PanelReply() is not null;

    /// <summary>The wake reply from the server's token, or null without a valid, unexpired licence.</summary>
    public static byte[]? PanelReply()
    {
        var settings = AppSettings.Current;
        if (settings.LicenseNumber.Length == 0 || Expired(settings)) return null;
        return HexCodec.TryParse(settings.LicenseToken, out var reply, out _) && reply.Length == 14 ? reply : null;
    }

    public static string Describe()
    {
        var settings = AppSettings.Current;
        if (AllowsPanel)
            return settings.LicenseTrial
                ? UiText.T("Skúšobná licencia " + settings.LicenseNumber + " platí do " + settings.LicenseExpiredOn + ".", "Trial licence " + settings.LicenseNumber + " valid until " + settings.LicenseExpiredOn + ".")
                : UiText.T("Licencia " + settings.LicenseNumber + " je platná.", "Licence " + settings.LicenseNumber + " is valid.");
        return UiText.T("Bez platnej licencie je pult zamknutý.", "Without a valid licence the panel is locked.");
    }

    public static void DropIfExpired()
    {
        var settings = AppSettings.Current;
        if (settings.LicenseNumber.Length == 0 || !Expired(settings)) return;
        settings.LicenseNumber = "";
        settings.LicenseToken = "";
        settings.LicenseTrial = false;
        settings.Save();
        Changed?.Invoke();
    }

    /// <summary>
    /// Asks the server for a token for the stored licence number. A refusal drops the token; a
    /// network failure leaves everything as it was, to be tried again later.
    /// </summary>
    public static async Task ClaimAsync()
    {
        var settings = AppSettings.Current;
        if (settings.LicenseNumber.Length == 0) return;
        try
        {
            using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
            using var response = await client.PostAsJsonAsync(DeploymentSource.LicenseUrl + "claim", new { number = settings.LicenseNumber });
            bool before = AllowsPanel;
            if (response.IsSuccessStatusCode)
            {
                using var reply = JsonDocument.Parse(await response.Content.ReadAsStringAsync());
                settings.LicenseToken = Text(reply.RootElement, "token");
                settings.LicenseExpiredOn = Text(reply.RootElement, "expires");
                settings.LicenseTrial = reply.RootElement.TryGetProperty("trial", out var trial) && trial.ValueKind == JsonValueKind.True;
            }
            else settings.LicenseToken = "";
            settings.Save();
            if (before != AllowsPanel) Changed?.Invoke();
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException or JsonException) { }
    }

    /// <summary>
    /// Sends a licence request. A refusal throws InvalidOperationException with the server's
    /// reason; network failures surface as HttpRequestException or TaskCanceledException.
    /// </summary>
    public static async Task SubmitAsync(LicenseRequest request)
    {
        using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        using var response = await client.PostAsJsonAsync(DeploymentSource.LicenseUrl + "request", request);
        string body = await response.Content.ReadAsStringAsync();
        string reason = "", number = "";
        try
        {
            using var reply = JsonDocument.Parse(body);
            reason = Text(reply.RootElement, "error");
            number = Text(reply.RootElement, "number");
        }
        catch (JsonException) { }
        if (!response.IsSuccessStatusCode || number.Length == 0)
            throw new InvalidOperationException(UiText.T("Licenčný server žiadosť odmietol", "The licence server refused the request")
                + (reason.Length > 0 ? ": " + reason : "."));
        var settings = AppSettings.Current;
        settings.LicenseNumber = number;
        settings.LicenseToken = "";
        settings.Save();
        await ClaimAsync();
        Changed?.Invoke();
    }

    /// <summary>
    /// An empty expiry means none; a date that does not parse counts as expired.
    /// </summary>
    private static bool Expired(AppSettings settings)
        => settings.LicenseExpiredOn.Length > 0
            && (!DateTime.TryParse(settings.LicenseExpiredOn, CultureInfo.InvariantCulture, DateTimeStyles.None, out var until) || until.Date < DateTime.Today);

    private static string Text(JsonElement root, string name)
        => root.ValueKind == JsonValueKind.Object && root.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() ?? "" : "";
}
