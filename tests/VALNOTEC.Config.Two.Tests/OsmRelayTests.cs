using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Application.Core.DataContext;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.Models;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panel;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Android.Views;
using VALNOTEC.Config.Two.Core.ViewModels;
using Xunit;
using static VALNOTEC.Config.Two.Tests.BluetoothJobsTests;

namespace VALNOTEC.Config.Two.Tests
{
    /// <summary>
    /// The panel jobs over the OSM relay, from the app's start as a new user runs them: the OSM connection added in
    /// Connection settings, each job from the right menu, the prompts (OSM password, OSM data) answered as they come.
    /// The stand-in relay (in front of the stand-in panel) listens on a local port.
    /// </summary>
    [Collection("App")]
    public class OsmRelayTests : IDisposable
    {
        private const string Analyzer = "service-desk";
        private const string Code = "2468";
        private static uint _nextSerial = 0x00C30000;

        private readonly MainViewModel _main;
        private readonly IDataContext _context;
        private readonly MemoryMapService _memoryMapService;
        private readonly PanelState _state;
        private readonly OsmRelayServer _relay;
        // A password of its own for each relay, so the one the app keeps from an earlier test is refused as a wrong one.
        private readonly string _password;

        public OsmRelayTests(AppFixture app)
        {
            _main = (MainViewModel)((MainView)app.MainView).ViewModel;
            _context = Mvx.IoCProvider.Resolve<IDataContext>();
            var crcService = new CrcService();
            _memoryMapService = new MemoryMapService(new BinarySerializeService(), new CryptographyService(), crcService);

            _state = PanelState.NewDevice(DeviceType.TALROLOR200NB, crcService);
            _state.SerialNumber = Interlocked.Increment(ref _nextSerial);
            _state.AdminCode = Code;
            _password = "relay-" + _state.SerialNumber;
            _relay = new OsmRelayServer(_state, Analyzer, _password, 0).Start();
            AddAndSelectOsmConnection();
        }

        public void Dispose()
        {
            _relay.Stop();
        }

        [Fact]
        public void ReadsTheConfigurationAfterThePrompts()
        {
            var config = PanelConfig();
            _memoryMapService.SetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(config, 7000u);
            lock (_state)
            {
                _state.SetMap(_memoryMapService.Serialize(config, _state.Map.Length));
            }

            RunMenuItem<ReadConfigurationViewModel>();
            Answer(Prompt(Resource.OsmPasswordRequred), "guess");
            Answer(Prompt(Resource.WrongOsmPassword), _password);
            Answer(Prompt(Resource.OsmDataRequired), _state.SerialNumber.ToString(), Code, OsmDeviceType.Ogi);
            WaitUntil(() => _context.CurrentContext?.SerialNumber == _state.SerialNumber && ReadProgressShown() == null);

            Assert.Equal(DeviceType.TALROLOR200NB, _context.CurrentContext.Type);
            Assert.Equal(7000u, _memoryMapService.GetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(_context.CurrentContext.Config).Value);
        }

        [Fact]
        public void WritesTwoChangedValuesAndResetsThePanel()
        {
            ReadPanel();
            var config = _context.CurrentContext.Config;
            var delay = _memoryMapService.GetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(config).Value;
            var detection = _memoryMapService.GetParam<TalrolorTimeToDetectLossOfWirelessDetectors>(config).Value;
            _memoryMapService.SetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(config, delay + 1000);
            _memoryMapService.SetParam<TalrolorTimeToDetectLossOfWirelessDetectors>(config, detection + 60000);
            int restarts = _state.Restarts;

            RunMenuItem<WriteConfigurationDialogViewModel>();
            var dialog = WaitFor(() => Shown<WriteConfigurationDialogViewModel>(_ => true));
            var parts = dialog.GeneralOptionsGroup.OfType<HeaderListItemModel>().Single().Items.OfType<CheckableListItemModel>().ToList();
            parts.Single(p => p.Text == Resource.SettingsConfig).Checked = true;
            dialog.WriteCommand();
            AnswerPromptsUntil(() => _state.Restarts > restarts);

            Assert.Equal(delay + 1000, _memoryMapService.GetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(PanelConfig()).Value);
            Assert.Equal(detection + 60000, _memoryMapService.GetParam<TalrolorTimeToDetectLossOfWirelessDetectors>(PanelConfig()).Value);
        }

        [Fact]
        public void ReadsTheEventsHistory()
        {
            _state.AddEvent(MonitoringEventType.Failure, 1);
            _state.AddEvent(MonitoringEventType.FailureEnd, 1);
            _state.AddEvent(MonitoringEventType.OutputOn, 2);

            var history = RunMenuItem<EventsHistoryAndroidViewModel>();
            history.StartConnectionCommand();
            AnswerPromptsUntil(() => !history.IsReadingHistory && history.LogEvents?.Count >= 3);
            history.CloseCommand().Wait();
        }

        [Fact]
        public void UpdatesTheFirmware()
        {
            var image = BluetoothPanelJobsTests.Efi2("TALROLOR200NB_MAIN", "2.1.0");
            var firmware = RunMenuItem<FirmwareUpdateAndroidViewModel>();
            firmware.ImportFirmware("talrolor200nb_2_1_0.efi2", image);

            firmware.Open(firmware.FirmwareFiles.Last());
            AnswerPromptsUntil(() => firmware.IsFinished && _state.FirmwareAccepted);
            Assert.Equal(image, _state.FirmwareImage.ToArray());
            firmware.CloseCommand().Wait();
        }

        /// <summary>
        /// Restore defaults, detection and pairing aren't carried over the relay: the app says so (the Device state
        /// refusal: ScreensTests).
        /// </summary>
        [Fact]
        public void RefusesTheJobsTheRelayDoesNotCarry()
        {
            RunMenuItem<RestoreDefaultsViewModel>();
            var info = WaitFor(() => Shown<InfoDialogViewModel>(d => d.InfoMessage == Resource.RestoreDefaultsOsmServerConnectionNotSupported));
            info.CloseCommand().Wait();

            var snackbars = new List<string>();
            using var token = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<SnackBarMessage>(
                m => snackbars.Add(m.SnackBarMessageModel.Message), MvxReference.Strong);
            BluetoothPanelJobsTests.NewConfigurationPage<ZonesAndDevicesViewModel>(_main).DetectDeviceCommand();
            WaitUntil(() => snackbars.Contains(Resource.WirelessDeviceDetectionNotSupperted));

            BluetoothPanelJobsTests.NewConfigurationPage<SmartHomeViewModel>(_main).SmartHomeDevicesViewModel.PairDeviceCommand();
            info = WaitFor(() => Shown<InfoDialogViewModel>(d => d.InfoMessage == Resource.SmartActionOsmServerConnectionNotSupported));
            info.CloseCommand().Wait();
        }

        /// <summary>
        /// Connection settings (right menu): Add, OSM server, the relay's address, port and analyzer name, add, save.
        /// </summary>
        private void AddAndSelectOsmConnection()
        {
            var settings = RunMenuItem<ConnectionSettingsAndroidViewModel>();
            settings.AddConnectionCommand();
            var add = WaitFor(() => Shown<AddConnectionAndroidViewModel>(_ => true));
            add.OsmServerSelectedCommand();
            var fields = add.ConnectionDefinitionGroup.OfType<TextListItemModel>().Where(f => f.IsVisible).ToList();
            fields[0].Value = "Relay " + _relay.Port;
            fields[1].Value = "127.0.0.1";
            fields[2].Value = _relay.Port.ToString();
            fields[3].Value = Analyzer;
            add.AddConnectionCommand();
            WaitUntil(() => settings.ConnectionsGroup.OfType<OsmConnection>().Any(c => c.IsSelected && c.Port == _relay.Port.ToString()));
            settings.SaveConfigurationCommand();
            WaitUntil(() => Shown<ConnectionSettingsAndroidViewModel>(_ => true) == null);
        }

        private void ReadPanel()
        {
            RunMenuItem<ReadConfigurationViewModel>();
            AnswerPromptsUntil(() => _context.CurrentContext?.SerialNumber == _state.SerialNumber && ReadProgressShown() == null);
        }

        /// <summary>
        /// Answers each prompt the job shows, as the user does: the OSM password, the OSM data.
        /// </summary>
        private void AnswerPromptsUntil(Func<bool> done)
        {
            var answered = new HashSet<PasswordDialogViewModel>();
            WaitUntil(() =>
            {
                var prompt = Shown<PasswordDialogViewModel>(d => !answered.Contains(d));
                if (prompt != null)
                {
                    answered.Add(prompt);
                    if (prompt.Title == Resource.OsmPasswordRequred || prompt.Title == Resource.WrongOsmPassword)
                        Answer(prompt, _password);
                    else
                        Answer(prompt, _state.SerialNumber.ToString(), Code, OsmDeviceType.Ogi);
                }
                return done();
            });
        }

        private static PasswordDialogViewModel Prompt(string title)
        {
            return WaitFor(() => Shown<PasswordDialogViewModel>(d => d.Title == title));
        }

        /// <summary>
        /// Types the values into the prompt's fields in order (a type is chosen from the ones the prompt offers) and
        /// confirms. The dialog's OK button isn't wired to its command yet (issue 17): its view model's command runs.
        /// </summary>
        private static void Answer(PasswordDialogViewModel prompt, params object[] values)
        {
            var fields = prompt.GeneralGroup.ToList();
            for (int i = 0; i < values.Length; i++)
            {
                switch (fields[i])
                {
                    case PasswordTextListItemModel code: code.Value = (string)values[i]; break;
                    case TextListItemModel text: text.Value = (string)values[i]; break;
                    case ComboBoxListItemModel list: list.SelectedItem = list.ComboBoxItems.Single(values[i].Equals); break;
                }
            }
            prompt.RetryCommand();
        }

        private T RunMenuItem<T>() where T : class
        {
            var item = _main.RightMenuTabs.OfType<MenuItemModel>().Single(i => i.Content is T);
            _main.SetContentCommand(item);
            return (T)(object)item.Content;
        }

        private static ProgressDialogViewModel ReadProgressShown()
        {
            return Shown<ProgressDialogViewModel>(d => d.Title == Resource.ReadConfiguration);
        }

        private Application.Core.Domain.MemoryMap.Config PanelConfig()
        {
            lock (_state)
            {
                return _memoryMapService.Deserialize(_state.Map.Take(_state.MapLength).ToArray());
            }
        }
    }
}
