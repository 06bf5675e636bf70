/*
 * Serves as the IInformationSerialPortAdapter over a Bluetooth RFCOMM socket. OpenPort must run
 * before Read, Write or Clear, since those use _socket directly. OpenPort switches Bluetooth on if
 * needed and finds the device whose address is the configured connection name. It replaces any
 * connected socket and then connects. Read polls until data arrives or about five seconds pass.
 * Clear drains and discards any pending input. Close marks the port closed and closes the socket,
 * logging but not rethrowing a close failure.
 */
using System;
using System.Linq;
using System.Threading;
using Android.Bluetooth;
using Application.Core.Interfaces;
using Application.Core.Services;
using Java.Util;
using NLog;

namespace VALNOTEC.Config.Two.Android.Utils
{
    public class SerialPortAdapter : IInformationSerialPortAdapter
    {
        /// <summary>
        /// The fixed service UUID passed to CreateRfcommSocketToServiceRecord for every connection.
        /// </summary>
        private static readonly UUID MyUuidSecure = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");
        private readonly IAppConfigurationService _appConfigurationService;

        private readonly Logger _logger;
        private BluetoothSocket _socket;

        public SerialPortAdapter(IAppConfigurationService appConfigurationService)
        {
            _appConfigurationService = appConfigurationService;

            _logger = LogManager.GetCurrentClassLogger();
        }

        public bool IsOpen { get; private set; }
        public int WriteTimeout { get; set; }
        public int ReadTimeout { get; set; }
        /// <summary>
        /// There is no separate opening state here; OpenPort blocks until Connect returns.
        /// </summary>
        public bool IsOpening => false;

        public byte[] Read()
        {
            return Read(4096);
        }

        public byte[] Read(int bytesToRead)
        {
            byte[] resultArr = null;

            var countOfWait = 0;
            // Up to 100 polls of 50 ms, about 5 s in all; countOfWait reaching 100 means nothing
            // arrived.
            while (countOfWait < 100 && (!_socket.InputStream.CanRead || !_socket.InputStream.IsDataAvailable()))
            {
                Thread.Sleep(50);
                countOfWait++;
            }

            // On timeout resultArr stays null, so callers get null rather than an empty array.
            if (countOfWait < 100)
            {
                var array = new byte[256];
                var length = _socket.InputStream.Read(array, 0, array.Length);
                // Trims the 256-byte buffer to what was actually read, e.g. 12 bytes read gives a
                // 12-element array.
                resultArr = array.Take(length).ToArray();
            }

            return resultArr;
        }

        public void Write(byte[] buffer)
        {
            _socket.OutputStream.Write(buffer, 0, buffer.Length);
            _socket.OutputStream.Flush();
        }

        public void OpenPort()
        {
            string connectionName = _appConfigurationService.GetConnectionName();
            using (var adapter = BluetoothAdapter.DefaultAdapter)
            {
                if (!adapter.IsEnabled)
                {
                    adapter.Enable();
                    // Enable only requests the switch-on and returns at once. The wait ends after
                    // 200 polls (about 10 s); Connect then fails if it is still off.
                    var countOfWait = 0;
                    while (!adapter.IsEnabled && countOfWait < 200)
                    {
                        Thread.Sleep(50);
                        countOfWait++;
                    }
                }

                // GetRemoteDevice takes a Bluetooth hardware address, so the configured connection
                // name must hold one.
                var device = adapter.GetRemoteDevice(connectionName);

                // An existing connected socket is closed first, with a short pause, before a new
                // one replaces it in _socket.
                if (_socket?.IsConnected == true)
                {
                    _socket.Close();
                    Thread.Sleep(50);
                }

                _socket = device.CreateRfcommSocketToServiceRecord(MyUuidSecure);
            }


            // Runs after the using block has disposed the adapter wrapper; the socket made inside
            // it is still used here. Connect blocks and throws if it fails, in which case IsOpen
            // stays as it was.
            _socket.Connect();
            IsOpen = true;

            _logger.Info("Connected");
        }

        public void Close()
        {
            // Set before closing, so IsOpen reads false even when Close throws.
            IsOpen = false;

            try
            {
                _socket?.Close();
            }
            catch (Exception ex)
            {
                _logger.Warn($"Cannot close socket {ex}");
            }

            _logger.Info("Disconnected");
        }

        public void Clear()
        {
            var length = 0;
            var array = new byte[4096];
            // Reads and discards 4096-byte chunks until no data is available; the bytes are never
            // returned.
            while (_socket.InputStream.CanRead && _socket.InputStream.IsDataAvailable())
            {
                if (!_socket.InputStream.CanRead)
                {
                    continue;
                }

                length = _socket.InputStream.Read(array, 0, array.Length);
            }
        }
    }
}
