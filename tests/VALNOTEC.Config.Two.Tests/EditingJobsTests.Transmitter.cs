/*
 * Tests the transmitter pages of the left menu. Each test opens a page of a new configuration,
 * changes fields through its list-item models or dialogs as the user would, then calls Save and
 * reads the values back from the saved device, mostly through its memory map parameters. Fields
 * are found by their resource labels with FindItem, pages and dialogs are awaited with WaitFor and
 * WaitUntil, and Shown comes from BluetoothJobsTests through the static using. UseEthernetChannel
 * turns on the Ethernet channel and fills the primary server, which several tests need before
 * their page exists or the configuration can be saved.
 */
using System.Linq;
using Application.Core.Domain.Device;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter.DtaParams;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.Sms;
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using VALNOTEC.Config.Two.Core.ViewModels;
using Xunit;
using static VALNOTEC.Config.Two.Tests.BluetoothJobsTests;

namespace VALNOTEC.Config.Two.Tests
{
    /// <summary>
    /// Transmitter (EPX400XC) editing areas of the left menu: settings, partitions, inputs/outputs, SMS, RS-232,
    /// phone line, monitoring centre and connection channels.
    /// </summary>
    public partial class EditingJobsTests
    {
        [Fact]
        public void TransmitterSettingsServiceCodeIsSaved()
        {
            var settings = OpenArea<TransmitterSettingsViewModel>(DeviceType.EPX400XC);
            var serviceCode = FindItem<PasswordTextListItemModel>(settings.AccessAndAuthorizationGroup, Resource.ServiceCode);
            // Checked first so a saved 5678 cannot be a default that happened to match.
            Assert.NotEqual("5678", serviceCode.Value);

            serviceCode.Value = "5678";

            var saved = Save();
            Assert.Equal("5678", MemoryMap.GetParam<TransmitterServiceCode>(saved.Config).Value);
        }

        [Fact]
        public void TransmitterPartitionWiredInputAssignmentIsSaved()
        {
            var partitions = OpenArea<PartitionsTransmitterViewModel>(DeviceType.EPX400XC);
            var partition = partitions.PartitionViewModels.First();
            // The first partition is shown before its add-wired-inputs command is used.
            partitions.SetContentCommand(partition);

            partition.AddWiredInputsCommand();
            // An always-true match takes whichever add-device dialog appears.
            var dialog = WaitFor(() => Shown<AddDeviceToPartitionViewModel>(_ => true));
            var choice = dialog.DevicesListGroup.OfType<CheckableListItemModel>().First();
            choice.Checked = true;
            dialog.AddCommand();
            // The added input is matched to the checked row by its display text.
            WaitUntil(() => partition.ConnectedWiredInputs.Any(i => i.ToString() == choice.Text));
            var input = partition.ConnectedWiredInputs.Single(i => i.ToString() == choice.Text);

            var saved = Save();
            var assigned = MemoryMap.GetDtaParam<TransmitterPartitionInputs>(saved.Config);
            // The lookup takes the input number one above the input's Id, so Id 0 is checked as
            // input 1.
            Assert.True(assigned.GetInputAssignedToPartitiont(partition.Partition.Id, input.Id + 1));
        }

        [Fact]
        public void TransmitterOutputReactionTimeIsSaved()
        {
            var inputsOutputs = OpenArea<InputsOutputsTransmitterViewModel>(DeviceType.EPX400XC);
            var output = inputsOutputs.InputsOutputsViewModels.OfType<WiredOutputTransmitterViewModel>().First();
            inputsOutputs.SetContentCommand(output);

            var reactionTime = FindItem<ComboBoxTimeItemModel>(output, Resource.OutputReactionTime);
            // Ensured to differ from one second first, so the saved 100 comes from this change.
            Assert.NotEqual(TimeElement.SEC_1, reactionTime.SelectedItem);
            reactionTime.SelectedItem = TimeElement.SEC_1;

            var saved = Save();
            // Stored in tens of milliseconds.
            Assert.Equal(100u, MemoryMap.GetDtaParam<TransmitterOutputsReactionTime>(saved.Config).Values[(int)output.Output.Id]);
        }

        [Fact]
        public void TransmitterOutputReactionTimeCustomValueIsSaved()
        {
            var inputsOutputs = OpenArea<InputsOutputsTransmitterViewModel>(DeviceType.EPX400XC);
            var output = inputsOutputs.InputsOutputsViewModels.OfType<WiredOutputTransmitterViewModel>().First();
            inputsOutputs.SetContentCommand(output);

            // The list's custom entry opens the custom-value dialog: 250 ms typed there and saved with its button.
            var reactionTime = FindItem<ComboBoxTimeItemModel>(output, Resource.OutputReactionTime);
            reactionTime.SelectedItem = TimeElement.CUSTOM;
            // The custom-value dialog is found by its view model and then its view, whose numeric
            // field and OK button are used directly.
            var dialog = WaitFor(() => ViewOf(WaitFor(() => Shown<CustomValueDialogViewModel>(_ => true))));
            dialog.FindViewById<global::Android.Widget.EditText>(VALNOTEC.Config.Two.Android.Resource.Id.inline_numeric_value).Text = "250";
            AppFixture.Tap(dialog.FindViewById(VALNOTEC.Config.Two.Android.Resource.Id.DialogOkButton));
            // The selected value changes only after OK is handled, hence the wait.
            WaitUntil(() => reactionTime.SelectedValue.Value == 250);

            var saved = Save();
            // The 250 ms custom value is stored as 25 in the same tens-of-milliseconds unit.
            Assert.Equal(25u, MemoryMap.GetDtaParam<TransmitterOutputsReactionTime>(saved.Config).Values[(int)output.Output.Id]);
        }

        [Fact]
        public void TransmitterWiredInputModeAndInterlockingAreSaved()
        {
            var inputsOutputs = OpenArea<InputsOutputsTransmitterViewModel>(DeviceType.EPX400XC);
            var input = inputsOutputs.InputsOutputsViewModels.OfType<WiredInputTransmitterViewModel>().First();
            inputsOutputs.SetContentCommand(input);

            var mode = FindItem<ComboBoxListItemModel>(input, Resource.Mode);
            // The new input's mode starts on one of the listed choices.
            Assert.Contains(mode.SelectedItem, mode.ComboBoxItems);
            mode.SelectedItem = InputMode.RNOOEOLRNDEOL;
            FindItem<CheckableListItemModel>(input, Resource.Interlocking).Checked = true;
            // A count above the slider's first range of 100 survives the input being shown again.
            FindAll(input.InterlockinGroup).OfType<SliderListItemModel>().Single().Value = 150;
            var other = inputsOutputs.InputsOutputsViewModels.OfType<WiredInputTransmitterViewModel>().Last();
            // Showing another input and then this one again rebuilds its page; each wait checks
            // the top activity is bound to the expected input.
            inputsOutputs.SetContentCommand(other);
            WaitUntil(() => (MvxAndroidActivityStack.Top as IMvxAndroidView)?.ViewModel == other);
            inputsOutputs.SetContentCommand(input);
            WaitUntil(() => (MvxAndroidActivityStack.Top as IMvxAndroidView)?.ViewModel == input);

            // The saved wired input with the same Id, cast to the transmitter type, holds mode,
            // interlocking flag and violation count.
            var saved = (TransmitterWiredInput)Save().WiredInputs.Single(i => i.Id == input.Input.Id);
            Assert.Equal(InputMode.RNOOEOLRNDEOL, saved.Mode);
            Assert.True(saved.IsInterlocking);
            Assert.Equal(150u, saved.InterlockingViolations);
        }

        [Fact]
        public void TransmitterSmsForwardingIsSaved()
        {
            var sms = OpenArea<SmsSettingsTransmitterViewModel>(DeviceType.EPX400XC);
            // Counted first so the wait sees exactly one added forward.
            int before = sms.SmsForwards.Count;

            sms.AddSmsForwardCommand();
            var dialog = WaitFor(() => Shown<AddSmsForwardDialogViewModel>(_ => true));
            var numbers = dialog.SmsForwardGroup.OfType<PhoneNumberListItemModel>().ToList();
            numbers[0].Value = "+48111222333";
            numbers[1].Value = "+48444555666";
            // With both numbers filled the dialog reports itself valid.
            Assert.True(dialog.IsValid);
            dialog.AddCommand();
            WaitUntil(() => sms.SmsForwards.Count == before + 1);

            // A listed number is not written once commands are accepted from any number.
            sms.AddAuthorizedPhoneNumberCommand();
            var numberDialog = WaitFor(() => Shown<AddAuthorizedNumberDialogViewModel>(_ => true));
            numberDialog.PhoneNumberGroup.OfType<PhoneNumberListItemModel>().Single().Value = "+48777888999";
            numberDialog.AddCommand();
            WaitUntil(() => sms.AuthorizedPhoneNumbers.Count == 1);
            FindItem<ComboBoxListItemModel>(sms, Resource.AcceptSMSCommands).SelectedItem = RestrictionKind.FromAnyone;

            var saved = Save();
            Assert.Empty(MemoryMap.GetDtaParam<TransmitterSmsAuthorizedNumbers>(saved.Config).Messages);
            var forwardNumbers = MemoryMap.GetDtaParam<TransmitterSmsForwardNumbers>(saved.Config).Messages;
            // The last pair's two members index into the saved forward numbers, which must hold
            // the two entered numbers in that order.
            var pair = MemoryMap.GetDtaParam<TransmitterSmsForwardPairs>(saved.Config).Pairs.Last();
            Assert.Equal("+48111222333", forwardNumbers[pair.Item1]);
            Assert.Equal("+48444555666", forwardNumbers[pair.Item2]);
        }

        [Fact]
        public void TransmitterRs232BaudRateIsSaved()
        {
            var rs232 = OpenArea<Rs232ViewModel>(DeviceType.EPX400XC);
            // The port is made active before choosing 9600 as its baud rate.
            FindItem<CheckableListItemModel>(rs232, Resource.Active2).Checked = true;
            FindItem<ComboBoxListItemModel>(rs232, Resource.BaudRate).SelectedItem = 9600;

            var saved = Save();
            Assert.Equal(9600u, MemoryMap.GetParam<TransmitterRs232BaudRate>(saved.Config).Value);
            // Presence tests, off in a new configuration, stay off (0) in the file.
            Assert.False(FindItem<CheckableListItemModel>(rs232, Resource.CheckTestsSendByDeviceConnectedToThePort).Checked);
            Assert.Equal(0u, MemoryMap.GetParam<TransmitterRs232TestPresenceEvery>(saved.Config).Value);
        }

        [Fact]
        public void TransmitterPhoneLineDialtoneFrequencyIsSaved()
        {
            var phoneLine = OpenArea<PhoneLineViewModel>(DeviceType.EPX400XC);
            FindItem<CheckableListItemModel>(phoneLine, Resource.GenerateDialtone).Checked = true;
            FindItem<NumericListItemModel>(phoneLine, Resource.Frequency).Value = 425;

            var saved = Save();
            // The saved parameter's value, read as an int, is the 425 frequency entered.
            Assert.Equal(425, (int)MemoryMap.GetParam<TransmitterGenerateDialtone>(saved.Config).Value);
        }

        [Fact]
        public void TransmitterEthernetChannelAndServerAreSaved()
        {
            NewConfiguration(DeviceType.EPX400XC);
            UseEthernetChannel();

            var saved = Save();
            Assert.Equal("10.9.8.7", MemoryMap.GetParam<TransmitterEthernetPrimaryServerAddress>(saved.Config).Value);
            Assert.Equal("6000", MemoryMap.GetParam<TransmitterEthernetPrimaryServerPortNumber>(saved.Config).Value);
            // A nonzero priority marks the Ethernet channel as enabled in the saved file.
            Assert.NotEqual(0, (int)MemoryMap.GetParam<TransmitterEthernetPriority>(saved.Config).Value);
        }

        [Fact]
        public void TransmitterSmsModeNumberAndFastEventModeAreSaved()
        {
            NewConfiguration(DeviceType.EPX400XC);
            UseEthernetChannel();
            // The channels page is shown again so SMS mode can be checked beside Ethernet.
            Main.LeftMenuSelectedItem = Main.LeftMenuTabs.OfType<MenuNodeModel>().Single(n => n.Content is ConnectionChannelsTransmitterViewModel);
            var channels = WaitFor(() => Shown<ConnectionChannelsTransmitterViewModel>(_ => true));
            FindItem<CheckableListItemModel>(channels, Resource.SmsMode).Checked = true;
            // Saving the channel choice adds the SMS mode page to the left menu, which OpenItem
            // then opens.
            channels.SaveCommand();

            var sms = OpenItem<SmsModeTransmitterViewModel>();
            FindItem<PhoneNumberListItemModel>(sms, Resource.PhoneNumber).Value = "+48123456789";
            FindItem<CheckableListItemModel>(sms, Resource.FastEventMode).Checked = true;

            var saved = Save();
            Assert.Equal("+48123456789", MemoryMap.GetParam<TransmitterPrimaryServerPhoneNumber>(saved.Config).Value);
            // Fast event mode is stored as the global option for sending SMS immediately.
            Assert.True(MemoryMap.GetParam<TransmitterGlobalOptions>(saved.Config).IsSendSMSImmediately);
        }

        [Fact]
        public void TransmitterTcpIpMonitoringEventIsSaved()
        {
            NewConfiguration(DeviceType.EPX400XC);
            UseEthernetChannel();

            var monitoring = OpenItem<TransmitterTcpIpMonitoringViewModel>();
            var monitored = monitoring.EventsGroup.Items.OfType<MonitoringGroupListItemModel>()
                .SelectMany(g => g.GetAllCheckBoxes()).First(c => c.IsVisible);
            bool wanted = !monitored.CheckedObservable;
            monitored.Checked = wanted;

            // The RS-232 test timer rows name the events they stand for.
            var rows = monitoring.EventsGroup.Items.OfType<MonitoringGroupListItemModel>().SelectMany(g => g.GetAllCheckBoxes()).ToList();
            // Each RS-232 test timer row's Id must equal the Id of a MonitoringEventBase built
            // from its timer event type and 0.
            Assert.Equal((int)new MonitoringEventBase(MonitoringEventType.TimerTimeout, 0).Id, rows.Single(c => ((MonitoringEventModelBase)c.ExtraData).Name == Resource.MonitorEventEvent_TIMER_TIMEOUT__TimerItems__RS232_TEST).Id);
            Assert.Equal((int)new MonitoringEventBase(MonitoringEventType.TimerUpdate, 0).Id, rows.Single(c => ((MonitoringEventModelBase)c.ExtraData).Name == Resource.MonitorEventEvent_TIMER_UPDATE__TimerItems__RS232_TEST).Id);

            var saved = (ITransmitterDevice)Save();
            var savedEvent = saved.MonitoringEvents.Events.Single(e => e.Key == monitored.Id);
            // Toggling one row sets both the Ethernet and the cellular monitoring flags of the
            // saved event.
            Assert.Equal(wanted, savedEvent.IsEthernetMonitoring);
            Assert.Equal(wanted, savedEvent.IsCellularNetworkMonitoring);
        }

        [Fact]
        public void TransmitterSkipInitialStateIsSaved()
        {
            NewConfiguration(DeviceType.EPX400XC);
            UseEthernetChannel();

            // The page writes no context of its own (no IContextUpdater), so it is waited for on the screen.
            var item = Main.LeftMenuTabs.OfType<MenuItemModel>().First(i => i.Content is MonitoringAdvancedViewModel);
            Main.LeftMenuSelectedItem = item;
            // The match is the menu item's own page object, not just any page of the type.
            var advanced = WaitFor(() => Shown<MonitoringAdvancedViewModel>(v => v == item.Content));
            var skipped = advanced.EventsGroup.Items.OfType<MonitoringGroupListItemModel>()
                .SelectMany(g => g.GetAllCheckBoxes()).First(c => c.IsVisible);
            bool wanted = !skipped.CheckedObservable;
            skipped.Checked = wanted;

            var saved = (ITransmitterDevice)Save();
            Assert.Equal(wanted, saved.MonitoringEvents.Events.Single(e => e.Key == skipped.Id).IsSkipInitialStateInMonitoring);
        }

        [Fact]
        public void TransmitterMonitoringListsEachEventOnce()
        {
            NewConfiguration(DeviceType.LX20B);
            var item = Main.LeftMenuTabs.OfType<MenuItemModel>().First(i => i.Content is TransmitterSmsMonitoringViewModel);
            Main.LeftMenuSelectedItem = item;
            var monitoring = WaitFor(() => Shown<TransmitterSmsMonitoringViewModel>(v => v == item.Content));

            // Ids of all checkboxes across the groups; equal counts with and without Distinct mean
            // no event appears twice.
            var ids = monitoring.EventsGroup.Items.OfType<MonitoringGroupListItemModel>().SelectMany(g => g.GetAllCheckBoxes()).Select(c => c.Id).ToList();
            Assert.Equal(ids.Count, ids.Distinct().Count());
        }

        /// <summary>
        /// The connection-channels node opens the channel choice; Ethernet is checked, the choice saved, and
        /// the Ethernet page given the primary server a saved configuration needs.
        /// </summary>
        private void UseEthernetChannel()
        {
            Main.LeftMenuSelectedItem = Main.LeftMenuTabs.OfType<MenuNodeModel>().Single(n => n.Content is ConnectionChannelsTransmitterViewModel);
            var channels = WaitFor(() => Shown<ConnectionChannelsTransmitterViewModel>(_ => true));
            FindItem<CheckableListItemModel>(channels, Resource.Ethernet).Checked = true;
            channels.SaveCommand();
            // The Ethernet page appears in the left menu only after the channel choice is saved,
            // hence the wait.
            WaitUntil(() => Main.LeftMenuTabs.OfType<MenuItemModel>().Any(i => i.Content is EthernetTransmitterViewModel));

            var ethernet = OpenItem<EthernetTransmitterViewModel>();
            // These address and port values are what the Ethernet test reads back after saving.
            FindItem<TextListItemModel>(ethernet, Resource.Address).Value = "10.9.8.7";
            FindItem<TextListItemModel>(ethernet, Resource.Port).Value = "6000";
        }
    }
}
