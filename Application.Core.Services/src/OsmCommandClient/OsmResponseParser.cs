using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

namespace Application.Core.Services.OsmCommandClient {
    // --------------------------------------------------------------------

    public class OsmResponseParser {

        private const string StartTag = "<packet ";
        private const string EndTag = "</packet>";
        private const int BufferSize = 2048;

        private INetConnection _transport;
        private byte[] _buffer;

        // --------------------------------------------------------------------

        public Action<OsmPacket> OnResponseReceivedEvent {
            get;
            set;
        }

        public bool Terminate {
            get;
            set;
        }

        public bool IsWorking {
            get;
            private set;
        }


        // --------------------------------------------------------------------

        /// <summary>
        /// Initializes parser with connection instance
        /// </summary>
        /// <param name="transport">transport instance</param>
        public OsmResponseParser( INetConnection transport ) {
            _transport = transport;
            Terminate = false;
            IsWorking = false;
        }

        /// <summary>
        /// Parse buffer in separate thread
        /// </summary>
        public void Parse() {
            // A read that fails (the connection closed under it) ends the work too, so a Terminate run from the
            // parser's own thread doesn't wait for it.
            try {
                ParseBuffer();
            } finally {
                IsWorking = false;
            }
        }

        private void ParseBuffer() {
            // The byte buffer is reused for every read, and decoded text accumulates in the local
            // string until a complete packet list arrives.
            _buffer = new byte[BufferSize];
            Decoder decoder = Encoding.UTF8.GetDecoder();
            string buffer = "";
            IsWorking = true;
            int minBufferLength = EndTag.Length;
            // The loop polls every 20 ms while no data is available and exits when Terminate is
            // set or when a read returns zero bytes.
            while(!Terminate) {

                if(_transport.DataAvailable) {
                    int rd = _transport.Read(_buffer, 0, BufferSize);

                    if(rd > 0) {
                        //append send buffer to response buffer
                        char[] chars = new char[decoder.GetCharCount(_buffer, 0, rd)];
                        string buf = new string(chars, 0, decoder.GetChars(_buffer, 0, rd, chars, 0));
                        // The decoder keeps state between reads, so a multi-byte UTF-8 character
                        // split across two reads is decoded correctly.
                        buffer += buf;

                        // check EndTag condition
                        if(buf.Length > 0 && buf[buf.Length-1] == '>' && buffer.Length > minBufferLength && buffer.EndsWith(EndTag)) {

                            // search from start (garbage removing)
                            int iStart = buffer.IndexOf(StartTag);
                            // If no start tag is found, the text is kept and later chunks keep
                            // appending to it, so parsing is retried once a later chunk again ends
                            // with the end tag.
                            if(iStart > -1) {
                                // remove garbage if original xml is endless
                                if(iStart > 0) {
                                    // Text before the first start tag is dropped so that
                                    // deserialization begins at a packet element.
                                    buffer = buffer.Substring(iStart);
                                }

                                // we got valid messages, parsing and callback testing
                                try {
                                    // A parse failure is swallowed and the accumulated text is
                                    // still discarded, so one bad batch does not block later
                                    // packets.
                                    OsmResponseList xml = OsmResponseList.Deserialize(buffer);
                                    foreach(OsmPacket osm in xml.OsmPacketsList) {
                                        // The callback must be assigned before Parse runs; a null
                                        // handler throws here, and that exception is swallowed by
                                        // the catch below.
                                        OnResponseReceivedEvent(osm);
                                    }
                                } catch(Exception) {
                                    // invalid package
                                }

                                // init buffer for new package
                                buffer = "";
                            }
                        }
                    } else {
                        // A zero-byte read is treated as the end of the stream, so the parser
                        // stops and reports that it is no longer working.
                        IsWorking = false;
                        return;
                    }

                } else {
                    Thread.Sleep(20);
                }
            }
            IsWorking = false;
        }
    }
}
