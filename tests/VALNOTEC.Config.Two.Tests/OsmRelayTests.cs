/*
 * Drives the app's panel jobs end to end by tapping and typing on its Android views, against a
 * local relay server that serves a per-test PanelState, and then checks the outcome in that state
 * or in the app's data context. The constructor gives each test a new panel serial number and
 * relay password, starts the relay, and adds an OSM connection through Connection settings so that
 * later menu jobs go over it. Dispose stops the relay. Each test opens a job with RunMenuItem and
 * answers the password and data prompts either one at a time (Prompt, Answer) or in a loop
 * (AnswerPromptsUntil) until a condition holds. Reads and writes of the panel's map are made under
 * a lock on the state. A second class checks that the response parser stops working once a read
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Widget;
using Application.Core.DataContext;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.Models;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Services.OsmCommandClient;
using Application.Core.Utils;
using Google.Android.Material.Snackbar;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters;
using Panel;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Android.Views;
using VALNOTEC.Config.Two.Core.ViewModels;
using Xunit;
using static VALNOTEC.Config.Two.Tests.BluetoothJobsTests;
using AndroidResource = VALNOTEC.Config.Two.Android.Resource;

namespace VALNOTEC.Config.Two.Tests
{
    /// <summary>
    /// The panel jobs over the OSM relay, from the app's start as a new user runs them: the OSM connection added in
    /// Connection settings, each job from the right menu, the prompts (OSM password, OSM data) answered as they come,
    /// all by tapping and typing on the views. The stand-in relay (in front of the stand-in panel) listens on a local port.
    /// </summary>
    [Collection("App")]
    public class OsmRelayTests : IDisposable
    {
        /// <summary>
        /// Passed to the relay and also typed as the connection's analyzer name, so the two agree.
        /// </summary>
        private const string Analyzer = "service-desk";
        /// <summary>
        /// Set as the panel's admin code and typed into each OSM data prompt.
        /// </summary>
        private const string Code = "2468";
        /// <summary>
        /// Shared by all instances. Interlocked.Increment hands each test a distinct serial, so the
        /// first one gets 0x00C30001.
        /// </summary>
        private static uint _nextSerial = 0x00C30000;

        private readonly AppFixture _app;
        private readonly MainViewModel _main;
        private readonly IDataContext _context;
        private readonly MemoryMapService _memoryMapService;
        private readonly PanelState _state;
        private readonly OsmRelayServer _relay;
        // A password of its own for each relay, so the one the app keeps from an earlier test is refused as a wrong one.
        private readonly string _password;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own panel, relay and
        /// connection, while the App collection shares one AppFixture among them.
        /// </summary>
        public OsmRelayTests(AppFixture app)
        {
            _app = app;
            _main = (MainViewModel)((MainView)app.MainView).ViewModel;
            _context = Mvx.IoCProvider.Resolve<IDataContext>();
            var crcService = new CrcService();
            _memoryMapService = new MemoryMapService(new BinarySerializeService(), new CryptographyService(), crcService);

            // The panel starts as a new TALROLOR200NB device whose map the tests read and rewrite
            // below.
            _state = PanelState.NewDevice(DeviceType.TALROLOR200NB, crcService);
            _state.SerialNumber = Interlocked.Increment(ref _nextSerial);
            _state.AdminCode = Code;
            _password = "relay-" + _state.SerialNumber;
            // The connection is given _relay.Port, read after Start, rather than the 0 passed in
            // here.
            _relay = new OsmRelayServer(_state, Analyzer, _password, 0).Start();
            // Has to run after the relay starts, because the connection's name and port are built
            // from _relay.Port.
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
            // Puts 7000 into the delay parameter so that, after the read, the app's copy can be
            // compared against a known value.
            _memoryMapService.SetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(config, 7000u);
            lock (_state)
            {
                // Serializing to the current map length keeps the panel's map the same size.
                _state.SetMap(_memoryMapService.Serialize(config, _state.Map.Length));
            }

            RunMenuItem<ReadConfigurationViewModel>();
            // A wrong password is sent first, so the next prompt must be the wrong-password one.
            Answer(Prompt(Resource.OsmPasswordRequred), "guess");
            Answer(Prompt(Resource.WrongOsmPassword), _password);
            // The order of the values follows the prompt's rows: serial number, admin code, then
            // the device type picked from a list.
            Answer(Prompt(Resource.OsmDataRequired), _state.SerialNumber.ToString(), Code, OsmDeviceType.Ogi);
            // The read counts as done only when the app holds this panel's serial and the read
            // progress dialog has closed.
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
            // Taken before the write, so the wait below ends only on a restart caused by this job.
            int restarts = _state.Restarts;

            RunMenuItem<WriteConfigurationDialogViewModel>();
            var dialog = Screen<WriteConfigurationDialogView>();
            var settingsRow = Row(dialog, Resource.SettingsConfig);
            // Tapping toggles the check box, so the tap is made only when the settings row is not
            // already checked.
            if (!settingsRow.FindViewById<CompoundButton>(AndroidResource.Id.check_box).Checked)
                AppFixture.Tap(settingsRow);
            AppFixture.Tap(dialog, AndroidResource.Id.send);
            // The write is treated as complete once the panel has restarted.
            AnswerPromptsUntil(() => _state.Restarts > restarts);

            // PanelConfig deserializes the panel's own map, so these checks show what actually
            // reached the panel and not the app's copy.
            Assert.Equal(delay + 1000, _memoryMapService.GetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(PanelConfig()).Value);
            Assert.Equal(detection + 60000, _memoryMapService.GetParam<TalrolorTimeToDetectLossOfWirelessDetectors>(PanelConfig()).Value);
        }

        [Fact]
        public void ReadsTheEventsHistory()
        {
            // Three events are queued, which is why the wait below asks for at least three log
            // entries.
            _state.AddEvent(MonitoringEventType.Failure, 1);
            _state.AddEvent(MonitoringEventType.FailureEnd, 1);
            _state.AddEvent(MonitoringEventType.OutputOn, 2);

            RunMenuItem<EventsHistoryAndroidViewModel>();
            var view = Screen<EventsHistoryView>();
            var history = view.ViewModel;
            AppFixture.Tap(view.FindViewById(AndroidResource.Id.btnStartMonitoring));
            AnswerPromptsUntil(() => !history.IsReadingHistory && history.LogEvents?.Count >= 3);
            // Going Up leaves the screen, so the next test starts from the main view.
            AppFixture.Tap(view, global::Android.Resource.Id.Home);
        }

        [Fact]
        public void UpdatesTheFirmware()
        {
            // The image is built by the Bluetooth tests' helper and compared byte for byte with
            // what the panel receives.
            var image = BluetoothPanelJobsTests.Efi2("TALROLOR200NB_MAIN", "2.1.0");
            RunMenuItem<FirmwareUpdateAndroidViewModel>();
            var view = Screen<MobileFirmwareUpdateView>();
            var firmware = view.ViewModel;
            int count = firmware.FirmwareFiles.Count;
            _app.Import(view, AndroidResource.Id.import, "talrolor200nb_2_1_0.efi2", image);
            // A larger list shows the import has been picked up.
            WaitUntil(() => firmware.FirmwareFiles.Count > count);

            var rows = view.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(AndroidResource.Id.configuration_files_recycler_view);
            // Taps the last row, which the test takes to be the file it has just imported.
            AppFixture.Tap(rows.FindViewHolderForAdapterPosition(firmware.FirmwareFiles.Count - 1).ItemView);
            // Finishing on the app side is not enough: the panel must also report that it accepted
            // the firmware.
            AnswerPromptsUntil(() => firmware.IsFinished && _state.FirmwareAccepted);
            Assert.Equal(image, _state.FirmwareImage.ToArray());
            AppFixture.Tap(view, global::Android.Resource.Id.Home);
        }

        /// <summary>
        /// Restore defaults, detection and pairing aren't carried over the relay: the app says so (the Device state
        /// refusal: ScreensTests).
        /// </summary>
        [Fact]
        public void RefusesTheJobsTheRelayDoesNotCarry()
        {
            RunMenuItem<RestoreDefaultsViewModel>();
            CloseInfo(Resource.RestoreDefaultsOsmServerConnectionNotSupported);

            // Only snackbars shown after this count are searched, so a matching text left over
            // from an earlier test cannot satisfy the wait.
            int shown = Snackbar.ShownTexts.Count;
            BluetoothPanelJobsTests.NewConfigurationPage<ZonesAndDevicesViewModel>(_main);
            AppFixture.Tap(WaitFor(() => _app.MainView.FindViewById(AndroidResource.Id.detectButton)));
            WaitUntil(() => Snackbar.ShownTexts.Skip(shown).Contains(Resource.WirelessDeviceDetectionNotSupperted));

            BluetoothPanelJobsTests.NewConfigurationPage<SmartHomeViewModel>(_main);
            AppFixture.Tap(WaitFor(() => _app.MainView.FindViewById(AndroidResource.Id.pair_device)));
            CloseInfo(Resource.SmartActionOsmServerConnectionNotSupported);
        }

        /// <summary>
        /// Connection settings (right menu): Add, the OSM server tile, the relay's name, address, port and analyzer name
        /// typed in each field's editor, Add, Up (which saves).
        /// </summary>
        private void AddAndSelectOsmConnection()
        {
            RunMenuItem<ConnectionSettingsAndroidViewModel>();
            var settingsView = Screen<ConnectionSettingsMobileView>();
            var settings = settingsView.ViewModel;
            AppFixture.Tap(settingsView.FindViewById(AndroidResource.Id.addConnection));
            var addView = Screen<AddConnectionMobileView>();
            AppFixture.Tap(addView.FindViewById(AndroidResource.Id.addConnectionMobileOsmAddImageView));
            var rows = addView.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(AndroidResource.Id.connectionTypes);
            var fields = addView.ViewModel.ConnectionDefinitionGroup;
            // The values line up with the visible text fields in order. Zip stops at the shorter
            // sequence, so any extra visible field is left untouched.
            var values = new[] { "Relay " + _relay.Port, "127.0.0.1", _relay.Port.ToString(), Analyzer };
            foreach (var (field, value) in fields.OfType<TextListItemModel>().Where(f => f.IsVisible).Zip(values))
            {
                // IndexOf runs over the whole group, hidden items included, to find the row's
                // adapter position.
                var editor = TapForDialog(rows.FindViewHolderForAdapterPosition(fields.IndexOf(field)).ItemView);
                editor.FindViewById<EditText>(AndroidResource.Id.textfield_note).Text = value;
                AppFixture.Tap(WithText(editor.Window.DecorView, Resource.Ok));
            }
            AppFixture.Tap(addView, AndroidResource.Id.buttonAdd);
            // The added connection must be the selected one, which is identified by the relay's
            // port.
            WaitUntil(() => settings.ConnectionsGroup.OfType<OsmConnection>().Any(c => c.IsSelected && c.Port == _relay.Port.ToString()));
            AppFixture.Tap(settingsView, global::Android.Resource.Id.Home);
            // Waits until the Connection settings screen is gone, so the next menu tap lands on
            // the main view.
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
            // Remembers prompts already answered, so a dialog still on screen after Retry is not
            // answered a second time.
            var answered = new HashSet<PasswordDialogViewModel>();
            WaitUntil(() =>
            {
                var prompt = Shown<PasswordDialogViewModel>(d => !answered.Contains(d));
                if (prompt != null)
                {
                    answered.Add(prompt);
                    // Both password titles are answered with the right password. Any other prompt
                    // is taken to be the data prompt.
                    if (prompt.Title == Resource.OsmPasswordRequred || prompt.Title == Resource.WrongOsmPassword)
                        Answer(prompt, _password);
                    else
                        Answer(prompt, _state.SerialNumber.ToString(), Code, OsmDeviceType.Ogi);
                }
                // The condition is checked on every pass, including the pass that just answered a
                // prompt.
                return done();
            });
        }

        private static PasswordDialogViewModel Prompt(string title)
        {
            // Blocks until a password dialog with exactly this title appears.
            return WaitFor(() => Shown<PasswordDialogViewModel>(d => d.Title == title));
        }

        /// <summary>
        /// Types the values into the prompt's fields in order (a type is picked from the list the prompt's row opens)
        /// and taps Retry.
        /// </summary>
        private static void Answer(PasswordDialogViewModel prompt, params object[] values)
        {
            var view = WaitFor(() => ViewOf(prompt));
            var rows = view.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(AndroidResource.Id.editGroup);
            for (int i = 0; i < values.Length; i++)
            {
                var row = rows.FindViewHolderForAdapterPosition(i).ItemView;
                // A device type is picked by tapping its description in the list the row opens.
                // Every other value is cast to string, so a value of some other type throws.
                if (values[i] is OsmDeviceType type)
                    AppFixture.Tap(WithText(TapForDialog(row).Window.DecorView, type.EnumDescriptionToString()));
                else
                    (row.FindViewById<TextView>(AndroidResource.Id.inline_text_input_edit_text)
                     ?? row.FindViewById<TextView>(AndroidResource.Id.inline_numeric_value)).Text = (string)values[i];
            }
            AppFixture.Tap(view.FindViewById(AndroidResource.Id.okButton));
        }

        /// <summary>Taps the menu button, then the item's row in the right menu.</summary>
        private void RunMenuItem<T>() where T : class
        {
            // Single throws when the right menu has no item for T or has more than one.
            var item = _main.RightMenuTabs.OfType<MenuItemModel>().Single(i => i.Content is T);
            AppFixture.Tap(_app.MainView, AndroidResource.Id.menu_icon_back);
            var rows = _app.MainView.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(AndroidResource.Id.nav_right_recycler_view_menu);
            AppFixture.Tap(rows.FindViewHolderForAdapterPosition(_main.RightMenuTabs.IndexOf(item)).ItemView);
        }

        /// <summary>The screen of the type once it is on top and laid out (its options menu made).</summary>
        private static T Screen<T>() where T : Activity
        {
            // Also requires the options menu, so a screen that is on top but not yet laid out is
            // not returned.
            return WaitFor(() => MvxAndroidActivityStack.Top is T top && top.OptionsMenu != null ? top : null);
        }

        /// <summary>Taps the view and returns the dialog the tap opened (a field's editor, a list to pick from).</summary>
        private static Dialog TapForDialog(View view)
        {
            // Subscribes to the static DialogShown event only while the tap runs. The result is
            // null if no dialog was shown during the tap, and finally removes the handler even
            // when the tap throws.
            Dialog shown = null;
            EventHandler onShown = (sender, e) => shown = (Dialog)sender;
            Dialog.DialogShown += onShown;
            try
            {
                AppFixture.Tap(view);
            }
            finally
            {
                Dialog.DialogShown -= onShown;
            }
            return shown;
        }

        /// <summary>The first visible view of the tree showing the text.</summary>
        private static TextView WithText(View view, string text)
        {
            // Returns null for a hidden view, so its whole subtree is skipped.
            if (view.Visibility != ViewStates.Visible)
                return null;
            if (view is TextView textView && textView.Text == text)
                return textView;
            var group = view as ViewGroup;
            // Searches depth first in child order and returns the first match. A view that is not
            // a ViewGroup has no children.
            return Enumerable.Range(0, group?.ChildCount ?? 0).Select(i => WithText(group.GetChildAt(i), text)).FirstOrDefault(v => v != null);
        }

        /// <summary>The list row (the one the user taps) showing the text on the screen.</summary>
        private static View Row(Activity screen, string text)
        {
            View row = WaitFor(() => WithText(screen.Window.DecorView, text));
            // Climbs the parents until reaching the direct child of a RecyclerView, which is the
            // row the list's tap handling belongs to.
            while (!(row.Parent is AndroidX.RecyclerView.Widget.RecyclerView))
                row = (View)row.Parent;
            return row;
        }

        private static void CloseInfo(string message)
        {
            // Waits for the info dialog carrying this exact message, then closes it with its
            // cancel button.
            AppFixture.Tap(ViewOf(WaitFor(() => Shown<InfoDialogViewModel>(d => d.InfoMessage == message))).FindViewById(AndroidResource.Id.cancelButton));
        }

        private static ProgressDialogViewModel ReadProgressShown()
        {
            return Shown<ProgressDialogViewModel>(d => d.Title == Resource.ReadConfiguration);
        }

        private Application.Core.Domain.MemoryMap.Config PanelConfig()
        {
            lock (_state)
            {
                // Only the first MapLength bytes are deserialized, since Map can be longer than
                // the data it holds.
                return _memoryMapService.Deserialize(_state.Map.Take(_state.MapLength).ToArray());
            }
        }
    }

    /// <summary>
    /// Uses a connection whose every read fails, to check that the parser stops after an I/O error.
    /// </summary>
    public class OsmResponseParserTests
    {
        /// <summary>
        /// A read that fails under the parser (the job's end closing the connection) ends its work: the client's
        /// Terminate, run from the parser's own thread, waits for that before any later OSM job can start.
        /// </summary>
        [Fact]
        public void AFailedReadEndsTheParsersWork()
        {
            var parser = new OsmResponseParser(new ClosedConnection());
            // DataAvailable is true, so the parser tries a read, and the read throws the
            // IOException.
            Assert.Throws<System.IO.IOException>(parser.Parse);
            // IsWorking must be false once Parse has thrown.
            Assert.False(parser.IsWorking);
        }

        /// <summary>
        /// Reports no connection and accepts sends without doing anything. Only Read has an effect,
        /// and it always throws.
        /// </summary>
        private class ClosedConnection : INetConnection
        {
            public bool CanSend => false;
            public bool Connected => false;
            public long Length => 0;
            public bool DataAvailable => true;
            public void Open(OsmDeviceConnection gprs) { }
            public void Send(string data) { }
            public int Read(byte[] buffer, int start, int length) => throw new System.IO.IOException("Connection reset by peer");
            public void Close() { }
        }
    }
}
