// Stand-in for the OSM relay server ("Online Service Manager"): the TCP side that takes the app's XML session.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Application.Core.Domain.Connection;

namespace Panel
{
    /// <summary>
    /// Listens on 127.0.0.1 for the XML session the app's OsmCommandClient opens
    /// (&lt;xml_al&gt; ... &lt;packet&gt;&lt;msg .../&gt;&lt;/packet&gt; ... &lt;/xml_al&gt;) and answers
    /// every packet with one packet, relaying device commands to the panel kept in PanelState,
    /// the same memory the SNAP stand-in serves. Port 0 picks a free port.
    /// </summary>
    public class OsmRelayServer : LoopbackServer
    {
        private readonly int _requestedPort;

        public PanelState State { get; }
        public int Port { get; private set; }

        /// <summary>
        /// The analyzer (account) name and its password; with no password the relay asks for no
        /// authentication.
        /// </summary>
        public string AnalyzerName { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// How the panel is registered on the relay: the connector it reaches the relay through,
        /// its OSM type (one the app's OSM-data prompt offers) and the access code the relay keeps
        /// for it (editDevice changes it).
        /// </summary>
        public string ConnectorName { get; set; } = "GPRS";
        public OsmDeviceType DeviceType { get; set; } = OsmDeviceType.Ogi;
        public string AccessCode { get; set; }
        public string Key { get; set; } = string.Empty;
        public string SmsKey { get; set; } = string.Empty;
        public DateTime ConnectTime { get; } = DateTime.Now;

        public OsmRelayServer(PanelState state, string analyzerName, string password, int port = 47010)
        {
            State = state;
            AnalyzerName = analyzerName;
            Password = password;
            AccessCode = state.AdminCode;
            _requestedPort = port;
        }

        public OsmRelayServer Start()
        {
            _stop = new CancellationTokenSource();
            Port = Listen(_requestedPort, "osm-relay", Serve);
            Log($"OSM relay listening on 127.0.0.1:{Port} for {DeviceType} {State.SerialNumber} on connector {ConnectorName}");
            return this;
        }

        /// <summary>
        /// Takes the text as it comes, answers each complete packet in order and ends the session
        /// at &lt;/xml_al&gt;.
        /// </summary>
        private void Serve(TcpClient client)
        {
            client.NoDelay = true;
            var stream = client.GetStream();
            var session = new OsmRelaySession(this);
            var text = new StringBuilder();
            var decoder = Encoding.UTF8.GetDecoder();
            var read = new byte[4096];
            var chars = new char[4096];
            Log("OSM session opened");
            while (!_stop.IsCancellationRequested)
            {
                int count = stream.Read(read, 0, read.Length);
                if (count <= 0)
                {
                    break;
                }
                int charCount = decoder.GetChars(read, 0, count, chars, 0);
                text.Append(chars, 0, charCount);

                string pending = text.ToString();
                int consumed = 0;
                bool ended = false;
                while (true)
                {
                    int start = pending.IndexOf("<packet", consumed, StringComparison.Ordinal);
                    int close = pending.IndexOf("</xml_al>", consumed, StringComparison.Ordinal);
                    if (close >= 0 && (start < 0 || close < start))
                    {
                        ended = true;
                        break;
                    }
                    int end = start < 0 ? -1 : pending.IndexOf("</packet>", start, StringComparison.Ordinal);
                    if (end < 0)
                    {
                        break;
                    }
                    end += "</packet>".Length;
                    string reply = session.Answer(pending.Substring(start, end - start));
                    consumed = end;
                    if (reply != null)
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(reply);
                        stream.Write(bytes, 0, bytes.Length);
                        stream.Flush();
                    }
                }
                text.Remove(0, consumed);
                if (ended)
                {
                    break;
                }
            }
            session.End();
            Log("OSM session closed");
        }
    }
}
