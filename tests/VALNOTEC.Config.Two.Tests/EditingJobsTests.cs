/*
 * Drives the running app's view models the way a user's taps would, then checks that the change
 * reaches the saved file. Each test starts a new configuration from the right menu and opens a
 * left-menu area. It changes values through list items, dialogs or views, then saves through the
 * Save dialog. The written file is read back into a device, and its memory-map parameters or its
 * user and device lists are asserted. The app opens views, dialogs and files asynchronously, so
 * the helpers poll: WaitOpened reads the main view model's private update queue, WaitFor and
 * WaitUntil retry every 50 ms for up to ten seconds, and Save polls the fixture's home directory
 * for the new file. FindItem finds a field by its displayed text anywhere in the item trees a view
 * model exposes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using AndroidX.Fragment.App;
using Application.Core.DataContext;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices.MagneticContacts.Models;
using Application.Core.Domain.WirelessDevices.MotionDetectors.Models;
using Application.Core.Domain.WirelessDevices.Sirens.Models;
using Application.Core.Models;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.Monitoring;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Android.Views;
using VALNOTEC.Config.Two.Core.ViewModels;
using VALNOTEC.Config.Two.Core.ViewModels.ConfigurationViewModels;
using Xunit;
using static VALNOTEC.Config.Two.Tests.BluetoothJobsTests;

namespace VALNOTEC.Config.Two.Tests
{
    /// <summary>
    /// Configuration-editing jobs (left menu): a value changed through an area's view model, as its view
    /// would, reaches the configuration file that Save writes.
    /// </summary>
    [Collection("App")]
    public partial class EditingJobsTests
    {
        /// <summary>
        /// xUnit gives every class in the "App" collection this one fixture, so all tests share one
        /// started app and its main view. Each test begins with a new configuration to get a known
        /// state.
        /// </summary>
        private readonly AppFixture _app;

        public EditingJobsTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// This is read on every access, so it follows whatever view model the main view holds at
        /// that moment.
        /// </summary>
        private MainViewModel Main => (MainViewModel)((MainView)_app.MainView).ViewModel;

        private static IMemoryMapService MemoryMap => Mvx.IoCProvider.Resolve<IMemoryMapService>();

        [Fact]
        public void PanelSettingsServiceCodeIsSaved()
        {
            // OpenArea creates a fresh configuration first, so the code is set on the blank
            // template of this type.
            var settings = OpenArea<ControlPanelSettingsViewModel>(DeviceType.TALROLOR300W);

            FindItem<PasswordTextListItemModel>(settings.AccessAndAuthorizationGroup, Resource.ServiceCode).Value = "4321";

            var saved = Save();
            Assert.Equal("4321", MemoryMap.GetParam<TalrolorServiceCode>(saved.Config).Value);

            // A code length changed and changed back reaches the device model each time.
            settings = OpenArea<ControlPanelSettingsViewModel>(DeviceType.TALROLOR230NWB);
            // The length goes to 6 and then back to 4. Reading 4 from the observable device shows
            // that the second change was applied as well, not only the first.
            var codeLength = FindItem<NumericListItemModel>(settings.AccessAndAuthorizationGroup, Resource.AccessCodeLength);
            codeLength.ObservableValue = 6;
            codeLength.ObservableValue = 4;
            Assert.Equal(4, Mvx.IoCProvider.Resolve<IDataContext>().ObservableDevice.AccessCodeLength);
        }

        [Fact]
        public void PartitionsAddRenameRemoveAreSaved()
        {
            var partitions = OpenArea<PartitionsViewModel>(DeviceType.TALROLOR300W);
            // The first two partitions are removed. The command only shows a confirmation dialog,
            // so OpenCommand confirms it and the list changes afterwards, which is why the test
            // waits.
            var removed = partitions.PartitionViewModels.Take(2).ToList();
            partitions.RemovePartitionsCommand(removed);
            WaitFor(() => Shown<RemoveItemsDialogViewModel>(_ => true)).OpenCommand();
            WaitUntil(() => !partitions.PartitionViewModels.Intersect(removed).Any());

            var before = partitions.PartitionViewModels.ToList();
            // The add goes through the fragment's "more" button, not a view-model command, so the
            // view must exist first. The new partition is the only one missing from the earlier
            // snapshot.
            WaitFor(() => ViewOf(partitions)).FindViewById(VALNOTEC.Config.Two.Android.Resource.Id.more).PerformClick();
            var added = partitions.PartitionViewModels.Single(p => !before.Contains(p));
            FindItem<TextListItemModel>(added.GeneralOptionsGroup, Resource.Name).Value = "Garage";
            // Single needs exactly one removed id to differ from the added partition's id, so the
            // test expects the new partition to reuse one of the two freed ids. For example, if
            // ids 1 and 2 are removed and 1 comes back, 2 must still be disabled in the file.
            var stillRemoved = removed.Single(p => p.Partition.Id != added.Partition.Id).Partition.Id;

            var saved = Save();
            Assert.Equal("Garage", MemoryMap.GetParam<TalrolorPartitionName>(saved.Config, added.Partition.Id).Value);
            Assert.False(MemoryMap.GetParam<TalrolorPartitionOptions>(saved.Config, added.Partition.Id).IsDisable);
            Assert.True(MemoryMap.GetParam<TalrolorPartitionOptions>(saved.Config, stillRemoved).IsDisable);
        }

        [Fact]
        public void PartitionsEmptyListLabelShowsOnlyWithoutPartitions()
        {
            var partitions = OpenArea<PartitionsViewModel>(DeviceType.TALROLOR300W);
            // The label is looked up on the fragment's view, so the wait covers the fragment being
            // created after the area opens.
            var label = WaitFor(() => ViewOf(partitions)).FindViewById(VALNOTEC.Config.Two.Android.Resource.Id.fragment_partitions_none);
            Assert.NotEmpty(partitions.PartitionViewModels);
            Assert.Equal(global::Android.Views.ViewStates.Gone, label.Visibility);

            // Removing every partition must switch the label from Gone to Visible. The check runs
            // only after the list is empty.
            partitions.RemovePartitionsCommand(partitions.PartitionViewModels.ToList());
            WaitFor(() => Shown<RemoveItemsDialogViewModel>(_ => true)).OpenCommand();
            WaitUntil(() => !partitions.PartitionViewModels.Any());
            Assert.Equal(global::Android.Views.ViewStates.Visible, label.Visibility);
        }

        [Fact]
        public void UsersBehindTheAdminCodeAddRemoveAreSaved()
        {
            var context = Mvx.IoCProvider.Resolve<IDataContext>();
            // The prompt callback runs after the menu item is selected but before OpenItem waits,
            // because the users area is reached only through the code dialog.
            var users = OpenArea<UsersViewModel>(DeviceType.TALROLOR300W, () =>
            {
                // The admin-code gate: a wrong code keeps the dialog with its error; the admin user's code lets the user in.
                var gate = WaitFor(() => Shown<AccessToModifyUsersDialogViewModel>(_ => true));
                gate.Value = "0000000";
                gate.OpenCommand();
                // The first attempt has to fail, and the dialog's error flag must be set before
                // the real code is tried.
                Assert.True(gate.ErrorVisible);
                // The administrator's code is taken from the observable device, so the test does
                // not depend on the code stored in the template.
                gate.Value = context.ObservableDevice.Users.First(u => u.Category == UserCategoryType.Administrator).Code;
                gate.OpenCommand();
            });

            var before = users.UserViewModels.ToList();
            users.AddUserCommand();
            users.AddUserCommand();
            var added = users.UserViewModels.Where(u => !before.Contains(u)).ToList();
            // Two add commands must yield exactly two entries that were not in the snapshot.
            Assert.Equal(2, added.Count);
            FindItem<TextListItemModel>(added[0].GeneralOptionsGroup, Resource.Name).Value = "Alice";
            FindItem<TextListItemModel>(added[1].GeneralOptionsGroup, Resource.Name).Value = "Bob";
            // The removal is confirmed through the dialog, and the test waits until the list no
            // longer holds that entry.
            users.RemoveUsersCommand(new[] { added[1] });
            WaitFor(() => Shown<RemoveItemsDialogViewModel>(_ => true)).OpenCommand();
            WaitUntil(() => !users.UserViewModels.Contains(added[1]));

            // The configuration is saved as .emi and opened with Admin authorization, so the user
            // list is rebuilt from that file.
            var saved = (ITalrolorDevice)Save(true);
            // The remaining user is matched by both name and id, so a user that was renamed but
            // renumbered would fail.
            Assert.Contains(saved.Users, u => u.Name == "Alice" && u.Id == added[0].User.Id);
            Assert.DoesNotContain(saved.Users, u => u.Name == "Bob");
        }

        [Fact]
        public void ZonesAndDevicesAddRemoveAreSaved()
        {
            var zones = OpenArea<ZonesAndDevicesViewModel>(DeviceType.TALROLOR300W);
            // The first two wired inputs in the displayed order are taken. The count check makes
            // sure the template provides two.
            var removed = zones.ZonesAndDevicesViewModelsSortedAndFiltered.OfType<WiredInputViewModel>().Take(2).ToList();
            Assert.Equal(2, removed.Count);
            zones.RemoveElementsCommand(removed);
            WaitFor(() => Shown<ConfirmationDialogViewModel>(_ => true)).Action1Command();
            WaitUntil(() => !zones.ZonesAndDevicesViewModelsSortedAndFiltered.Intersect(removed).Any());

            // Manual entry of a wired input through the add dialog.
            var before = zones.ZonesAndDevicesViewModelsSortedAndFiltered.ToList();
            zones.AddZoneOrDeviceCommand();
            var add = WaitFor(() => Shown<AddZoneOrDeviceDialogBaseViewModel>(_ => true));
            // Choosing the wired option switches the dialog to its wired fields before those items
            // are looked up.
            add.WiredInputSelectedCommand();
            FindItem<TextListItemModel>(add.DeviceLineGroup, Resource.Name).Value = "Porch";
            var zoneNumber = FindItem<ComboBoxListItemModel>(add.DeviceLineGroup, Resource.ZoneNumber);
            zoneNumber.SelectedItem = zoneNumber.ComboBoxItems.First();
            add.AddCommand();
            // FirstOrDefault returns null until the new entry appears, so WaitFor keeps polling.
            // The cast requires the new entry to be a wired input.
            var added = (WiredInputViewModel)WaitFor(() => zones.ZonesAndDevicesViewModelsSortedAndFiltered.FirstOrDefault(z => !before.Contains(z)));
            // This is the same freed-id rule as for partitions: exactly one removed id must differ
            // from the new input's id.
            var stillRemoved = removed.Select(r => r.Input.Id).Single(id => id != added.Input.Id);

            var saved = Save();
            Assert.Equal("Porch", MemoryMap.GetParam<TalrolorInputName>(saved.Config, added.Input.Id).Value);
            Assert.False(MemoryMap.GetParam<TalrolorInputOptions>(saved.Config, added.Input.Id).IsDisabled);
            // The new input must be saved as enabled and in mode NO.
            Assert.Equal(InputMode.NO, MemoryMap.GetParam<TalrolorInputMode>(saved.Config, added.Input.Id).Mode);
            Assert.True(MemoryMap.GetParam<TalrolorInputOptions>(saved.Config, stillRemoved).IsDisabled);
        }

        [Fact]
        public void WirelessSirenAddedBySerialIsSaved()
        {
            var zones = OpenArea<ZonesAndDevicesViewModel>(DeviceType.TALROLOR300W);
            // The serial is one above the model's minimum serial number.
            uint serial = new Bm8000c3wSiren().SerialNumberMin + 1;

            zones.AddZoneOrDeviceCommand();
            var add = WaitFor(() => Shown<AddZoneOrDeviceDialogBaseViewModel>(_ => true));
            add.WirelessDeviceSelectedCommand();
            // The serial is formatted by the same extension method the field's text uses, and
            // IsCorrectDevice must accept it before the add.
            add.SerialNumberGroup.Items.OfType<SerialTextListItemModel>().Single().Value = serial.WirelessDeviceSerialNumberToString();
            Assert.True(add.IsCorrectDevice);
            add.AddCommand();
            // The test waits for a wireless output to appear in the list, so the save runs only
            // after the add has been applied.
            WaitUntil(() => zones.ZonesAndDevicesViewModelsSortedAndFiltered.OfType<WirelessOutputViewModel>().Any());

            var saved = (ITalrolorDevice)Save(true);
            Assert.Contains(saved.WirelessOutputs, o => o.WirelessDevice.SerialNumber == serial);
        }

        [Fact]
        public void WirelessDetectorsAddedBySerialAreSaved()
        {
            var zones = OpenArea<ZonesAndDevicesViewModel>(DeviceType.TALROLOR300W);
            var serials = new[] { new Pir10MotionDetector().SerialNumberMin + 1, new Mc10MagneticContact().SerialNumberMin + 1 };

            foreach (uint serial in serials)
            {
                zones.AddZoneOrDeviceCommand();
                var add = WaitFor(() => Shown<AddZoneOrDeviceDialogBaseViewModel>(_ => true));
                add.WirelessDeviceSelectedCommand();
                add.SerialNumberGroup.Items.OfType<SerialTextListItemModel>().Single().Value = serial.WirelessDeviceSerialNumberToString();
                add.AddCommand();
                // The test waits for the dialog to close before the next pass, so that pass's
                // WaitFor does not find the previous dialog still shown.
                WaitUntil(() => Shown<AddZoneOrDeviceDialogBaseViewModel>(_ => true) == null);
            }

            var saved = (ITalrolorDevice)Save(true);
            // Each of the two serials must appear among the saved wireless inputs.
            Assert.All(serials, serial => Assert.Contains(saved.WirelessInputs, i => i.WirelessDevice.SerialNumber == serial));
        }

        [Fact]
        public void SmsSettingsOptionIsSaved()
        {
            var sms = OpenArea<SmsSettingsViewModel>(DeviceType.TALROLOR300W);
            var removeUnsent = FindItem<CheckableListItemModel>(sms, Resource.RemoveUnsentSmsMessagesOnPartitionDisarming);
            // The checkbox is flipped from whatever it currently shows, so the test holds
            // whichever default the template has.
            bool wanted = !removeUnsent.Checked;
            removeUnsent.Checked = wanted;

            var saved = Save();
            Assert.Equal(wanted, MemoryMap.GetParam<TalrolorGlobalOptions>(saved.Config).FlushSmsFifoOnDisarm);
        }

        [Fact]
        public void TcpIpMonitoringEncryptionKeyIsSaved()
        {
            var monitoring = OpenArea<TcpIpMonitoringViewModel>(DeviceType.TALROLOR300W);
            // Choosing Custom makes the page show the key dialog. The nested waits find the
            // dialog's view model first and then its view.
            FindItem<ComboBoxListItemModel>(monitoring, Resource.EncryptionKey).SelectedItem = Resource.Custom;
            var keyDialog = WaitFor(() => ViewOf(WaitFor(() => Shown<AddEncryptionKeyDialogViewModel>(_ => true))));
            keyDialog.FindViewById<global::Android.Widget.EditText>(VALNOTEC.Config.Two.Android.Resource.Id.encryptionKeyEdit).Text = "MYTCPKEY42";
            AppFixture.Tap(keyDialog.FindViewById(VALNOTEC.Config.Two.Android.Resource.Id.okButton));
            // The page takes the key when the dialog's result task completes.
            var keyValue = typeof(MonitoringViewModelBase).GetField("EncryptionKeyValue", BindingFlags.NonPublic | BindingFlags.Instance);
            WaitUntil(() => (string)keyValue.GetValue(monitoring) == "MYTCPKEY42");

            var saved = Save();
            Assert.Equal("MYTCPKEY42", MemoryMap.GetParam<TalrolorTcpEncryptionKey>(saved.Config).Value);
        }

        [Fact]
        public void EventsModifiersSystemAccountIsSaved()
        {
            var events = OpenArea<EventsModifiersViewModel>(DeviceType.TALROLOR300W);
            FindItem<CheckableListItemModel>(events, Resource.SystemAccount).Checked = true;
            // The label is built from its resource template by filling placeholders {0} and {1},
            // so it matches the text the page shows.
            FindItem<HexTextListItemModel>(events, Resource.AcnNumberTemplate.Replace("{0}", "0").Replace("{1}", Resource.AccountSystemNumber)).Value = "12AB";

            var saved = Save();
            // The hex field's text "12AB" must be stored as the number 0x12AB, which is 4778.
            Assert.Equal(0x12AB, (int)MemoryMap.GetParam<TalrolorCidAcn0>(saved.Config).Value);
        }

        [Fact]
        public void ConnectionChannelsAndChannelSettingsAreSaved()
        {
            // An APN typed in Control panel settings: the channels dialog's Save refreshes the channel
            // pages, so the cellular page keeps it rather than the one it loaded at New.
            var settings = OpenArea<ControlPanelSettingsViewModel>(DeviceType.TALROLOR300W);
            FindItem<TextListItemModel>(settings, Resource.APN).Value = "photo.apn";
            // Opening another area makes the settings page write its edits, so the APN is in the
            // configuration before the channels change.
            OpenItem<PartitionsViewModel>();

            // The connection-channels node opens the channel choice; Ethernet and the cellular network are chosen.
            Main.LeftMenuSelectedItem = Main.LeftMenuTabs.OfType<MenuNodeModel>().Single(n => n.Content is ConnectionChannelsViewModel);
            var channels = WaitFor(() => Shown<ConnectionChannelsViewModel>(_ => true));
            FindItem<CheckableListItemModel>(channels, Resource.Ethernet).Checked = true;
            FindItem<CheckableListItemModel>(channels, Resource.CellularNetwork).Checked = true;
            channels.SaveCommand();
            // The cellular page appears in the left menu only after the channel choice is saved,
            // so the test waits before opening it.
            WaitUntil(() => Main.LeftMenuTabs.Any(i => i.Content is CellularNetworkViewModel));

            var cellular = OpenItem<CellularNetworkViewModel>();
            FindItem<TextListItemModel>(cellular, Resource.Address).Value = "10.1.2.3";
            FindItem<TextListItemModel>(cellular, Resource.Port).Value = "5000";
            var ethernet = OpenItem<EthernetViewModel>();
            FindItem<TextListItemModel>(ethernet, Resource.Address).Value = "10.9.8.7";
            FindItem<TextListItemModel>(ethernet, Resource.Port).Value = "6000";

            var saved = Save();
            Assert.Equal("10.1.2.3", MemoryMap.GetParam<TalrolorCellularNetworkPrimaryServerAddress>(saved.Config).Value);
            Assert.Equal("5000", MemoryMap.GetParam<TalrolorCellularNetworkPrimaryServerPortNumber>(saved.Config).Value);
            Assert.Equal("10.9.8.7", MemoryMap.GetParam<TalrolorEthernetPrimaryServerAddress>(saved.Config).Value);
            // Both chosen channels must be saved with a non-zero priority, and the Wi-Fi channel,
            // which was left unchecked, with zero.
            Assert.NotEqual(0, (int)MemoryMap.GetParam<TalrolorEthernetPriority>(saved.Config).Value);
            Assert.NotEqual(0, (int)MemoryMap.GetParam<TalrolorCellularNetworkPriority>(saved.Config).Value);
            Assert.Equal(0, (int)MemoryMap.GetParam<TalrolorWifiPriority>(saved.Config).Value);
            Assert.Equal("photo.apn", MemoryMap.GetParam<TalrolorPrimaryNameApn>(saved.Config).Value);
        }

        [Fact]
        public void WifiAndSmsModeChannelSettingsAreSaved()
        {
            NewConfiguration(DeviceType.TALROLOR300W);
            Main.LeftMenuSelectedItem = Main.LeftMenuTabs.OfType<MenuNodeModel>().Single(n => n.Content is ConnectionChannelsViewModel);
            var channels = WaitFor(() => Shown<ConnectionChannelsViewModel>(_ => true));
            FindItem<CheckableListItemModel>(channels, Resource.Wifi).Checked = true;
            FindItem<CheckableListItemModel>(channels, Resource.SmsMode).Checked = true;
            channels.SaveCommand();

            var wifi = OpenItem<WifiViewModel>();
            FindItem<TextListItemModel>(wifi, Resource.Address).Value = "10.4.4.4";
            FindItem<TextListItemModel>(wifi, Resource.Port).Value = "7000";
            // Choosing Static IP comes before the address is typed, so the IP address field is
            // filled in static mode.
            FindItem<ComboBoxListItemModel>(wifi, Resource.Ip).SelectedItem = IpType.Static;
            FindItem<TextNumericListItemModel>(wifi, Resource.AddressIP).Value = "192.168.1.10";
            var sms = OpenItem<SmsModeViewModel>();
            FindItem<PhoneNumberListItemModel>(sms, Resource.PhoneNumber).Value = "+48123456789";

            var saved = Save();
            Assert.Equal("10.4.4.4", MemoryMap.GetParam<TalrolorWiFiPrimaryServerAddress>(saved.Config).Value);
            Assert.Equal("192.168.1.10", MemoryMap.GetParam<TalrolorWiFiNetworkParametersAddress>(saved.Config).Value);
            Assert.Equal("+48123456789", MemoryMap.GetParam<TalrolorPrimaryServerPhoneNumber>(saved.Config).Value);
        }

        /// <summary>
        /// A new configuration of the type (right menu New), then the left-menu item whose content is T
        /// selected as the user picks it; returns once the app has queued it as the open view.
        /// </summary>
        private T OpenArea<T>(DeviceType type, Action answerPrompt = null) where T : BaseViewModel
        {
            // NewConfiguration runs before OpenItem, so the menu searched is the one built for the
            // new configuration.
            NewConfiguration(type);
            return OpenItem<T>(answerPrompt);
        }

        private void NewConfiguration(DeviceType type)
        {
            // Single requires the right menu to hold exactly one New entry.
            var newConfiguration = Main.RightMenuTabs.OfType<MenuItemModel>().Select(i => i.Content).OfType<NewConfigurationViewModel>().Single();
            var device = newConfiguration.ControlPanels.Concat(newConfiguration.Transmitters).First(d => d.Type == type);
            newConfiguration.NewConfigurationCommand(device);
            // The type is checked right after the command, so the new configuration must already
            // be current when the command returns.
            Assert.Equal(type, Mvx.IoCProvider.Resolve<IDataContext>().CurrentContext.Type);
        }

        private T OpenItem<T>(Action answerPrompt = null) where T : BaseViewModel
        {
            // First throws if no left-menu item has content of type T in the current
            // configuration.
            var item = Main.LeftMenuTabs.OfType<MenuItemModel>().First(i => i.Content is T);
            Main.LeftMenuSelectedItem = item;
            // The prompt is answered before the wait, because a gated area does not become the
            // open view until its dialog is passed.
            answerPrompt?.Invoke();
            WaitOpened(Main, item.Content);
            return (T)item.Content;
        }

        /// <summary>
        /// MainViewModel queues the open view after its navigation task; waits for that.
        /// </summary>
        internal static void WaitOpened(MainViewModel main, object viewModel)
        {
            // The queue is reached through reflection on a private field and enumerated without
            // generics, so a rename or a type change breaks this helper.
            var queue = (IEnumerable)typeof(MainViewModel).GetField("_updateQueue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            // The loop makes 100 tries 50 ms apart, about five seconds in all.
            for (int i = 0; i < 100; i++)
            {
                List<object> items;
                try
                {
                    // The queue is copied to a list, so the check below reads a snapshot and not
                    // the live queue.
                    items = queue.Cast<object>().ToList();
                }
                catch (InvalidOperationException)
                {
                    items = null; // the app changed the queue while it was read: read it again
                }
                // The helper returns only when exactly one entry is queued and it is the same
                // object, compared by reference.
                if (items != null && items.Count == 1 && items[0] == viewModel)
                {
                    return;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException($"{viewModel.GetType().Name} was not opened");
        }

        /// <summary>
        /// Right menu Save as a .cmi (advanced option), then the written file read back as the app opens one.
        /// </summary>
        private IDevice Save(bool isEmiFile = false)
        {
            var saveItem = Main.RightMenuTabs.OfType<MenuItemModel>().Single(i => i.Content is ISaveConfigurationViewModel);
            Main.SetContentCommand(saveItem);
            var save = WaitFor(() => Shown<SaveConfigurationAndroidViewModel>(_ => true));
            // The command toggles visibility, so it is called only when the advanced options are
            // hidden.
            if (!save.IsAdvancedOptions)
            {
                save.ChangeAdvancedOptionsVisibilityCommand();
            }
            save.SelectedFileExtension = isEmiFile ? FileExtension.Emi : FileExtension.Cmi;
            string extension = isEmiFile ? ".emi" : ".cmi";
            // The "N" format gives 32 hex digits, so a file left by an earlier save cannot match
            // this name.
            string name = "editing-" + Guid.NewGuid().ToString("N");
            save.FileName = name;
            save.TrySaveConfiguration();

            string path = null;
            for (int i = 0; i < 100 && path == null; i++)
            {
                // All subdirectories of the fixture's home are searched, and the sleep is skipped
                // once the file is found.
                path = Directory.GetFiles(_app.Home, name + extension, SearchOption.AllDirectories).FirstOrDefault();
                Thread.Sleep(path == null ? 50 : 0);
            }
            // On failure, the message lists every file under home, the dialog's file name and the
            // validator's first wrong model.
            Assert.True(path != null, string.Join("\n", Directory.GetFiles(_app.Home, "*", SearchOption.AllDirectories)) + " fn=" + save.FileName + " ok=" + Application.Core.MvvmApp.Utils.ValidatorAssistant.FirstWrongModel);
            var deviceService = Mvx.IoCProvider.Resolve<IDeviceService>();
            if (isEmiFile)
            {
                var emiConfig = Mvx.IoCProvider.Resolve<IEmiService>().Deserialize(File.ReadAllBytes(path));
                // An .emi is opened with Admin authorization. A .cmi is turned back into a memory
                // map and then into a device.
                return deviceService.CreateNewDevice(emiConfig, AuthorizationType.Admin, true);
            }
            var config = MemoryMap.Deserialize(File.ReadAllBytes(path), true, DeviceType.None);
            return deviceService.CreateNewDevice(config);
        }

        private static T WaitFor<T>(Func<T> find) where T : class
        {
            T found = null;
            // The closure keeps the last result, so the caller gets the non-null object that ended
            // the wait.
            WaitUntil(() => (found = find()) != null);
            return found;
        }

        private static void WaitUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                // After ten seconds the assertion fails, and its message describes the activity on
                // top of the stack.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), "Timed out; screen:\n" + AndroidHost.Program.Describe(MvxAndroidActivityStack.Top));
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// The list item with the text among the groups a view model offers its view (its public
        /// list-item properties).
        /// </summary>
        private static T FindItem<T>(object viewModel, string text) where T : ListItemModel
        {
            // The view model itself counts as a root when it is a list item, so a group passed
            // directly is searched as well.
            var roots = new List<ListItemModel>();
            if (viewModel is ListItemModel item)
            {
                roots.Add(item);
            }
            foreach (var property in viewModel.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers are skipped because GetValue without index arguments would throw for
                // them.
                if (property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                if (typeof(ListItemModel).IsAssignableFrom(property.PropertyType))
                {
                    roots.Add((ListItemModel)property.GetValue(viewModel));
                }
                else if (typeof(IEnumerable<ListItemModel>).IsAssignableFrom(property.PropertyType))
                {
                    // A null collection property counts as empty.
                    roots.AddRange((IEnumerable<ListItemModel>)property.GetValue(viewModel) ?? new List<ListItemModel>());
                }
            }
            // The search is depth-first in property order and returns the first item whose text
            // matches, so a label repeated across groups resolves to the earliest one.
            var found = roots.Where(r => r != null).SelectMany(FindAll).OfType<T>().FirstOrDefault(i => i.Text == text);
            Assert.True(found != null, $"no {typeof(T).Name} '{text}' in {viewModel.GetType().Name}");
            return found;
        }

        /// <summary>
        /// This walks the tree in pre-order through recursive iterators, and a null Items list ends
        /// a branch.
        /// </summary>
        private static IEnumerable<ListItemModel> FindAll(ListItemModel root)
        {
            yield return root;
            foreach (var child in root.Items ?? new List<ListItemModel>())
            {
                foreach (var item in FindAll(child))
                {
                    yield return item;
                }
            }
        }
    }
}
