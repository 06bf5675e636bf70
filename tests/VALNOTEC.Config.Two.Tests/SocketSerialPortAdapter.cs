/*
 * Implements the serial port interface over a TcpClient to a loopback port. OpenPort connects and
 * Close drops the client. Read waits, checking every millisecond, until data arrives or
 * ReadTimeout passes, then returns one chunk.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Application.Core.Interfaces;

namespace VALNOTEC.Config.Two.Tests
{
    /// <summary>
    /// Test helper: the serial port reached over TCP on 127.0.0.1, read like the Bluetooth adapter
    /// (Read returns whatever has arrived, up to 256 bytes, or null when nothing came in time).
    /// </summary>
    public class SocketSerialPortAdapter : ISerialPortAdapter
    {
        private readonly int _port;
        private TcpClient _client;

        public SocketSerialPortAdapter(int port)
        {
            _port = port;
        }

        /// <summary>
        /// False before OpenPort and after Close.
        /// </summary>
        public bool IsOpen => _client != null && _client.Connected;
        public bool IsOpening => false;
        public int WriteTimeout { get; set; }
        public int ReadTimeout { get; set; }

        public void OpenPort()
        {
            // NoDelay sends small frames at once instead of holding them for coalescing.
            _client = new TcpClient("127.0.0.1", _port) { NoDelay = true };
        }

        public void Close()
        {
            // Works when never opened; afterwards IsOpen is false.
            _client?.Close();
            _client = null;
        }

        public void Clear()
        {
        }

        public byte[] Read()
        {
            return Read(4096);
        }

        public byte[] Read(int bytesToRead)
        {
            var stream = _client.GetStream();
            // Math.Max makes a zero or negative ReadTimeout still wait 1 ms.
            var deadline = DateTime.Now.AddMilliseconds(Math.Max(ReadTimeout, 1));
            while (!stream.DataAvailable)
            {
                if (DateTime.Now >= deadline)
                {
                    return null;
                }
                Thread.Sleep(1);
            }

            var buffer = new byte[256];
            // A single read, so a longer frame arrives across several calls.
            int count = stream.Read(buffer, 0, buffer.Length);
            return buffer.Take(count).ToArray();
        }

        public void Write(byte[] buffer)
        {
            var stream = _client.GetStream();
            stream.Write(buffer, 0, buffer.Length);
            stream.Flush();
        }
    }
}
