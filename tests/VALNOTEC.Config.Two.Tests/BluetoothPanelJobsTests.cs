/*
 * Drives the app end to end against a panel run by PanelServer and reached over a Bluetooth serial
 * link. Each user job (history read, firmware update, monitor, wireless detection, configuration
 * read, smart-device pairing) runs through its view models and screens. StartPanel starts a panel
 * with a fresh serial number and known codes, points the Bluetooth environment variables at its
 * port and saves it as the selected connection. Open and NewConfigurationPage then reach a page
 * through the main view model's menus. Shown finds the app's prompts, AnswerCode answers them, and
 * every asynchronous step is awaited by polling with Wait, which fails the test after a timeout;
 * Dispose closes any firmware page and stops the panel before the next test in the shared
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Android.Bluetooth;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.DataContext;
using Application.Core.Interfaces.SerialPort;
using Application.Core.Services;
using AndroidX.Fragment.App;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using Panel;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Android.Views;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.Domain.Device.Events;
using Application.Core.Domain.Device.TalrolorDevice.Models;
using Xunit;
using AppConfigurationAndroid = VALNOTEC.Config.Two.Android.Models.VALNOTEC.Config.Two.Android.Models.AppConfigurationAndroid;
using Resource = Application.Core.Resources.Resource;
using AndroidResource = VALNOTEC.Config.Two.Android.Resource;

namespace VALNOTEC.Config.Two.Tests
{
    /// <summary>
    /// Panel jobs of the right menu and the smart-home / zones pages over the MiniProg (Bluetooth) link:
    /// the app's SerialPortAdapter opens the stand-in Bluetooth socket, which reaches the stand-in panel.
    /// </summary>
    [Collection("App")]
    public class BluetoothPanelJobsTests : IDisposable
    {
        /// <summary>
        /// Admin code set on every started panel; AnswerCode enters it whenever the app asks for
        /// the panel's code.
        /// </summary>
        private const string PanelCode = "1234";
        /// <summary>
        /// Firmware change code given to the panel; the wrong-code test enters a different value to
        /// get a refusal.
        /// </summary>
        private const string FirmwareCode = "4321";
        /// <summary>
        /// Address published through the bonded-devices variable; StartPanel looks the connection
        /// entry up by it, so repeated tests reuse one entry.
        /// </summary>
        private const string Address = "00:11:22:33:44:B2";
        /// <summary>
        /// Shared by all instances and raised with Interlocked.Increment, which returns the new
        /// value, so the first panel gets 0x00B20001 and each later one the next number.
        /// </summary>
        private static uint _nextSerial = 0x00B20000;

        /// <summary>
        /// Shared app from the collection fixture; its MainView supplies the view model behind
        /// Main, and Home roots the shared-file path.
        /// </summary>
        private readonly AppFixture _app;
        /// <summary>
        /// Set by StartPanel and stopped in Dispose.
        /// </summary>
        private PanelServer _panel;
        /// <summary>
        /// Set only by the firmware tests, so Dispose knows to wait for and close that page.
        /// </summary>
        private FirmwareUpdateAndroidViewModel _firmware;

        public BluetoothPanelJobsTests(AppFixture app)
        {
            _app = app;
        }

        public void Dispose()
        {
            // The firmware page stays open and retries its last file whenever connection settings are saved:
            // leave it as the user does (its Close), so no later test's save runs it against another panel.
            if (_firmware != null)
            {
                // Waiting until InProgress is false keeps Close from running while an update is
                // still talking to the panel.
                Wait(() => !_firmware.InProgress, "firmware update ended");
                _firmware.CloseCommand().Wait();
            }
            // Null-conditional because a test can fail before StartPanel has run.
            _panel?.Stop();
        }

        /// <summary>
        /// Read afresh on each access from the fixture's main view, so it gives the view model
        /// currently bound to it.
        /// </summary>
        private MainViewModel Main => (MainViewModel)((MainView)_app.MainView).ViewModel;

        [Fact]
        public void EventsHistoryIsReadFilteredSavedAndOpenedAgain()
        {
            // Three events are queued, so the read below must return at least three log rows.
            var panel = StartPanel(DeviceType.TALROLOR300W);
            panel.State.AddEvent(MonitoringEventType.Failure, 1);
            panel.State.AddEvent(MonitoringEventType.FailureEnd, 1);
            panel.State.AddEvent(MonitoringEventType.OutputOn, 2);

            var history = Assert.IsType<EventsHistoryAndroidViewModel>(Open<EventsHistoryAndroidViewModel>());
            // Starting the connection makes the app prompt for the panel's code, which is answered
            // with the admin code.
            history.StartConnectionCommand();
            AnswerCode(PanelCode);
            // Waits for both the read to end and the three queued events to be listed.
            Wait(() => !history.IsReadingHistory && history.LogEvents.Count >= 3, "history read");
            // Texts captured now are compared later with the history reopened from file.
            var read = history.LogEvents.Select(e => e.Text).ToList();

            string text = history.LogEvents.First().Text;
            // Filtering by the first row's own text must keep that row and only rows containing
            // the text, compared in lower case; clearing the filter restores the full list before
            // saving.
            history.FilterText = text;
            Assert.NotEmpty(history.FilteredLogEvents);
            Assert.All(history.FilteredLogEvents, e => Assert.Contains(text.ToLower(), e.Text.ToLower()));
            history.FilterText = string.Empty;

            history.SaveCommand();
            var save = Shown<SaveEventsHistoryAndroidViewModel>();
            // Shared as saved: an elg file holds the encrypted events.
            AppFixture.Tap(MvxAndroidActivityStack.Top, AndroidResource.Id.share_item_menu_button);
            // The shared file sits under the fixture's home in shared_history_events, named after
            // the save dialog's file name with an elg extension; decrypting it with AES256Decode
            // must give the same bytes the history prepares for encryption.
            var shared = System.IO.File.ReadAllBytes(System.IO.Path.Combine(_app.Home, "external", "files", "shared_history_events", save.FileName + ".elg"));
            Assert.Equal(history.GetLogBytesForEncryption(), Mvx.IoCProvider.Resolve<ICryptographyService>().AES256Decode(shared));
            save.TrySaveHistoryEvents();
            // After saving, the open dialog lists the saved files; the last one is opened, and
            // CanSaveToFile turning false marks that the history now comes from a file.
            history.OpenCommand();
            var open = Shown<OpenEventsHistoryAndroidViewModel>();
            Wait(() => open.HistoryEventsFiles?.Any() == true, "saved history listed");
            open.Open(open.HistoryEventsFiles.Last());
            Wait(() => !history.CanSaveToFile, "history opened");

            // Same texts in the same order, and the device type restored from the file.
            Assert.Equal(read, history.LogEvents.Select(e => e.Text).ToList());
            Assert.Equal(DeviceType.TALROLOR300W, history.Type);
            history.CloseCommand().Wait();
        }

        /// <summary>
        /// History names come from the events definitions: a type's own changes to a shared details list
        /// stay its own.
        /// </summary>
        [Fact]
        public void EventTypesSharingADetailsListKeepTheirOwnDetails()
        {
            // Type 6 uses the shared Items list but deletes detail 1 for itself; type 7 uses the
            // list unchanged.
            const string xml = "<XmlDeviceEvents><SettingsList /><EventsLists><EventsList Class=\"Event\"><EventTypes>"
                + "<EventType Type=\"6\" Code=\"A\" UseEventDetails=\"Items\"><EventDetails><EventDetail Number=\"1\" Delete=\"true\" /></EventDetails></EventType>"
                + "<EventType Type=\"7\" Code=\"B\" UseEventDetails=\"Items\" /></EventTypes></EventsList></EventsLists>"
                + "<EventDetailsLists><EventDetailsList Name=\"Items\"><EventDetails><EventDetail Number=\"0\" Code=\"X\" /><EventDetail Number=\"1\" Code=\"Y\" /></EventDetails></EventDetailsList></EventDetailsLists></XmlDeviceEvents>";
            var events = new XmlDeviceEvents();
            events.Deserialize(xml, new Talrolor300w());

            // Type 6 ends with X only while type 7 still has X and Y, so the deletion stayed with
            // type 6 and did not alter the shared list.
            Assert.Equal(new[] { "X" }, events.EventsLists[0].EventTypes[0].EventDetails.Select(d => d.Code));
            Assert.Equal(new[] { "X", "Y" }, events.EventsLists[0].EventTypes[1].EventDetails.Select(d => d.Code));
        }

        [Fact]
        public void FirmwareFromAnImportedFileIsTakenByThePanel()
        {
            var panel = StartPanel(DeviceType.TALROLOR300W);
            var firmware = _firmware = Open<FirmwareUpdateAndroidViewModel>();
            // The top activity is the firmware page, whose import button and file rows are used
            // below.
            var view = MvxAndroidActivityStack.Top;
            // The count is taken before each import so the wait can detect the added file.
            var count = firmware.FirmwareFiles.Count;
            _app.Import(view, AndroidResource.Id.import, "talrolor300w_3_2_0.efi2", Efi2("TALROLOR300W_MAIN", "3.2.0"));
            Wait(() => firmware.FirmwareFiles.Count > count, "firmware imported");
            var file = firmware.FirmwareFiles.Last();
            // A name with an underscore suffix is described with that suffix in parentheses; the
            // second import, without a suffix, is described by the bare name.
            Assert.Equal("TALROLOR300W (MAIN)", file.Description);
            count = firmware.FirmwareFiles.Count;
            _app.Import(view, AndroidResource.Id.import, "talrolor300w.efi2", Efi2("TALROLOR300W", "3.2.0"));
            Wait(() => firmware.FirmwareFiles.Count > count, "firmware without a group imported");
            Assert.Equal("TALROLOR300W", firmware.FirmwareFiles.Last().Description);

            // The first imported file's row is found by its index in FirmwareFiles and tapped,
            // which starts the update and prompts for the firmware code.
            var rows = view.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(AndroidResource.Id.configuration_files_recycler_view);
            AppFixture.Tap(rows.FindViewHolderForAdapterPosition(firmware.FirmwareFiles.IndexOf(file)).ItemView);
            AnswerCode(FirmwareCode);
            Wait(() => firmware.IsFinished, "firmware update");

            // Success means the panel's stored version equals the imported version string
            // converted by FirmwareService.ToUint.
            Assert.Equal(new FirmwareService().ToUint("3.2.0"), panel.State.FirmwareVersion);
        }

        [Fact]
        public void WrongFirmwareCodeIsRefused()
        {
            var panel = StartPanel(DeviceType.TALROLOR300W);
            var firmware = _firmware = Open<FirmwareUpdateAndroidViewModel>();
            // Imported straight through the view model instead of through the import button.
            firmware.ImportFirmware("talrolor300w_3_3_0.efi2", Efi2("TALROLOR300W_MAIN", "3.3.0"));

            firmware.Open(firmware.FirmwareFiles.Last());
            // A wrong code; the first dialog is kept so the next prompt can be told apart from it.
            var first = AnswerCode("9999");
            var second = Shown<PasswordDialogViewModel>(d => d != first);

            // The second prompt is a new dialog whose title reports the wrong firmware code.
            Assert.Equal(Resource.WrongFirmwareChangeCode, second.Title);
            // Closing it instead of retrying ends the update with an error, and the panel must
            // hold no firmware image.
            second.CloseCommand();
            Wait(() => firmware.ErrorCaught, "update failed");
            Assert.Empty(panel.State.FirmwareImage);
        }

        [Fact]
        public void ControlPanelShowsTheMonitorStream()
        {
            var panel = StartPanel(DeviceType.TALROLOR300W);
            var monitor = Open<ControlPanelViewModel>();
            try
            {
                // The status page shows the serial number of the panel's Desc frame.
                Wait(() => Shows(panel.State.SerialNumber.ToString()), "serial number on the status page");
                // An event added once the monitor is connected must reach the log view model.
                panel.State.AddEvent(MonitoringEventType.Failure, 1);
                Wait(() => ((ControlPanelLogBaseViewModel)monitor.LogViewModel).LogEvents?.Any() == true, "event in the log");
                // The devices page shows the panel's zones (its status reports) as tiles, the first one numbered 1.
                var zones = MvxAndroidActivityStack.Top.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(AndroidResource.Id.zonesRecyclerView);
                // Polls until the zone list has a first row whose number text is 1.
                Wait(() => zones.ChildCount > 0 && zones.GetChildAt(0).FindViewById<global::Android.Widget.TextView>(AndroidResource.Id.MonitorItemId).Text == "1", "a zone on the devices page");

                Assert.Equal(DeviceType.TALROLOR300W, monitor.StatusViewModel.Type);
                Assert.True(monitor.IsConnectionStarted);
                // The stop button is clicked directly, and the connection flag is already false
                // right after the click.
                MvxAndroidActivityStack.Top.FindViewById(AndroidResource.Id.stop_button).PerformClick();
                Assert.False(monitor.IsConnectionStarted);

                // Started again, the monitor holds the port: detection says the device is occupied and offers Retry.
                AppFixture.Tap(MvxAndroidActivityStack.Top.FindViewById(AndroidResource.Id.start_monitor_button));
                Wait(() => Mvx.IoCProvider.Resolve<ISerialPortChecker>().IsConfigurationPortInUse, "monitor holds the port");
                // Detection is started from a new configuration's zones page while the monitor
                // still holds the port.
                NewConfigurationPage<ZonesAndDevicesViewModel>(Main).DetectDeviceCommand();
                var occupied = Shown<InfoDialogViewModel>(d => d.InfoMessage == Resource.DeviceIsOccupied);
                var detection = Shown<DetectWirelessDeviceDialogViewModel>();
                Assert.False(detection.IsDetecting);
                Assert.True(detection.ShowRetry);
                // Both dialogs are dismissed so neither stays on screen.
                occupied.CloseCommand().Wait();
                detection.CancelCommand();
            }
            finally
            {
                // In finally, so a failed assertion still stops the monitor and releases the port
                // for later tests.
                monitor.StopConnectionCommand();
            }
        }

        [Fact]
        public void DetectedWirelessDeviceJoinsTheZones()
        {
            // Serial number queued as a transmitter in range; the detection dialog must report
            // this same value.
            const uint detector = 0x05000123;
            var panel = StartPanel(DeviceType.TALROLOR300W);
            var zones = NewConfigurationPage<ZonesAndDevicesViewModel>(Main);
            // Every change to the panel state here is made under its lock, since the panel server
            // is running alongside.
            lock (panel.State)
            {
                panel.State.TransmittersInRange.Enqueue(detector);
            }

            zones.DetectDeviceCommand();
            var dialog = Shown<DetectWirelessDeviceDialogViewModel>();
            Wait(() => dialog.IsCorrectDeviceType, "device detected");
            Assert.Equal(detector, dialog.SerialNumber);

            dialog.AddCommand();
            var context = Mvx.IoCProvider.Resolve<IDataContext>();
            // The addition is confirmed through the data context's device list rather than the
            // dialog.
            Wait(() => context.ObservableDevice.AllWirelessDevices.Any(d => d.SerialNumber == detector), "device added");
        }

        [Fact]
        public void ReadKeepsThePanelsApn()
        {
            var panel = StartPanel(DeviceType.TALROLOR300W);
            var memoryMap = Mvx.IoCProvider.Resolve<IMemoryMapService>();
            lock (panel.State)
            {
                // Only the first MapLength bytes hold the configuration; they are decoded, given
                // an APN, and serialized back at the full map length.
                var config = memoryMap.Deserialize(panel.State.Map.Take(panel.State.MapLength).ToArray());
                memoryMap.SetParam<TalrolorPrimaryNameApn>(config, "apn.desk.one");
                panel.State.SetMap(memoryMap.Serialize(config, panel.State.Map.Length));
            }

            Open<ReadConfigurationViewModel>();
            AnswerCode(PanelCode);
            var context = Mvx.IoCProvider.Resolve<IDataContext>();
            // The device snapshot is taken after every page has written its fields back.
            Wait(() => context.DeviceContext?.SerialNumber == panel.State.SerialNumber, "configuration read");
            // WaitIdle ensures the job has released the port before the value is checked.
            WaitIdle();

            // The APN read from the panel must reach the current context's configuration.
            Assert.Equal("apn.desk.one", memoryMap.GetParam<TalrolorPrimaryNameApn>(context.CurrentContext.Config).Value);
        }

        [Fact]
        public void SmartDeviceIsPairedReadAndWritten()
        {
            var panel = StartPanel(DeviceType.TALROLOR300W);
            var smart = NewConfigurationPage<SmartHomeViewModel>(Main).SmartHomeDevicesViewModel;
            lock (panel.State)
            {
                // The wall-plug description is queued as a device in range to be paired.
                panel.State.SmartDevicesInRange.Enqueue(WallPlug);
            }

            smart.PairDeviceCommand();
            AnswerCode(PanelCode);
            Wait(() => SmartDevice(smart) != null, "device paired");
            WaitIdle();
            // The paired device takes its name from the queued description.
            Assert.Equal("Plug", SmartDevice(smart).SmartDevice.Name);

            lock (panel.State)
            {
                // Only the quoted name in the stored description changes, so reading must bring
                // Kitchen into the app.
                panel.State.SnapLDevices[WallPlugSerial] = WallPlug.Replace("n\"Plug\"", "n\"Kitchen\"");
            }
            SmartDevice(smart).ReadDeviceCommand();
            Wait(() => SmartDevice(smart).SmartDevice.Name == "Kitchen", "device read");
            WaitIdle();

            // A name set in the app and written must show up in the description the panel stores.
            SmartDevice(smart).SmartDevice.Name = "Hall";
            SmartDevice(smart).WriteDeviceCommand();
            Wait(() => Stored(panel)?.Contains("n\"Hall\"") == true, "device written");
            // Each job ends with WaitIdle because the app refuses a new job while the port is in
            // use.
            WaitIdle();
        }

        [Fact]
        public void SmartDevicesAreRefreshedAndUnpaired()
        {
            var panel = StartPanel(DeviceType.TALROLOR300W);
            var smart = NewConfigurationPage<SmartHomeViewModel>(Main).SmartHomeDevicesViewModel;
            lock (panel.State)
            {
                // The device is already stored on the panel, so a refresh rather than pairing must
                // list it.
                panel.State.SnapLDevices[WallPlugSerial] = WallPlug;
            }

            smart.RefreshDeviceCommand();
            AnswerCode(PanelCode);
            Wait(() => SmartDevice(smart)?.SmartDevice.Name == "Plug", "devices refreshed");
            WaitIdle();

            lock (panel.State)
            {
                panel.State.SmartDevicesInRange.Enqueue(WallPlug);
            }
            smart.UnpairDeviceCommand();
            // Unpairing must succeed on both sides: the app's list loses the device and the panel
            // has no stored entry.
            Wait(() => SmartDevice(smart) == null && Stored(panel) == null, "device unpaired");
            WaitIdle();
        }

        /// <summary>
        /// Key under which the panel stores the wall-plug description; SmartDevice and Stored look
        /// it up by it.
        /// </summary>
        private const int WallPlugSerial = 10005;
        /// <summary>
        /// Description given to the panel; these tests rely only on its quoted name Plug.
        /// </summary>
        private const string WallPlug = "N2715:CW:M10F:D1000:T600:B0:n\"Plug\"";

        private static SmartDeviceViewModel SmartDevice(SmartHomeDevicesViewModel smart)
        {
            // Null while the list is not built or the device is absent, so waits can poll it.
            return smart.SmartDeviceViewModels?.FirstOrDefault(d => d.SmartDevice.SerialNumber == WallPlugSerial);
        }

        private static string Stored(PanelServer panel)
        {
            lock (panel.State)
            {
                // Null when the panel holds no entry under the serial number, which the unpair
                // test waits for.
                return panel.State.SnapLDevices.TryGetValue(WallPlugSerial, out var device) ? device : null;
            }
        }

        #region The app's side

        /// <summary>
        /// A new blank configuration (the default TALROLOR300W, as at first start) and its left-menu page of the type.
        /// </summary>
        internal static T NewConfigurationPage<T>(MainViewModel main) where T : class
        {
            var context = Mvx.IoCProvider.Resolve<IDataContext>();
            // The current device is remembered so the wait can tell that a new configuration
            // replaced it.
            var before = context.ObservableDevice;
            ((NewConfigurationViewModel)main.RightMenuTabs.OfType<MenuItemModel>().Single(i => i.Content is NewConfigurationViewModel).Content)
                .NewConfigurationCommand(null);
            // The left menu is rebuilt for the new configuration, so the wait also requires an
            // item of the requested page type.
            Wait(() => context.ObservableDevice != before && main.LeftMenuTabs.OfType<MenuItemModel>().Any(i => i.Content is T), "new configuration");
            var item = main.LeftMenuTabs.OfType<MenuItemModel>().First(i => i.Content is T);
            // SetContent with true shows the page; the cast through object lets the
            // class-constrained generic accept the menu content.
            main.SetContent(item, true);
            return (T)(object)item.Content;
        }

        /// <summary>
        /// A panel of the type with its own serial number (so the app asks for its code), bonded as
        /// the selected MiniProg connection, saved the way the connection settings save it.
        /// </summary>
        private PanelServer StartPanel(DeviceType type)
        {
            var crc = new CrcService();
            var state = PanelState.NewDevice(type, crc);
            state.SerialNumber = Interlocked.Increment(ref _nextSerial);
            state.AdminCode = PanelCode;
            state.FirmwareCode = FirmwareCode;
            // Started with port 0; the port actually used is read back from Port for the
            // environment variable.
            _panel = new PanelServer(state, crc, 0).Start();

            // Set before the connection is saved, so the bonded-device lookup below finds the
            // address and connections reach this panel's port.
            Environment.SetEnvironmentVariable("ANDROID_STUB_BT_DEVICES", "MiniProg B2=" + Address);
            Environment.SetEnvironmentVariable("ANDROID_STUB_BT_PORT", _panel.Port.ToString());

            var settings = Mvx.IoCProvider.Resolve<IAppConfigurationService>();
            var configuration = (AppConfigurationAndroid)settings.GetConfiguration();
            // An existing entry with the address is reused, so repeated tests add no duplicate
            // connections.
            var connection = configuration.MiniProgConnections.FirstOrDefault(c => c.BluetoothDeviceInfo?.Address == Address);
            if (connection == null)
            {
                var device = BluetoothAdapter.DefaultAdapter.BondedDevices.Single(d => d.Address == Address);
                connection = new MiniProgConnection
                {
                    Name = device.Name,
                    BluetoothDeviceInfo = new BluetoothDeviceBaseInfo { Name = device.Name, Address = device.Address }
                };
                configuration.MiniProgConnections.Add(connection);
            }
            // The entry is selected by Id together with the connection type, then
            // SaveConfiguration and SetDependent run in that order.
            configuration.ConnectionId = connection.Id;
            configuration.ConnectionType = ConnectionType.MiniProg;
            settings.SaveConfiguration();
            settings.SetDependent();
            return _panel;
        }

        /// <summary>
        /// Picks the right-menu item whose page is of the type, as the menu does.
        /// </summary>
        private T Open<T>() where T : class
        {
            // Single fails the test if the right menu has no page of the type or more than one.
            var item = Main.RightMenuTabs.OfType<MenuItemModel>().Single(i => i.Content is T);
            Main.SetContent(item, true);
            return (T)(object)item.Content;
        }

        /// <summary>
        /// Waits for the app's code prompt and enters the code, as the user does.
        /// </summary>
        private static PasswordDialogViewModel AnswerCode(string code, PasswordDialogViewModel previous = null)
        {
            // previous lets a caller skip a prompt that was already answered.
            var dialog = Shown<PasswordDialogViewModel>(d => d != previous);
            // The code goes into the first password item, and Retry submits it.
            dialog.GeneralGroup.OfType<PasswordTextListItemModel>().First().Value = code;
            dialog.RetryCommand();
            return dialog;
        }

        /// <summary>
        /// The view model of an activity or dialog fragment the presenter shows.
        /// </summary>
        private static T Shown<T>(Func<T, bool> match = null) where T : class
        {
            T found = null;
            Wait(() =>
            {
                try
                {
                    // Activities are searched first, and the last match is taken.
                    found = MvxAndroidActivityStack.Activities.OfType<IMvxAndroidView>().Select(a => a.ViewModel).OfType<T>()
                        .LastOrDefault(v => match == null || match(v));
                    // Fragments are then walked breadth first through each activity's fragment
                    // manager and every child manager, stopping after the manager where a match
                    // was found.
                    var managers = new Queue<FragmentManager>(MvxAndroidActivityStack.Activities.OfType<FragmentActivity>().Select(a => a.SupportFragmentManager));
                    while (managers.Count > 0 && found == null)
                    {
                        foreach (var fragment in managers.Dequeue().Fragments)
                        {
                            if ((fragment as IMvxAndroidView)?.ViewModel is T viewModel && (match == null || match(viewModel)))
                            {
                                found = viewModel;
                            }
                            managers.Enqueue(fragment.ChildFragmentManager);
                        }
                    }
                }
                catch (InvalidOperationException)
                {
                }
                // An InvalidOperationException, as when a collection changes while enumerated,
                // just makes this poll count as not found yet.
                return found != null;
            }, typeof(T).Name + " shown");
            return found;
        }

        /// <summary>
        /// Whether a line of the top screen, as the user sees it, is the text.
        /// </summary>
        private static bool Shows(string text)
        {
            try
            {
                // Describe renders the top screen as text lines; a match needs a whole line equal
                // to the text after trimming.
                return AndroidHost.Program.Describe(MvxAndroidActivityStack.Top).Split('\n').Any(line => line.Trim() == text);
            }
            catch (InvalidOperationException)
            {
                return false; // the view tree changed while it was read
            }
        }

        /// <summary>
        /// A job has ended when it let the configuration port go (the app refuses a new one before).
        /// </summary>
        private static void WaitIdle()
        {
            Wait(() => !Mvx.IoCProvider.Resolve<ISerialPortChecker>().IsConfigurationPortInUse, "port released");
        }

        private static void Wait(Func<bool> done, string what, int seconds = 60)
        {
            // Polls every 50 ms; once the deadline passes with the condition still false, the
            // assertion fails with the description, e.g. "Timed out waiting for port released";
            // the default limit is 60 seconds.
            var until = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < until, "Timed out waiting for " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// An .efi2 image: name (zero-terminated) at byte 32, the version JSON at byte 288, then the code.
        /// </summary>
        internal static byte[] Efi2(string name, string version)
        {
            var image = new byte[2048];
            // A fixed seed of 7 makes the 2048 filler bytes identical every time, so images differ
            // only in name and version.
            new Random(7).NextBytes(image);
            var nameBytes = Encoding.ASCII.GetBytes(name + "\0");
            // Both fields are ASCII with a terminating zero; version 3.2.0 gives {"v":"3.2.0"}
            // followed by a zero byte.
            var info = Encoding.ASCII.GetBytes("{\"v\":\"" + version + "\"}\0");
            Array.Copy(nameBytes, 0, image, 32, nameBytes.Length);
            Array.Copy(info, 0, image, 288, info.Length);
            return image;
        }

        #endregion
    }
}
