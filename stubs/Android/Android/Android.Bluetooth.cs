// Stand-in for Android (host): Android.Bluetooth. Bonded devices come from a setting and an RFCOMM (SPP) socket is a
// TCP connection to 127.0.0.1 (e.g. to the panel stand-in):
//   ANDROID_STUB_BT_DEVICES    "name=address;name=address" bonded devices (default: none)
//   ANDROID_STUB_BT_PORT       TCP port every SPP socket connects to (default 20001): the device's one serial link
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using Android.OS;
using Android.Runtime;
using Java.Util;

namespace Android.Bluetooth
{
    public enum Bond
    {
        None = 10,
        Bonding = 11,
        Bonded = 12
    }

    public enum State
    {
        Off = 10,
        TurningOn = 11,
        On = 12,
        TurningOff = 13
    }

    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";
        public const string ActionDiscoveryStarted = "android.bluetooth.adapter.action.DISCOVERY_STARTED";
        public const string ActionDiscoveryFinished = "android.bluetooth.adapter.action.DISCOVERY_FINISHED";

        /// <summary>
        /// The adapter is never null here, unlike Android, whose DefaultAdapter is null on a device
        /// without Bluetooth.
        /// </summary>
        private static readonly BluetoothAdapter Instance = new BluetoothAdapter();

        private BluetoothAdapter()
        {
        }

        /// <summary>The one adapter of the device (disposing the returned wrapper keeps it usable, as on Android).</summary>
        public static BluetoothAdapter DefaultAdapter => Instance;

        public bool IsEnabled { get; private set; } = true;
        public bool IsDiscovering { get; private set; }
        public State State => IsEnabled ? State.On : State.Off;

        /// <summary>Bonded devices from ANDROID_STUB_BT_DEVICES ("name=address;...").</summary>
        public ICollection<BluetoothDevice> BondedDevices => ReadDevices().ToList();

        /// <summary>
        /// Enable sets the state to On at once and Disable sets it to Off at once, while Android
        /// only starts the change and passes through TurningOn or TurningOff, states this stub
        /// never reports.
        /// </summary>
        public bool Enable()
        {
            IsEnabled = true;
            return true;
        }

        public bool Disable()
        {
            IsEnabled = false;
            return true;
        }

        /// <summary>
        /// Discovery here finds nothing and sends no broadcasts. It stays on until CancelDiscovery,
        /// whereas Android's discovery ends by itself and broadcasts found devices and
        /// DISCOVERY_FINISHED.
        /// </summary>
        public bool StartDiscovery()
        {
            IsDiscovering = IsEnabled;
            return IsEnabled;
        }

        public bool CancelDiscovery()
        {
            IsDiscovering = false;
            return true;
        }

        /// <summary>
        /// Any address string is accepted, unlike Android, which throws for a string that is not a
        /// valid hardware address.
        /// </summary>
        public BluetoothDevice GetRemoteDevice(string address)
        {
            var bonded = ReadDevices().FirstOrDefault(d => string.Equals(d.Address, address, StringComparison.OrdinalIgnoreCase));
            return bonded ?? new BluetoothDevice(null, address, Bond.None);
        }

        private static IEnumerable<BluetoothDevice> ReadDevices()
        {
            var setting = Environment.GetEnvironmentVariable("ANDROID_STUB_BT_DEVICES");
            if (string.IsNullOrWhiteSpace(setting))
                yield break;
            foreach (var entry in setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var separator = entry.LastIndexOf('=');
                if (separator <= 0)
                    continue;
                yield return new BluetoothDevice(entry.Substring(0, separator).Trim(), entry.Substring(separator + 1).Trim(), Bond.Bonded);
            }
        }

        protected override void Dispose(bool disposing)
        {
        }
    }

    public sealed class BluetoothDevice : Java.Lang.Object, IParcelable
    {
        public const string ActionFound = "android.bluetooth.device.action.FOUND";
        public const string ExtraDevice = "android.bluetooth.device.extra.DEVICE";

        internal BluetoothDevice(string name, string address, Bond bondState)
        {
            Name = name;
            Address = address;
            BondState = bondState;
        }

        public string Name { get; }
        public string Address { get; }
        public Bond BondState { get; }

        /// <summary>
        /// The UUID is ignored, so every socket, secure or insecure, reaches the same port.
        /// </summary>
        public BluetoothSocket CreateRfcommSocketToServiceRecord(UUID uuid) => new BluetoothSocket(this, uuid);

        public BluetoothSocket CreateInsecureRfcommSocketToServiceRecord(UUID uuid) => new BluetoothSocket(this, uuid);

        public override string ToString() => Address;
    }

    /// <summary>SPP socket = TCP to 127.0.0.1 at ANDROID_STUB_BT_PORT.</summary>
    public sealed class BluetoothSocket : Java.Lang.Object
    {
        private const int DefaultPort = 20001;

        private TcpClient _client;
        private InputStreamInvoker _input;
        private OutputStreamInvoker _output;

        internal BluetoothSocket(BluetoothDevice device, UUID uuid)
        {
            RemoteDevice = device;
            Uuid = uuid;
        }

        public BluetoothDevice RemoteDevice { get; }
        public UUID Uuid { get; }
        public bool IsConnected => _client?.Connected == true;
        public int Port { get; private set; }

        /// <summary>
        /// Before Connect these throw, unlike Android, whose socket hands out its streams at once
        /// and fails only when they are used.
        /// </summary>
        public InputStreamInvoker InputStream => _input ?? throw new Java.IO.IOException("socket not connected");

        public OutputStreamInvoker OutputStream => _output ?? throw new Java.IO.IOException("socket not connected");

        public void Connect()
        {
            int port = ReadPort("ANDROID_STUB_BT_PORT", DefaultPort);
            var client = new TcpClient();
            try
            {
                client.Connect("127.0.0.1", port);
            }
            catch (SocketException e)
            {
                client.Dispose();
                throw new Java.IO.IOException("read failed, socket might closed or timeout: " + e.Message, e);
            }
            client.NoDelay = true;
            var stream = client.GetStream();
            _client = client;
            _input = new InputStreamInvoker(stream);
            _output = new OutputStreamInvoker(stream);
            Port = port;
        }

        public void Close()
        {
            _client?.Close();
            _client = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        private static int ReadPort(string name, int fallback) =>
            int.TryParse(Environment.GetEnvironmentVariable(name), out var port) ? port : fallback;
    }
}

namespace Android.Runtime
{
    /// <summary>The System.IO.Stream face of a Java input stream (here over the socket's network stream).</summary>
    public class InputStreamInvoker : Stream
    {
        private readonly Stream _stream;

        public InputStreamInvoker(Stream stream)
        {
            _stream = stream;
        }

        public override bool CanRead => _stream.CanRead;
        public override bool CanSeek => false;
        public override bool CanWrite => false;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        /// <summary>True when bytes can be read without blocking.</summary>
        public bool IsDataAvailable() => _stream is NetworkStream network ? network.DataAvailable : _stream.CanSeek && _stream.Position < _stream.Length;

        public override int Read(byte[] buffer, int offset, int count) => _stream.Read(buffer, offset, count);
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
    }

    /// <summary>The System.IO.Stream face of a Java output stream.</summary>
    public class OutputStreamInvoker : Stream
    {
        private readonly Stream _stream;

        public OutputStreamInvoker(Stream stream)
        {
            _stream = stream;
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => _stream.CanWrite;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        public override void Write(byte[] buffer, int offset, int count) => _stream.Write(buffer, offset, count);
        public override void Flush() => _stream.Flush();
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
