/*
 * Links a control panel over a serial port. SetWake loads or clears a 14-byte reply that supplies
 * a 4-byte wake prefix and a 10-byte lamp template, and SetLamps patches lamp bits into a working
 * copy. Incoming bytes are buffered, cut into length-prefixed frames and sorted: a 02 00 6F frame
 * is answered with the prefix, a retry request starts a 32 ms timer that keeps resending the lamp
 * frame, and other frames reach Frame subscribers while wake is on. All shared fields sit under
 * one lock. An epoch counter lets queued work and timer ticks notice they are stale.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Resources;

namespace CalneDex.Rmc260.Deck
{
    /// <summary>
    /// Komunikácia panela s RMC cez sériový port.
    ///
    /// Port sa nastaví ako 19200 8O1 bez riadenia toku.
    /// </summary>
    public sealed class PanelLink : IDisposable
    {
        /// <summary>
        /// Both are filled from the reply in SetWake. Empty means no wake data, and every sender
        /// checks the lengths before using them.
        /// </summary>
        byte[] wakePrefix = Array.Empty<byte>();
        byte[] lampBase = Array.Empty<byte>();
        /// <summary>
        /// Working copy of lampBase that SetLamps patches. It stays 10 bytes long even when wake is
        /// cleared, while lampBase goes empty, so SetLamps still returns early.
        /// </summary>
        byte[] lampFrame = new byte[10];
        readonly object sync = new();
        readonly List<byte> rxBuffer = new();
        /// <summary>
        /// Time of the last receive batch. A gap of more than 18 ms makes the next batch start a
        /// fresh frame search.
        /// </summary>
        DateTime lastReceive = DateTime.UtcNow;
        SerialPort? serialPort;
        Timer? retryTimer;
        bool retryActive;
        /// <summary>
        /// Bumped whenever retry state is reset or the port changes. Queued work and timer ticks
        /// keep the value they started with and do nothing once it differs.
        /// </summary>
        int epoch;
        /// <summary>
        /// 1 only between Open and Close, so RaiseLost stays quiet after a deliberate close;
        /// lostRaised limits Lost to one call per Open.
        /// </summary>
        int openFlag;
        int lostRaised;
        int wakeState;

        public event Action<byte[]>? Frame;
        public event Action<string>? Status;
        public event Action? Lost;

        /// <summary>
        /// Acts only on a change of state. Turning on splits the reply; turning off clears wake
        /// data, stops any retry and bumps epoch. The timer is disposed and Status is raised
        /// outside the lock, and Status fires only while the port is open.
        /// </summary>
        public void SetWake(bool allowed)
        {
            var reply = allowed
                ? OfficeLicense.PanelReply()
                : null;
            // A null reply, or one of any length other than 14, counts as wake off.
            var valid = reply is { Length: 14 };
            Timer? stop = null;
            bool open = false;
            bool changed = false;
            lock (sync)
            {
                int next = valid ? 1 : 0;
                changed = wakeState != next;
                wakeState = next;
                if (valid && changed)
                {
                    // Bytes 0–3 become the prefix and bytes 4–13 the 10-byte lamp base.
                    wakePrefix = reply![..4];
                    lampBase = reply[4..];
                    lampFrame = (byte[])lampBase.Clone();
                }
                if (!valid && changed)
                {
                    wakePrefix = Array.Empty<byte>();
                    lampBase = Array.Empty<byte>();
                    lampFrame = new byte[10];
                    retryActive = false;
                    epoch++;
                    stop = retryTimer;
                    retryTimer = null;
                }
                open = serialPort?.IsOpen == true;
            }
            stop?.Dispose();
            if (open && changed)
            {
                Status?.Invoke(valid
                    ? UiText.T("Vzdialené ovládanie aktívne", "Remote control active")
                    : UiText.T("Práca bez vzdialeného pripojenia", "Working without remote connection"));
            }
        }

        /// <summary>
        /// Does nothing until wake data is loaded. Byte 3 packs preview into the high nibble and
        /// program into the low nibble, each masked to 0–15, so program 2 and preview 5 give 0x52.
        /// Bytes 5 and 8 keep the template bits and add flags, while byte 7 is built from zero.
        /// Only the frame in memory changes; SendLampFrame sends it.
        /// </summary>
        public void SetLamps(
            int program,
            int preview,
            bool key1,
            bool key2,
            bool dsk,
            bool logo,
            bool pvwKey1,
            bool pvwKey2,
            bool pvwDsk,
            byte userByte)
        {
            lock (sync)
            {
                if (lampBase.Length != 10 || lampFrame.Length != 10)
                    return;
                lampFrame[3] = (byte)((((preview & 0x0F) << 4)) | (program & 0x0F));
                lampFrame[6] = userByte;
                byte byte7 = 0;
                if (dsk) byte7 |= 0x08;
                if (key1) byte7 |= 0x10;
                if (key2) byte7 |= 0x80;
                lampFrame[7] = byte7;

                byte byte5 = lampBase[5];
                if (logo) byte5 |= 0x08;
                if (pvwKey2) byte5 |= 0x80;
                lampFrame[5] = byte5;

                byte byte8 = lampBase[8];
                if (pvwDsk) byte8 |= 0x02;
                if (pvwKey1) byte8 |= 0x04;
                lampFrame[8] = byte8;
            }
        }

        public bool IsOpen
        {
            get
            {
                lock (sync)
                    return serialPort?.IsOpen == true;
            }
        }

        /// <summary>
        /// Closes any previous port first. If opening fails, the handlers are detached, the port is
        /// disposed and the exception is rethrown, leaving the link closed.
        /// </summary>
        public void Open(string portName)
        {
            Close();
            var port = new SerialPort(portName, 19200, Parity.Odd, 8, StopBits.One)
            {
                Handshake = Handshake.None,
                DtrEnable = false,
                RtsEnable = false,
                ReadTimeout = 200,
                WriteTimeout = 200,
                ReadBufferSize = 64 * 1024
            };
            port.DataReceived += OnDataReceived;
            port.ErrorReceived += OnErrorReceived;

            try
            {
                port.Open();
            }
            catch
            {
                port.DataReceived -= OnDataReceived;
                port.ErrorReceived -= OnErrorReceived;
                port.Dispose();
                throw;
            }

            bool wake;
            lock (sync)
            {
                serialPort = port;
                retryActive = false;
                // Bumping epoch voids any retry work queued for the old port.
                epoch++;
                rxBuffer.Clear();
            }
            lock (sync)
                wake = wakeState == 1;
            // Arms Lost for this port: the flag is set and the one-shot guard is cleared.
            Volatile.Write(ref openFlag, 1);
            Interlocked.Exchange(ref lostRaised, 0);
            Status?.Invoke(wake
                ? UiText.T("Ovládač RMC pripojený ", "RMC control connected ") + portName + StringTable.iT()
                : UiText.T("Práca bez vzdialeného pripojenia", "Working without remote connection"));
        }

        /// <summary>
        /// Clears openFlag first, so faults raised during teardown do not fire Lost. State is
        /// swapped out under the lock, and the timer and port are disposed outside it.
        /// </summary>
        public void Close()
        {
            Volatile.Write(ref openFlag, 0);
            Timer? oldTimer;
            SerialPort? oldPort;
            lock (sync)
            {
                oldTimer = retryTimer;
                retryTimer = null;
                retryActive = false;
                epoch++;
                oldPort = serialPort;
                serialPort = null;
                rxBuffer.Clear();
            }

            oldTimer?.Dispose();
            if (oldPort is not null)
            {
                oldPort.DataReceived -= OnDataReceived;
                oldPort.ErrorReceived -= OnErrorReceived;
                if (oldPort.IsOpen)
                    oldPort.Close();
                oldPort.Dispose();
            }
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Runs on a serial-port thread. It reads under the lock and drops data from a port that is
        /// no longer current. Writes and any timer start go to the thread pool, and Frame is raised
        /// only after the lock is released.
        /// </summary>
        void OnDataReceived(object sender, SerialDataReceivedEventArgs args)
        {
            if (sender is not SerialPort port)
                return;
            try
            {
                byte[] incoming;
                int count;
                lock (sync)
                {
                    if (!ReferenceEquals(serialPort, port) || !port.IsOpen)
                        return;
                    count = port.BytesToRead;
                    if (count <= 0)
                        return;
                    incoming = new byte[count];
                    count = port.Read(incoming, 0, count);
                }
                var frames = new List<byte[]>();
                var forward = new List<byte[]>();
                byte[]? wakePrg = null;
                Timer? oldTimer = null;
                bool timeoutStarted = false;
                int generation = 0;
                lock (sync)
                {
                    if (!ReferenceEquals(serialPort, port))
                        return;
                    DateTime now = DateTime.UtcNow;
                    // After a pause, whole frames still in the buffer are kept and any partial
                    // leftover is discarded before the new bytes are appended.
                    if ((now - lastReceive).TotalMilliseconds > 18 && rxBuffer.Count > 0)
                    {
                        frames.AddRange(ExtractFrames());
                        rxBuffer.Clear();
                    }
                    lastReceive = now;
                    rxBuffer.AddRange(incoming.Take(count));
                    frames.AddRange(ExtractFrames());
                    bool wake = wakeState == 1;
                    // A 02 00 6F frame always cancels the retry, and copies the prefix for sending
                    // only while wake is on. Only the first retry request starts a retry, tagged
                    // with the current epoch; repeats are ignored until it is cancelled.
                    foreach (var f in frames)
                    {
                        if (Matches(f, new byte[] { 0x02, 0x00, 0x6F }))
                        {
                            if (wake && wakePrefix.Length == 4)
                                wakePrg = (byte[])wakePrefix.Clone();
                            retryActive = false;
                            epoch++;
                            oldTimer ??= retryTimer;
                            retryTimer = null;
                        }
                        else if (wake && !retryActive && IsRetryRequest(f))
                        {
                            retryActive = true;
                            timeoutStarted = true;
                            generation = epoch;
                        }
                        else if (wake && !IsRetryRequest(f))
                            forward.Add(f);
                    }
                }
                oldTimer?.Dispose();
                if (wakePrg != null || timeoutStarted)
                {
                    var queued = new PostReceiveWork
                    {
                        owner = this,
                        frameToSend = wakePrg,
                        restartTimer = timeoutStarted,
                        timerEpoch = generation
                    };
                    // StartRetry rechecks the epoch, so a Close or a new 02 00 6F frame in between
                    // cancels the start.
                    ThreadPool.QueueUserWorkItem(queued.Run);
                }
                foreach (var f in forward)
                    Frame?.Invoke(f);
            }
            catch (Exception e) when (IsPortFault(e))
            {
                RaiseLost();
            }
            catch (Exception e)
            {
                Status?.Invoke(UiText.T("Chyba RMC portu: ", "RMC port error: ") + e.Message);
            }
        }

        /// <summary>
        /// Raises Lost only when the current port has already closed; errors on an open port are
        /// ignored.
        /// </summary>
        void OnErrorReceived(object sender, SerialErrorReceivedEventArgs args)
        {
            var port = sender as SerialPort;
            bool invalid;
            lock (sync)
                invalid = port != null &&
                    ReferenceEquals(serialPort, port) &&
                    !port.IsOpen;
            if (invalid)
                RaiseLost();
        }

        /// <summary>
        /// Does nothing after Close, and fires at most once per Open even when receive and write
        /// faults race.
        /// </summary>
        void RaiseLost()
        {
            if (Volatile.Read(in openFlag) == 0)
                return;
            if (Interlocked.Exchange(ref lostRaised, 1) != 0)
                return;
            Lost?.Invoke();
        }

        /// <summary>
        /// Exception types that both the receive and write paths treat as a lost port.
        /// </summary>
        static bool IsPortFault(Exception e)
        {
            return e is System.IO.IOException ||
                   e is UnauthorizedAccessException ||
                   e is InvalidOperationException;
        }

        /// <summary>
        /// Sends one lamp frame at once, then creates a 32 ms timer. If the epoch moved or the
        /// retry was cancelled meanwhile, the new timer is discarded; otherwise it replaces the old
        /// one and Status is raised.
        /// </summary>
        void StartRetry(int generation)
        {
            var tick = new RetryTickState { epoch = generation, owner = this };
            SendLampFrame();
            var timer = new Timer(tick.OnTick, null, 32, 32);
            Timer? old;
            bool kick = false;
            lock (sync)
            {
                if (tick.epoch != epoch || !retryActive)
                {
                    old = timer;
                }
                else
                {
                    old = retryTimer;
                    retryTimer = timer;
                    kick = true;
                }
            }
            old?.Dispose();
            if (kick)
                Status?.Invoke(UiText.T("Pripojenie RMC sa stratilo", "RMC connection was lost"));
        }

        /// <summary>
        /// The caller holds the lock. The first byte counts the bytes after it, so a frame is len+1
        /// bytes long, and lengths outside 1–16 are skipped one byte at a time. Example: a buffer
        /// of 03 00 6E 01 05 yields a 4-byte frame and leaves 05 waiting for more.
        /// </summary>
        List<byte[]> ExtractFrames()
        {
            var list = new List<byte[]>();
            while (rxBuffer.Count >= 2)
            {
                byte len = rxBuffer[0];
                int need = len + 1;
                if (len < 1 || len > 16)
                {
                    rxBuffer.RemoveAt(0);
                    continue;
                }
                if (rxBuffer.Count < need)
                    break;
                byte[] f = rxBuffer.Take(need).ToArray();
                rxBuffer.RemoveRange(0, need);
                list.Add(f);
            }
            return list;
        }

        /// <summary>
        /// Byte 1 is not checked.
        /// </summary>
        static bool IsRetryRequest(byte[] frame)
        {
            return frame.Length == 4 && frame[0] == 0x03 && frame[2] == 0x6E && frame[3] == 0x01;
        }

        static bool Matches(byte[] frame, params byte[] pattern)
        {
            return frame.AsSpan().SequenceEqual(pattern);
        }

        /// <summary>
        /// Copies the frame under the lock, so SetLamps can keep changing it while the write runs.
        /// </summary>
        void SendLampFrame()
        {
            byte[] wakeFrame;
            lock (sync)
            {
                if (wakePrefix.Length != 4 || lampFrame.Length != 10)
                    return;
                wakeFrame = (byte[])lampFrame.Clone();
            }
            Write(wakeFrame);
        }

        /// <summary>
        /// The write holds the lock and so blocks other users for up to the write timeout. Port
        /// faults raise Lost after the lock is released; other write errors are dropped.
        /// </summary>
        void Write(byte[] data)
        {
            bool invalid = false;
            lock (sync)
            {
                if (serialPort?.IsOpen != true)
                    return;
                try
                {
                    serialPort.Write(data, 0, data.Length);
                }
                catch (Exception e) when (IsPortFault(e))
                {
                    invalid = true;
                }
                catch
                {
                }
            }
            if (invalid)
                RaiseLost();
        }

        /// <summary>
        /// Runs on the thread pool: it writes the prefix first, then starts the retry.
        /// </summary>
        sealed class PostReceiveWork
        {
            public PanelLink owner = null!;
            public byte[]? frameToSend;
            public bool restartTimer;
            public int timerEpoch;

            internal void Run(object? state)
            {
                if (frameToSend != null)
                    owner.Write(frameToSend);
                if (restartTimer)
                    owner.StartRetry(timerEpoch);
            }
        }

        /// <summary>
        /// Each tick compares its epoch with the owner's and stops sending once they differ;
        /// disposing the timer happens elsewhere.
        /// </summary>
        sealed class RetryTickState
        {
            public int epoch;
            public PanelLink owner = null!;

            internal void OnTick(object? state)
            {
                if (epoch != Volatile.Read(in owner.epoch))
                    return;
                owner.SendLampFrame();
            }
        }
    }
}
