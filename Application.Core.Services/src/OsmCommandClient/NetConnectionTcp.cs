using Application.Core.Domain.Connection;
using Application.Core.Utils;
using NLog;
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;

namespace Application.Core.Services.OsmCommandClient {
    /// <summary>
    /// Implementation of transport layer for TCP
    /// </summary>
    public class NetConnectionTcp : INetConnection {
        #region Private Fields

        // --------------------------------------------------------------------

        private TcpClient _client;
        private StreamWriter _writer;
        private NetworkStream _stream;

        private readonly Logger _logger;
        // --------------------------------------------------------------------
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of class NetConnectionTcp
        /// </summary>
        public NetConnectionTcp() {
            _logger = LogManager.GetCurrentClassLogger();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Open transport connection
        /// </summary>
        /// <param name="gprs">connection with address and port</param>
        public void Open(OsmDeviceConnection gprs) {
            bool ok = false;
            Exception ex = null;
            try {
                _client = new TcpClient(gprs.IP, gprs.PortInt);
                // Sends time out after 5 s, and blocking reads after 120 s.
                _client.SendTimeout = 5000;
                _client.ReceiveTimeout = 120000;
                _client.NoDelay = true;
                // The very small receive buffer is a socket option only; reads still take up to
                // the caller's length.
                _client.ReceiveBufferSize = 10;
                _stream = _client.GetStream();
                _writer = new StreamWriter(_stream);
                ok = true;
            } catch(Exception exception) {
                ex = exception;
            }

            if (!ok) {
                // The original exception is rethrown after the catch, which resets its stack trace
                // to this line.
                throw ex;
            }

        }
        #endregion

        #region INetConnection

        /// <summary>
        /// Is connection operable
        /// </summary>
        public bool CanSend { get { return _writer != null; } }

        /// <summary>
        /// Is there open connection
        /// </summary>
        public bool Connected {
            get {
                return _client?.Connected ?? false;
            }
        }

        /// <summary>
        /// Number of bytes
        /// </summary>
        public long Length {
            get { return _client.Available; }
        }

        
        /// <summary>
        /// Send osm command
        /// </summary>
        /// <param name="data"></param>
        public void Send(string data) {
            _logger.Info("Send: " + data);
            // Writes are skipped without error when the connection is not open or has been closed.
            _writer?.Write(data);
            _writer?.Flush();
        }

        /// <summary>
        /// Can read data from connection
        /// </summary>
        public bool DataAvailable {
            get {
                //check if available
                if (_stream == null) {
                    return false;
                }

                return _stream.DataAvailable;
            }
        }

        /// <summary>
        /// Read data for OsmResponseParser
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="start"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public int Read(byte[] buffer, int start, int length) {
            int op = _stream.Read(buffer, start, length);
            // The whole buffer is logged, not just the op bytes, so stale bytes from earlier reads
            // can appear in the log.
            _logger.Info("Read: " + buffer.ToUTF8String());
            return op;
        }

        /// <summary>
        /// Close an connection
        /// </summary>
        public void Close() {
            try {
                _writer?.Dispose();
            }
            catch (Exception) {
            // ignore
            }
            finally {
                _writer = null;
            }
            try {
                _stream?.Dispose();
            }
            catch (Exception) {
            // ignore
            }
            finally {
                _stream = null;
            }
            try {
                _client?.Close();
            }
            catch (Exception) {
            // ignore
            }
            finally {
                _client = null;
            }

        }
        #endregion
    }
}
