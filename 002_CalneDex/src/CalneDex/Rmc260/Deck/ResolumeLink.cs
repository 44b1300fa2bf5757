/*
 * Keeps one WebSocket link to a video-playback server and turns deck actions into small JSON
 * commands sent over it. Use starts a background run loop that connects, subscribes to composition
 * pushes, reads messages and retries every five seconds after a drop. A generation counter and a
 * cancellation source, both guarded by one lock, let a newer Use or Stop retire an older loop.
 * Incoming compositions are parsed, stored as the current show and announced through Updated, then
 * thumbnails are requested once per path. Opacity writes go through a single drain loop so that
 * only the newest value is sent.
 */
using System.Globalization;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using CalneDex.Rmc260.Core;

namespace CalneDex.Rmc260.Deck;

// Link to Resolume Arena's WebSocket API: fires clips and columns, sets the composition's
// master opacity and reports each new composition Arena announces.
public sealed class ResolumeLink : IDisposable
{
    /// <summary>
    /// Guards host, port, socket, connected, current, pendingFade and the sent set; the run loop,
    /// the opacity drain and UI callers all meet here.
    /// </summary>
    private readonly object sync = new();
    /// <summary>
    /// Serializes sends, because a ClientWebSocket allows only one outstanding send at a time.
    /// </summary>
    private readonly SemaphoreSlim sendGate = new(1, 1);
    /// <summary>
    /// Paths already requested with "get"; it is cleared only when Use starts a new session.
    /// </summary>
    private readonly HashSet<string> sent = new(StringComparer.Ordinal);
    private string host = "";
    private int port = 8080;
    private CancellationTokenSource? cancel;
    /// <summary>
    /// Session number. A run loop whose number no longer matches must not publish its socket.
    /// </summary>
    private int generation;
    private ClientWebSocket? socket;
    private bool connected;
    /// <summary>
    /// 1 while a drain loop runs, 0 otherwise; it is flipped with Interlocked so that only one loop
    /// runs.
    /// </summary>
    private int fading;
    /// <summary>
    /// Newest opacity not yet sent; null once the drain loop has taken it.
    /// </summary>
    private double? pendingFade;
    private ResolumeShow? current;

    public event Action<string>? Failed;

    // Fires whenever Arena announces a new composition, so the page can be (re)built.
    public event Action<ResolumeShow>? Updated;

    // (Re)connect to Arena's WebSocket. A no-op when already connected to the same host and port.
    public void Use(string host, int port)
    {
        host = host.Trim();
        // An empty host reports a failure and leaves any existing link as it is.
        if (host.Length == 0) { Failed?.Invoke(UiText.T(S.Rs("\uA1D9\uE15A\uE565\uE099\uA1CB\uA1DE\uE008\uE032"), S.Rs("Resolume Arena \uC6F9\uC18C\uCF13 \uC8FC\uC18C\uAC00 \uC5C6\uC2B5\uB2C8\uB2E4"))); return; }
        // Zero or negative ports fall back to 8080.
        if (port <= 0) port = 8080;
        lock (sync)
        {
            // Only a link that is already open short-circuits; a call made while still connecting
            // starts a fresh session.
            if (connected && string.Equals(this.host, host, StringComparison.OrdinalIgnoreCase) && this.port == port)
                return;
            this.host = host; this.port = port;
            connected = false; current = null;
            sent.Clear();
            // The new number, captured by the loop, makes any older loop's late connect discard
            // itself.
            int session = Interlocked.Increment(ref generation);
            cancel?.Cancel();
            cancel = new();
            var token = cancel.Token;
            _ = Task.Run(() => RunAsync(session, host, port, token));
        }
    }

    /// <summary>
    /// Bumps the generation so an in-flight connect is aborted, and cancels the loop, whose finally
    /// clears the socket.
    /// </summary>
    public void Stop()
    {
        lock (sync)
        {
            Interlocked.Increment(ref generation);
            connected = false;
            cancel?.Cancel();
        }
    }

    // Fire the clip at (layer, column) - 1-based, the way Arena numbers them. Messages that
    // cannot be delivered are dropped, not queued.
    public void TriggerClip(int layer, int column)
        => Send("{\"action\":\"trigger\",\"parameter\":" + Quote($"/layers/{layer}/clips/{column}/connect") + "}", true);

    // Fire a whole column.
    public void TriggerColumn(int column)
        => Send("{\"action\":\"trigger\",\"parameter\":" + Quote($"/columns/{column}/connect") + "}", true);

    // Set the composition's master opacity (0..1). The latest target wins, and updates coalesce:
    // while one set is in flight, further calls just replace the pending value, so a fader drag
    // never piles a backlog.
    public void Opacity(double value)
    {
        // Clamping before storing means, for example, that 1.4 is sent as 1 and -0.2 as 0.
        lock (sync) pendingFade = Math.Clamp(value, 0.0, 1.0);
        // Only the caller that flips fading from 0 to 1 starts a drain. Other callers just leave
        // their value in pendingFade.
        if (Interlocked.CompareExchange(ref fading, 1, 0) != 0) return;
        _ = DrainOpacityAsync();
    }

    private async Task DrainOpacityAsync()
    {
        try
        {
            while (true)
            {
                double value;
                lock (sync)
                {
                    if (pendingFade is not { } v) break;
                    value = v;
                    pendingFade = null;
                }
                // The invariant culture keeps a '.' decimal point; "0.###" turns 0.12345 into
                // "0.123" and 1.0 into "1".
                var text = value.ToString("0.###", CultureInfo.InvariantCulture);
                await SendAsync("{\"action\":\"set\",\"parameter\":" + Quote("/composition/opacity") + ",\"value\":" + text + "}", true);
            }
        }
        finally
        {
            // A value stored after the loop's last check but before this reset found fading still
            // at 1 and returned. The recheck below restarts the drain so that value is not
            // stranded.
            Interlocked.Exchange(ref fading, 0);
            lock (sync) if (pendingFade is not null && Interlocked.CompareExchange(ref fading, 1, 0) == 0)
                _ = DrainOpacityAsync();
        }
    }

    public void Dispose() => Stop();

    /// <summary>
    /// Checks the link synchronously so the failure notice fires at once. The actual send is
    /// fire-and-forget.
    /// </summary>
    private void Send(string json, bool notify)
    {
        ClientWebSocket? ws;
        lock (sync) ws = connected ? socket : null;
        if (ws is null || ws.State != WebSocketState.Open)
        {
            if (notify) Failed?.Invoke(UiText.T(S.Rs("Resolume Arena\uC640 \uC5F0\uACB0\uB418\uC9C0 \uC54A\uC558\uC2B5\uB2C8\uB2E4"), S.Rs("Not connected to Resolume Arena")));
            return;
        }
        _ = SendAsync(json, notify);
    }

    private async Task SendAsync(string json, bool notify)
    {
        ClientWebSocket? ws;
        lock (sync) ws = connected ? socket : null;
        // Checked again because the link may have dropped between Send and this task running.
        if (ws is null || ws.State != WebSocketState.Open) { if (notify) Failed?.Invoke(UiText.T(S.Rs("Resolume Arena\uC640 \uC5F0\uACB0\uB418\uC9C0 \uC54A\uC558\uC2B5\uB2C8\uB2E4"), S.Rs("Not connected to Resolume Arena"))); return; }
        var data = Encoding.UTF8.GetBytes(json);
        await sendGate.WaitAsync();
        try
        {
            // The state can change while waiting at the gate.
            if (ws.State != WebSocketState.Open) return;
            // A failed send is swallowed, so the message is lost, not retried.
            await ws.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Text, true, CancellationToken.None);
        }
        catch (WebSocketException) { }
        finally { sendGate.Release(); }
    }

    private async Task RunAsync(int session, string host, int port, CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            // A fresh client on every attempt, because a ClientWebSocket cannot be reconnected
            // after it closes or fails.
            var client = new ClientWebSocket();
            try
            {
                await client.ConnectAsync(new Uri($"ws://{host}:{port}/api/v1"), token);

                lock (sync)
                {
                    // Decided under the lock, so a stale session can never overwrite the socket of
                    // a newer one.
                    if (token.IsCancellationRequested || session != generation)
                    {
                        try { client.Abort(); } catch { }
                        return;
                    }
                    socket = client;
                    connected = true;
                }

                // Listening on /composition makes the server push compositions that Handle then
                // parses.
                await SendAsync("{\"action\":\"listen\",\"parameter\":\"/composition\"}", false);
                await SendAsync("{\"action\":\"set\",\"parameter\":\"/parameter/subscribed\",\"value\":0}", false);
                await SendAsync("{\"action\":\"set\",\"parameter\":\"/parameter/subscribed\",\"value\":2}", false);

                while (!token.IsCancellationRequested && client.State == WebSocketState.Open)
                {
                    var message = await ReceiveTextAsync(client, token);
                    // An empty string means a close frame or an oversized message. Either one ends
                    // this connection and leads to a retry.
                    if (message.Length == 0) break;
                    Handle(message);
                }
            }
            catch (OperationCanceledException) { return; }
            catch { }
            finally
            {
                // Clears the shared socket only if it is still this loop's own, so a newer
                // session's socket is left alone.
                lock (sync) if (ReferenceEquals(socket, client)) { socket = null; connected = false; }
                try { client.Dispose(); } catch { }
            }
            if (token.IsCancellationRequested) return;
            try { await Task.Delay(5000, token); }
            catch (OperationCanceledException) { return; }
        }
    }

    // One text message, reassembled from however many frames the server cut it into. Empty on a
    // close frame or an oversized message.
    private static async Task<string> ReceiveTextAsync(ClientWebSocket ws, CancellationToken token)
    {
        using var ms = new MemoryStream();
        // The buffer is reused for each frame, and the frames are appended into ms until
        // EndOfMessage.
        var buffer = new byte[8192];
        while (true)
        {
            var result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), token);
            if (result.MessageType == WebSocketMessageType.Close) return "";
            ms.Write(buffer, 0, result.Count);
            if (result.EndOfMessage) break;
            // The check runs after a frame has been appended, so reading stops once the total
            // passes 8,000,000 bytes.
            if (ms.Length > 8_000_000) return "";
        }
        return Encoding.UTF8.GetString(ms.ToArray());
    }

    // Read Arena's messages. A full composition push carries a "composition" field, either at
    // the top or inside "value"; some error replies carry a path and value that update the
    // current composition in place.
    private void Handle(string text)
    {
        JsonDocument doc;
        // Text that is not valid JSON is ignored.
        try { doc = JsonDocument.Parse(text); }
        catch (JsonException) { return; }
        using (doc)
        {
            var root = doc.RootElement;
            if (root.ValueKind != JsonValueKind.Object) return;

            if (root.TryGetProperty("error", out var err) && err.ValueKind == JsonValueKind.String)
            {
                var code = err.GetString();
                if (code == S.Rs("\uAF72\uF4F7\uE14C\uF4F2\uE15C\uF56E")) return;
                if (code == S.Rs("\uAF7A\uF4E2\uE144\uA1DF\uF4F2\uE13C\uF56E") || code == S.Rs("\uAF7A\uF4E2\uE144\uA1DF\uF4F2\uE13C\uF56E"))
                {
                    if (current is null || !root.TryGetProperty("path", out var pathEl)) return;
                    var path = pathEl.GetString() ?? "";
                    if (!root.TryGetProperty("value", out var val)) return;
                    // Updated is raised only when TryUpdate reports a change to the stored show.
                    if (ResolumeCatalog.TryUpdate(current, path, val, out _))
                        Updated?.Invoke(current);
                    return;
                }
            }

            JsonElement payload;
            // A "composition" field, either at the top or inside an object "value", marks a full
            // push. Other messages are ignored.
            if (!root.TryGetProperty("composition", out payload))
            {
                if (!root.TryGetProperty("value", out var value) || value.ValueKind != JsonValueKind.Object
                    || !value.TryGetProperty("composition", out payload)) return;
            }
            var show = ResolumeCatalog.Parse(payload);
            lock (sync) current = show;
            Updated?.Invoke(show);

            // This runs after the Updated handlers return. Paths already in sent are skipped.
            WarmThumbnails(show);
        }
    }

    // Ask once for the thumbnail of every clip and column of a composition, and for the
    // master opacity.
    private void WarmThumbnails(ResolumeShow show)
    {
        foreach (var clip in show.Clips)
            Request($"/layers/{clip.Layer}/clips/{clip.Column}/thumbnail");
        foreach (var column in show.Columns)
            Request($"/columns/{column.Index}/thumbnail");
        Request("/composition/opacity");
    }

    private void Request(string path)
    {
        // The check and the add happen in one step under the lock, so each path is requested at
        // most once per session.
        lock (sync) if (!sent.Add(path)) return;
        Send("{\"action\":\"get\",\"parameter\":" + Quote(path) + "}", false);
    }

    /// <summary>
    /// Produces a quoted, escaped JSON string literal: /columns/3/connect becomes
    /// "/columns/3/connect" with its quotes.
    /// </summary>
    private static string Quote(string value) => JsonSerializer.Serialize(value);
}
