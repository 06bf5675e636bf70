using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.History;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.Exceptions;
using Application.Core.Models;
using Application.Core.Services;
using DataContext = Application.Core.DataContext.DataContext;
using Panel;
using Xunit;

namespace VALNOTEC.Config.Two.Tests
{
    /// <summary>
    /// The panel jobs over the OSM relay, through OsmConnectionService as the program joins it,
    /// with the stand-in relay (in front of the stand-in panel) on a local port.
    /// </summary>
    public class OsmRelayTests : IDisposable
    {
        private const string Analyzer = "service-desk";
        private const string Password = "relay-secret";
        private readonly PanelState _state;
        private readonly OsmRelayServer _relay;
        private readonly MemoryMapService _memoryMapService;
        private readonly OsmSettings _settings;
        private readonly OsmConnectionService _connection;

        public OsmRelayTests()
        {
            var crcService = new CrcService();
            var binarySerializeService = new BinarySerializeService();
            var cryptographyService = new CryptographyService();
            var wirelessDeviceService = new WirelessDeviceService(new DataContext());
            var smartDeviceService = new SmartDeviceService(new ParserService());
            _memoryMapService = new MemoryMapService(binarySerializeService, cryptographyService, crcService);
            var deviceService = new DeviceService(wirelessDeviceService, _memoryMapService, binarySerializeService, smartDeviceService);

            _state = PanelState.NewDevice(DeviceType.TALROLOR200NB, crcService);
            _relay = new OsmRelayServer(_state, Analyzer, Password, 0).Start();

            // What the user typed: the saved connection (address, port, analyzer name) and the
            // session's OSM serial, device code, device type and password.
            _settings = new OsmSettings
            {
                Connection = new OsmDeviceConnection { IP = "127.0.0.1", Port = _relay.Port.ToString(), AnalyzerName = Analyzer },
                Serial = _state.SerialNumber.ToString(),
                DeviceCode = _state.AdminCode,
                DeviceType = OsmDeviceType.CP,
                Password = Password
            };

            _connection = new OsmConnectionService(deviceService, _memoryMapService, wirelessDeviceService,
                new UserService(new DataContext(), crcService, cryptographyService), cryptographyService, _settings,
                new SnapService(crcService, deviceService, _memoryMapService), smartDeviceService, new FirmwareService());
        }

        public void Dispose()
        {
            _relay.Stop();
        }

        [Fact]
        public void ReadsConfigurationAndRefusesWrongPassword()
        {
            var device = _connection.ReadConfiguration(new ReadMemoryInputModel { ConnectionFeedback = Feedback() });

            Assert.Equal(DeviceType.TALROLOR200NB, device.Type);
            Assert.Equal(_state.SerialNumber, device.SerialNumber);
            Assert.Equal(_memoryMapService.Serialize(_memoryMapService.Deserialize(_state.Map.Take(_state.MapLength).ToArray())),
                _memoryMapService.Serialize(device.Config));

            _settings.Password = "guess";
            Assert.Throws<WrongOsmPaswordException>(() =>
                _connection.ReadConfiguration(new ReadMemoryInputModel { ConnectionFeedback = Feedback() }));
        }

        [Fact]
        public void WritesConfigurationAndResetsThePanel()
        {
            var device = _connection.ReadConfiguration(new ReadMemoryInputModel { ConnectionFeedback = Feedback() });
            var delay = _memoryMapService.GetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(device.Config).Value;
            int restarts = _state.Restarts;

            _memoryMapService.SetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(device.Config, delay + 100);
            _connection.WriteConfiguration(new WriteMemoryInputModel { Device = device, ConnectionFeedback = Feedback() });

            var panelConfig = _memoryMapService.Deserialize(_state.Map.Take(_state.MapLength).ToArray());
            Assert.Equal(delay + 100, _memoryMapService.GetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(panelConfig).Value);
            Assert.Equal(restarts + 1, _state.Restarts);
        }

        [Fact]
        public void ReadsEventsHistory()
        {
            _state.AddEvent(MonitoringEventType.ServiceEnd, 1);
            _state.AddEvent(MonitoringEventType.StateBegin, 2);
            _state.AddEvent(MonitoringEventType.ServiceEnd, 3);
            var sectors = new List<HistoryLogicalSector>();

            _connection.ReadEventsHistory(new ReadHistoryInputModel
            {
                ConnectionFeedback = Feedback(),
                OnHistoryInfoReceived = _ => { },
                OnHistorySectorReceived = sector =>
                {
                    sectors.Add(sector);
                    return true;
                }
            });

            Assert.Equal(3, sectors.Where(s => s.PageData != null).Sum(s => s.PageData.HistoryEntries.Count));
        }

        [Fact]
        public void UpdatesFirmware()
        {
            var image = Enumerable.Range(0, 1000).Select(i => (byte)(i * 7)).ToArray();

            _connection.UpdateFirmware(new FirmwareUpdateInputModel
            {
                ConnectionFeedback = Feedback(),
                FirmwareData = image,
                FirmwareCode = _state.FirmwareCode
            });

            Assert.Equal(image, _state.FirmwareImage.ToArray());
            Assert.True(_state.FirmwareAccepted);
        }

        [Fact]
        public void JobsNotOfferedOverOsmAreRefused()
        {
            var input = new WriteMemoryInputModel { ConnectionFeedback = Feedback() };
            Assert.Throws<NotSupportedException>(() => _connection.RestoreDefaults(input));
            Assert.Throws<NotSupportedException>(() => _connection.GetWirelessDeviceSerialNumber(input));
            Assert.Throws<NotSupportedException>(() => _connection.RegisterWirelessDevice(input, null));
            Assert.Throws<NotSupportedException>(() => _connection.WritePairUnpairSmart(input, default));
        }

        private static ConnectionFeedbackModel Feedback()
        {
            return new ConnectionFeedbackModel
            {
                ReceivedMessageFromDevice = () => { },
                ChangeProgressValue = _ => { },
                IsWritingConfiguration = _ => { },
                UpdateStepNumber = _ => { },
                UpdateDeviceSteps = _ => { },
                GetOsmData = _ => Task.FromResult<OsmDataModel>(null),
                GetOsmPassword = () => Task.FromResult<string>(null),
                CheckFirmwareVersion = (_, __) => Task.FromResult(true)
            };
        }

        /// <summary>
        /// The OSM settings as the app's configuration service gives them: address, port and
        /// analyzer name from the saved connection, the rest from the session.
        /// </summary>
        private class OsmSettings : IAppConfigurationService
        {
            public OsmDeviceConnection Connection { get; set; }
            public string Serial { get; set; }
            public string DeviceCode { get; set; }
            public OsmDeviceType DeviceType { get; set; }
            public string Password { get; set; }

            public ConnectionType GetConnectionType() => ConnectionType.OsmServer;
            public string GetConnectionName() => null;
            public string GetInformationConnectionName() => null;
            public OsmDeviceConnection GetOsmConnectionParams() => new OsmDeviceConnection
            {
                ConnectionName = "name",
                DeviceType = DeviceType,
                OsmPassword = Password,
                AccessCode = DeviceCode,
                SerialNumber = Serial,
                IP = Connection.IP,
                Port = Connection.Port,
                AnalyzerName = Connection.AnalyzerName
            };
            public void SetOsmConnectionParams(OsmDeviceConnection osmDeviceConnection) { }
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
            public string GetOsmPassword() => Password;
            public void SetOsmPassword(string password) => Password = password;
            public string GetOsmSerial() => Serial;
            public void SetOsmSerial(string serial) => Serial = serial;
            public string GetOsmDeviceCode() => DeviceCode;
            public void SetOsmDeviceCode(string code) => DeviceCode = code;
            public OsmDeviceType GetOsmDeviceType() => DeviceType;
            public void SetOsmDeviceType(OsmDeviceType deviceType) => DeviceType = deviceType;
        }
    }
}
