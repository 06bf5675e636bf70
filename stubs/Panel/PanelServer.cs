// Stand-in for an alarm panel device: the TCP side (its serial line: SNAP requests and the monitor stream).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Application.Core.Cryptography;
using Application.Core.Services;
using Application.Core.Utils;

namespace Panel
{
    /// <summary>
    /// Listens on 127.0.0.1, one port for every connection, as the device has one serial line: a
    /// connection that sends a request within 2 s takes SNAP frames and gets exactly one
    /// frame for each request frame (nothing for packets without a reply); one that sends nothing
    /// gets the monitor stream of event frames (0x5A 0xA5 mark, optional TEA-CFB with the monitor
    /// key, bit order of every byte reversed). Port 0 picks a free port.
    /// </summary>
    public class PanelServer : LoopbackServer
    {
        private const int RequestWaitMicroseconds = 2000000;
        private readonly ICrcService _crcService;
        private readonly int _requestedPort;

        public PanelState State { get; }
        public int Port { get; private set; }
        /// <summary>
        /// When set, monitor frames are encrypted with the key the app derives from the firmware code.
        /// </summary>
        public string MonitorKey { get; set; }

        public PanelServer(PanelState state, ICrcService crcService, int port = 47001)
        {
            State = state;
            _crcService = crcService;
            _requestedPort = port;
        }

        public PanelServer Start()
        {
            _stop = new CancellationTokenSource();
            Port = Listen(_requestedPort, "panel", client =>
            {
                if (client.Client.Poll(RequestWaitMicroseconds, SelectMode.SelectRead)) ServeConfiguration(client);
                else ServeMonitor(client);
            });
            Log($"Panel {State.Type} listening on 127.0.0.1:{Port} (SNAP requests; the monitor stream where none come)");
            return this;
        }

        private void ServeConfiguration(TcpClient client)
        {
            client.NoDelay = true;
            var stream = client.GetStream();
            var session = new SnapSession(State);
            var buffer = new List<byte>();
            var read = new byte[1024];
            Log("SNAP connection opened");
            while (!_stop.IsCancellationRequested)
            {
                int count = stream.Read(read, 0, read.Length);
                if (count <= 0)
                {
                    break;
                }
                buffer.AddRange(read.Take(count));

                SnapFrame frame;
                while ((frame = SnapFrame.TryTake(buffer, _crcService)) != null)
                {
                    byte[] reply = Answer(frame, session);
                    if (reply != null)
                    {
                        stream.Write(reply, 0, reply.Length);
                        stream.Flush();
                    }
                }
            }
            Log("SNAP connection closed");
        }

        /// <summary>
        /// Frames for the MiniProg address carry no request for the panel; a frame with a bad
        /// CRC is refused with an empty NAK frame.
        /// </summary>
        private byte[] Answer(SnapFrame frame, SnapSession session)
        {
            if (frame.Destination != SnapFrame.PanelAddress)
            {
                Log($"Frame for address {frame.Destination} ({frame.Data.Length} bytes) taken by the MiniProg");
                return null;
            }
            if (!frame.CrcCorrect)
            {
                Log("Frame with a wrong CRC refused");
                return SnapFrame.Build(new byte[0], true, _crcService);
            }

            byte[] reply;
            try
            {
                reply = session.Handle(frame.Data);
            }
            catch (Exception ex)
            {
                Log($"Request {Describe(frame.Data)} not understood: {ex.Message}");
                return SnapFrame.Build(new byte[0], true, _crcService);
            }
            Log($"{Describe(frame.Data)} -> {(reply == null ? "(no reply)" : Describe(reply))}");
            return reply == null ? null : SnapFrame.Build(reply, false, _crcService);
        }

        private static string Describe(byte[] data)
        {
            var text = new string(data.Take(24).Select(b => b >= 0x20 && b < 0x7F ? (char)b : '.').ToArray());
            return text.TrimEnd('.') + (data.Length > 24 ? "…" : string.Empty);
        }

        /// <summary>
        /// The monitor starts with the Desc frame and then carries every event the panel logs, and
        /// its status reports a second after the start and every 3 s.
        /// The app never writes to the monitor's connection.
        /// </summary>
        private void ServeMonitor(TcpClient client)
        {
            client.NoDelay = true;
            var stream = client.GetStream();
            var sent = new AutoResetEvent(false);
            var queue = new Queue<byte[]>();
            Action<byte[]> listener = frame =>
            {
                lock (queue)
                {
                    queue.Enqueue(frame);
                }
                sent.Set();
            };

            Log("Monitor connection opened");
            State.AddEventListener(listener);
            try
            {
                Send(stream, State.DescFrame());
                var nextStatus = DateTime.Now.AddSeconds(1);
                while (!_stop.IsCancellationRequested && client.Connected)
                {
                    sent.WaitOne(500);
                    if (DateTime.Now >= nextStatus)
                    {
                        State.StatusFrames().ForEach(frame => Send(stream, frame));
                        nextStatus = DateTime.Now.AddSeconds(3);
                    }
                    while (true)
                    {
                        byte[] frame;
                        lock (queue)
                        {
                            if (queue.Count == 0)
                            {
                                break;
                            }
                            frame = queue.Dequeue();
                        }
                        Send(stream, frame);
                    }
                }
            }
            finally
            {
                State.RemoveEventListener(listener);
                Log("Monitor connection closed");
            }
        }

        private void Send(NetworkStream stream, byte[] frame)
        {
            var tea = new TEA { Key = MonitorKey };
            byte[] data = tea.Encrypt(new byte[] { 0x5A, 0xA5 }.Concat(frame).ToArray());
            byte[] wire = data.Select(Converters.Reverse).ToArray();
            stream.Write(wire, 0, wire.Length);
            stream.Flush();
        }
    }
}
