/*
 * Reads and writes a panel's configuration over SNAP, in process. The real services are built by
 * hand, without the IoC container, and connected to a PanelServer through a TCP serial adapter.
 * xUnit makes a new instance for each test, so every test gets a fresh EPX400XC panel state with
 * admin code 1234. Dispose stops that panel. Feedback supplies the SNAP code the connection asks
 * for. The right code allows a read, a write and a fresh read; a wrong one makes the read throw
 * WrongCodeException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Exceptions;
using Application.Core.Models;
using Application.Core.Services;
using Application.Core.Tcl;
using DataContext = Application.Core.DataContext.DataContext;
using Panel;
using Xunit;

namespace VALNOTEC.Config.Two.Tests
{
    /// <summary>
    /// Read and write a panel's configuration over SNAP, as the MiniProg connection does, with the
    /// stand-in panel on a local port.
    /// </summary>
    public class SnapPanelTests : IDisposable
    {
        /// <summary>
        /// The panel's admin code; Feedback hands it to the connection when it asks for the SNAP
        /// code.
        /// </summary>
        private const string PanelCode = "1234";
        private readonly PanelServer _panel;
        private readonly MemoryMapService _memoryMapService;
        private readonly SnapConnectionService _connection;

        public SnapPanelTests()
        {
            var crcService = new CrcService();
            var binarySerializeService = new BinarySerializeService();
            // The wireless device service gets a DataContext of its own, not the app's.
            var wirelessDeviceService = new WirelessDeviceService(new DataContext());
            var smartDeviceService = new SmartDeviceService(new ParserService());
            _memoryMapService = new MemoryMapService(binarySerializeService, new CryptographyService(), crcService);
            var deviceService = new DeviceService(wirelessDeviceService, _memoryMapService, binarySerializeService, smartDeviceService);

            var state = PanelState.NewDevice(DeviceType.EPX400XC, crcService);
            state.AdminCode = PanelCode;
            // The server is given port 0, and the adapter below connects to whatever _panel.Port
            // reports.
            _panel = new PanelServer(state, crcService, 0).Start();

            _connection = new SnapConnectionService(
                new SnapService(crcService, deviceService, _memoryMapService),
                deviceService,
                new SocketSerialPortAdapter(_panel.Port),
                wirelessDeviceService,
                new MiniProgConfiguration(),
                crcService,
                smartDeviceService,
                new FirmwareService(),
                binarySerializeService,
                new TclService());
        }

        public void Dispose()
        {
            _panel.Stop();
        }

        [Fact]
        public void ChangedParameterIsReadBackFromThePanel()
        {
            var device = _connection.ReadConfiguration(new ReadMemoryInputModel { ConnectionFeedback = Feedback(PanelCode) });
            // The current value is read first so the change below is relative to it.
            var activation = _memoryMapService.GetParam<TransmitterTimeOfOutputActivation>(device.Config).Value;

            // Adding 7 gives the reread a value it can only hold if the write arrived; for
            // example, 5 becomes 12.
            _memoryMapService.SetParam<TransmitterTimeOfOutputActivation>(device.Config, activation + 7);
            // The write leaves the panel's clock alone.
            _connection.WriteConfiguration(new WriteMemoryInputModel
            {
                Device = device,
                WriteDateTime = false,
                ConnectionFeedback = Feedback(PanelCode)
            });

            // A new read from the panel, not the device object that was changed locally.
            var reread = _connection.ReadConfiguration(new ReadMemoryInputModel { ConnectionFeedback = Feedback(PanelCode) });
            Assert.Equal(DeviceType.EPX400XC, reread.Type);
            Assert.Equal(activation + 7, _memoryMapService.GetParam<TransmitterTimeOfOutputActivation>(reread.Config).Value);
        }

        [Fact]
        public void WrongCodeIsRefused()
        {
            // "9999" is not the panel's admin code "1234", so the read must be refused.
            Assert.Throws<WrongCodeException>(() =>
                _connection.ReadConfiguration(new ReadMemoryInputModel { ConnectionFeedback = Feedback("9999") }));
        }

        /// <summary>
        /// All progress callbacks do nothing. The SNAP code asked for is always the given one, and
        /// every firmware check passes.
        /// </summary>
        private static ConnectionFeedbackModel Feedback(string code)
        {
            return new ConnectionFeedbackModel
            {
                ReceivedMessageFromDevice = () => { },
                ChangeProgressValue = _ => { },
                IsWritingConfiguration = _ => { },
                UpdateStepNumber = _ => { },
                UpdateDeviceSteps = _ => { },
                GetSnapCode = _ => Task.FromResult(code),
                CheckFirmwareVersion = (_, __) => Task.FromResult(true)
            };
        }

        /// <summary>
        /// The settings of a MiniProg link, the Android default; the SNAP jobs ask only for the
        /// connection type.
        /// </summary>
        private class MiniProgConfiguration : IAppConfigurationService
        {
            /// <summary>
            /// Only the connection type matters here. The other members return null or default or
            /// do nothing, and the two OSM parameter members throw.
            /// </summary>
            public ConnectionType GetConnectionType() => ConnectionType.MiniProg;
            public string GetConnectionName() => "127.0.0.1";
            public string GetInformationConnectionName() => "127.0.0.1";
            public OsmDeviceConnection GetOsmConnectionParams() => throw new NotSupportedException();
            public void SetOsmConnectionParams(OsmDeviceConnection osmDeviceConnection) => throw new NotSupportedException();
            public string GetServiceOrInstallerCode(uint serialNumber) => null;
            public void SetServiceOrInstallerCode(uint serialNumber, string code) { }
            public string GetAdminCode() => null;
            public void SetAdminCode(string code) { }
            public object GetConfiguration() => null;
            public void SaveConfiguration() { }
            public void PrepareConfiguration() { }
            public void SetSkipVersion(string number) { }
            public string GetSkipVersion() => null;
            public void SetDependent() { }
            public string GetOsmPassword() => null;
            public void SetOsmPassword(string password) { }
            public string GetOsmSerial() => null;
            public void SetOsmSerial(string password) { }
            public string GetOsmDeviceCode() => null;
            public void SetOsmDeviceCode(string code) { }
            public OsmDeviceType GetOsmDeviceType() => default(OsmDeviceType);
            public void SetOsmDeviceType(OsmDeviceType deviceType) { }
        }
    }
}
