/*
 * Loads the RS-232 transmitter parameters of the current configuration into list-item controls and
 * writes them back into a device configuration. Controls sit in three groups, and the
 * test-presence checkbox holds three child items; search matches are collected from those groups.
 * A NewConfigurationMessage triggers loading from the data context, and UpdateContext saves. Both
 * passes fetch the TransmitterRs232Options object once and share it between helpers, which change
 * its flags in memory. UpdateContext then stores the options last. Sentinels mirror each other:
 * baud rate 0 means inactive, the last ASCII item means no character flushing, and a presence
 * interval of 0 means tests off.
 */
using System.Collections.Generic;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    using Config = Application.Core.Domain.MemoryMap.Config;

    /// <summary>
    /// RS-232 view model.
    /// </summary>
    public class Rs232ViewModel : BaseViewModel, IContextUpdater
    {
        #region -- Private properties --

        /// <summary>
        /// Header for the first group; its Items list is set in InitializeGroups and is what Search
        /// scans.
        /// </summary>
        private GroupListItemModel _serialPortSettingsGroup = new GroupListItemModel { Text = Resource.SerialPortSettings };

        /// <summary>
        /// On load this is checked whenever the stored baud rate is at least 1200; on save an
        /// unchecked box stores baud rate 0, so the two sides round-trip.
        /// </summary>
        private CheckableListItemModel _isActive = new CheckableListItemModel { Text = Resource.Active2 };
        /// <summary>
        /// Entries are boxed ints, and both load and save cast them with (int), so any new entry
        /// must also be an int. The combo is hidden until the port is made active.
        /// </summary>
        private ComboBoxListItemModel _baudRate = new ComboBoxListItemModel
                                                  {
                                                      Text = Resource.BaudRate,
                                                      ComboBoxItems = new List<object> { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 },
                                                      IsVisible = false
                                                  };
        /// <summary>
        /// Items are boxed ParityType values; the save casts SelectedItem back to that enum, so the
        /// selection must come from this list.
        /// </summary>
        private ComboBoxListItemModel _parity = new ComboBoxListItemModel
                                                {
                                                    Text = Resource.Parity,
                                                    ComboBoxItems = typeof(TransmitterRs232Parity.ParityType).GetEnumValues().Cast<object>().ToList(),
                                                    IsVisible = false
                                                };
        /// <summary>
        /// Entries are boxed bytes because load unboxes with (byte) and save casts to byte; a boxed
        /// int here would make those unboxing casts throw InvalidCastException.
        /// </summary>
        private ComboBoxListItemModel _stopBits = new ComboBoxListItemModel
                                                  {
                                                      Text = Resource.StopBits,
                                                      ComboBoxItems = new List<object> { (byte)1, (byte)2 },
                                                      IsVisible = false
                                                  };
        /// <summary>
        /// Items are boxed FlowControlType values, cast back to that enum when saving.
        /// </summary>
        private ComboBoxListItemModel _flowControl = new ComboBoxListItemModel
                                                     {
                                                         Text = Resource.FlowControl,
                                                         ComboBoxItems = typeof(TransmitterRs232FlowControl.FlowControlType).GetEnumValues().Cast<object>().ToList(),
                                                         IsVisible = false
                                                     };

        private GroupListItemModel _bufferFlushingGroup = new GroupListItemModel { Text = Resource.BufferFlushing };

        /// <summary>
        /// Items are filled in InitializeControls with the ASCII characters followed by
        /// Resource.None. An item's index is the byte stored for it, and the last item marks
        /// flushing by character as off.
        /// </summary>
        private ComboBoxListItemModel _afterReceivingAsciiCharacter = new ComboBoxListItemModel { Text = Resource.AfterReceivingAsciiCharacter };
        /// <summary>
        /// Values go in and out in seconds, because CustomValueType is SEC and the load and save
        /// convert the stored interval to and from seconds.
        /// </summary>
        private ComboBoxTimeItemModel _afterTime = new ComboBoxTimeItemModel
                                                   {
                                                       Text = Resource.AfterTime,
                                                       ComboBoxItems = TimeValue.AllTimeElementsSortedByValueInMilliseconds(),
                                                       CustomValueType = TimeValue.TimeType.SEC
                                                   };
        /// <summary>
        /// Limited to 1–255 and written as a uint.
        /// </summary>
        private NumericListItemModel _afterReceivingNumberOfCharacters = new NumericListItemModel { Text = Resource.AfterReceivingNumberOfCharacters, Min = 1, Max = 255 };

        private GroupListItemModel _advancedPortSettingsGroup = new GroupListItemModel { Text = Resource.PortSettings };

        private CheckableListItemModel _isDisableDataReceiving = new CheckableListItemModel { Text = Resource.DisableDataReceiving };
        private CheckableListItemModel _isDisableDataSending = new CheckableListItemModel { Text = Resource.DisableDataSending };
        private CheckableListItemModel _isHalfDuplexMode = new CheckableListItemModel { Text = Resource.HalfDuplexMode };
        /// <summary>
        /// This checkbox also owns the three test items below as its Items. On load it is checked
        /// only when the stored presence interval is above zero.
        /// </summary>
        private CheckableListItemModel _isCheckTestsSendByDeviceConnectedToThePort = new CheckableListItemModel { Text = Resource.CheckTestsSendByDeviceConnectedToThePort };
        private TextListItemModel _testMessage = new TextListItemModel(31) { Text = Resource.TestMessage, IsVisible = false, Hint = Resource.EnterTestMessage };
        /// <summary>
        /// Only loaded when the stored interval is above zero; when its parent checkbox is
        /// unchecked, the save writes 0 whatever this holds.
        /// </summary>
        private ComboBoxTimeItemModel _testPresenceEvery = new ComboBoxTimeItemModel
                                                   {
                                                       Text = Resource.TestPresenceEvery,
                                                       ComboBoxItems = TimeValue.AllTimeElementsSortedByValueInMilliseconds(),
                                                       CustomValueType = TimeValue.TimeType.SEC,
                                                       IsVisible = false
                                                   };
        /// <summary>
        /// Stored as a flag in TransmitterRs232Options rather than as its own parameter.
        /// </summary>
        private CheckableListItemModel _isRetransmitTestMessageToTheServer = new CheckableListItemModel { Text = Resource.RetransmitTestMessageToTheServer, IsVisible = false };

        #endregion

        #region -- Public properties --

        /// <summary>
        /// Gets or sets serial port settings.
        /// </summary>
        /// <value>The serial port settings.</value>
        public GroupListItemModel SerialPortSettingsGroup
        {
            get
            {
                return _serialPortSettingsGroup;
            }

            set
            {
                SetProperty(ref _serialPortSettingsGroup, value);
            }
        }

        /// <summary>
        /// Gets is active.
        /// </summary>
        /// <value>true if is active, false if not.</value>
        public bool IsActive => _isActive.Checked;

        /// <summary>
        /// Gets or sets the buffer flushing group.
        /// </summary>
        /// <value>The buffer flushing group.</value>
        public GroupListItemModel BufferFlushingGroup
        {
            get
            {
                return _bufferFlushingGroup;
            }

            set
            {
                SetProperty(ref _bufferFlushingGroup, value);
            }
        }

        /// <summary>
        /// Gets or sets the advanced port settings group.
        /// </summary>
        /// <value>The advanced port settings group.</value>
        public GroupListItemModel AdvancedPortSettingsGroup
        {
            get
            {
                return _advancedPortSettingsGroup;
            }

            set
            {
                SetProperty(ref _advancedPortSettingsGroup, value);
            }
        }

        /// <summary>
        /// Gets the title string of view.
        /// </summary>
        /// <value>The title string of view.</value>
        public override string Title => Resource.Rs232;

        #endregion

        #region -- Constructors --

        /// <summary>
        /// Builds and fills the controls before subscribing, so the items and combo lists already
        /// exist when the first configuration message is handled.
        /// </summary>
        public Rs232ViewModel(IMemoryMapService memoryMapService, IDataContext context)
        {
            _memoryMapService = memoryMapService;
            _context = context;

            // Must run before any load, because InitializeBufferFlushing indexes the ASCII item
            // list by the stored value.
            InitializeControls();
            InitializeGroups();
            AddActions();
            // The controls hold only their defaults until a NewConfigurationMessage arrives.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search));
        }

        #endregion

        #region -- Private helpers --

        private void InitializeControls()
        {
            // Resource.None is appended after the characters so it is always the last index, which
            // the load and save both treat as "no flushing character".
            _afterReceivingAsciiCharacter.ComboBoxItems = new List<object>(Functions.GetAllAsciiCharacters());
            _afterReceivingAsciiCharacter.ComboBoxItems.Add(Resource.None);
        }

        private void InitializeGroups()
        {
            // These group lists decide what the search finds.
            SerialPortSettingsGroup.Items = new List<ListItemModel> { _isActive, _baudRate, _parity, _stopBits, _flowControl };
            BufferFlushingGroup.Items = new List<ListItemModel> { _afterReceivingAsciiCharacter, _afterTime, _afterReceivingNumberOfCharacters };
            // The test items are nested under the checkbox, not placed directly in the advanced
            // group.
            _isCheckTestsSendByDeviceConnectedToThePort.Items = new List<ListItemModel> { _testMessage, _testPresenceEvery, _isRetransmitTestMessageToTheServer };
            AdvancedPortSettingsGroup.Items = new List<ListItemModel> { _isDisableDataReceiving, _isDisableDataSending, _isHalfDuplexMode, _isCheckTestsSendByDeviceConnectedToThePort };
        }

        private void AddActions()
        {
            // Keeps the four port combos visible only while the port is active, then notifies
            // listeners of IsActive.
            _isActive.ChangeStateAction = () =>
            {
                _baudRate.IsVisible = IsActive;
                _parity.IsVisible = IsActive;
                _stopBits.IsVisible = IsActive;
                _flowControl.IsVisible = IsActive;
                RaisePropertyChanged(() => IsActive);
            };
        }

        /// <summary>
        /// Gathers matches from all three groups under one group headed with this view's title.
        /// That group is appended to the message whatever SearchAssistant put into it.
        /// </summary>
        private void Search(SearchMessage message)
        {
            var rs232 = new SearchedElementsGroup
                        {
                            Header = Title,
                        };
            SearchAssistant.AddGroup(this, _serialPortSettingsGroup, rs232, message.SearchText);
            SearchAssistant.AddGroup(this, _bufferFlushingGroup, rs232, message.SearchText);
            SearchAssistant.AddGroup(this, _advancedPortSettingsGroup, rs232, message.SearchText);
            message.SearchElementsGroups.Add(rs232);
        }

        /// <summary>
        /// The message content is not read; values come from the current context's configuration.
        /// The options object is fetched once and shared by the two helpers that read flags from
        /// it.
        /// </summary>
        private void Initialize(NewConfigurationMessage message)
        {
            Config config = _context.CurrentContext.Config;
            var rs232Options = _memoryMapService.GetParam<TransmitterRs232Options>(config);

            InitializeSerialPortSettings(config);
            InitializeBufferFlushing(config, rs232Options);
            InitializeAdvancedPortSettings(config, rs232Options);
        }

        #endregion

        #region -- IContextUpdater implementation --

        /// <summary>
        /// Reads and writes the device's own configuration. The options object is fetched once, and
        /// the buffer-flushing and advanced helpers set flags on it. It is stored only at the final
        /// SetParam, so skipping that call would lose those flags.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            Config config = device.Config;
            var rs232Options = _memoryMapService.GetParam<TransmitterRs232Options>(config);

            UpdateContextSerialPortSettings(config);
            UpdateContextBufferFlushing(config, rs232Options);
            UpdateContextAdvancedPortSettings(config, rs232Options);

            _memoryMapService.SetParam(config, rs232Options);
        }

        private void InitializeSerialPortSettings(Config config)
        {
            // Determines both the active state and the selected baud rate.
            var baudRate = _memoryMapService.GetParam<TransmitterRs232BaudRate>(config).Value;

            // Any stored value below 1200, including the 0 written for an inactive port, loads as
            // inactive.
            _isActive.Checked = baudRate >= 1200;
            RaisePropertyChanged(() => IsActive);
            // A value missing from the list falls back to the first entry. For example, stored
            // 9600 selects 9600, while stored 0 or 250000 selects 1200.
            _baudRate.SelectedItem = _baudRate.ComboBoxItems.SingleOrDefault(e => (int)e == (int)baudRate) ?? _baudRate.ComboBoxItems.First();

            _parity.SelectedItem = _memoryMapService.GetParam<TransmitterRs232Parity>(config).Parity;

            var bitStopParam = _memoryMapService.GetParam<TransmitterRs232StopBit>(config);
            // A stored stop-bit value other than 1 or 2 selects the first entry, 1.
            _stopBits.SelectedItem = _stopBits.ComboBoxItems.SingleOrDefault(e => (byte)e == bitStopParam.Value) ?? _stopBits.ComboBoxItems.First();

            _flowControl.SelectedItem = _memoryMapService.GetParam<TransmitterRs232FlowControl>(config).FlowControl;
        }

        private void UpdateContextSerialPortSettings(Config config)
        {
            // An inactive port writes 0, which the load reads back as inactive. The (int) cast
            // relies on SelectedItem holding a boxed int, which the load guarantees through its
            // first-entry fallback.
            uint baudRate = (uint)(_isActive.Checked ? (int)_baudRate.SelectedItem : 0);
            _memoryMapService.SetParam<TransmitterRs232BaudRate>(config, baudRate);

            // The parity parameter is read, only its Parity member is replaced, and the object is
            // written back.
            var parityParam = _memoryMapService.GetParam<TransmitterRs232Parity>(config);
            parityParam.Parity = (TransmitterRs232Parity.ParityType)_parity.SelectedItem;
            _memoryMapService.SetParam(config, parityParam);

            // The (byte) unboxing requires the selection to come from the byte-typed stop-bit
            // list.
            _memoryMapService.SetParam<TransmitterRs232StopBit>(config, (byte)_stopBits.SelectedItem);

            // Same read, modify, write pattern as parity, changing only FlowControl.
            var flowControlParam = _memoryMapService.GetParam<TransmitterRs232FlowControl>(config);
            flowControlParam.FlowControl = (TransmitterRs232FlowControl.FlowControlType)_flowControl.SelectedItem;
            _memoryMapService.SetParam(config, flowControlParam);
        }

        private void InitializeBufferFlushing(Config config, TransmitterRs232Options rs232Options)
        {
            var afterReceivingAsciiCharacter = _memoryMapService.GetParam<TransmitterRs232BufferFlushingAfterReceivingAsciiCharacter>(config).Value;
            // When the option flag is set, the stored byte is used directly as the list index, so
            // it must fall inside the character range. For example, stored 13 selects item 13.
            // When the flag is clear, the last item, None, is selected.
            _afterReceivingAsciiCharacter.SelectedItem = rs232Options.IsRs232BufferFlushingAfterReceivingAsciiCharacter ?
                _afterReceivingAsciiCharacter.ComboBoxItems[afterReceivingAsciiCharacter] :
                _afterReceivingAsciiCharacter.ComboBoxItems[_afterReceivingAsciiCharacter.ComboBoxItems.Count - 1];

            // The stored interval is converted to seconds before being loaded into the time combo.
            var flushingAfterTime = Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TransmitterRs232BufferFlushingAfterTime>(config).Value);
            _afterTime.LoadValueFrom(flushingAfterTime, true);

            _afterReceivingNumberOfCharacters.Value = _memoryMapService.GetParam<TransmitterRs232BufferFlushingAfterCharacters>(config).Value;
        }

        private void UpdateContextBufferFlushing(Config config, TransmitterRs232Options rs232Options)
        {
            // The flag is set unless the selection is the last list entry, None, compared by
            // reference to that entry.
            rs232Options.IsRs232BufferFlushingAfterReceivingAsciiCharacter = _afterReceivingAsciiCharacter.SelectedItem != _afterReceivingAsciiCharacter.ComboBoxItems[_afterReceivingAsciiCharacter.ComboBoxItems.Count - 1];
            // The selected index is written as the byte and reloads to the same item. For example,
            // index 13 writes 13 with the flag set, while None writes 0 with the flag clear.
            byte afterReceivingAsciiChar = (byte)(rs232Options.IsRs232BufferFlushingAfterReceivingAsciiCharacter ? _afterReceivingAsciiCharacter.SelectedIndex : 0);
            _memoryMapService.SetParam<TransmitterRs232BufferFlushingAfterReceivingAsciiCharacter>(config, afterReceivingAsciiChar);

            // The seconds from the time combo are converted back to the stored units with
            // Converters.SecondsToTenMiliseconds.
            uint afterTime = (uint)Converters.SecondsToTenMiliseconds(_afterTime.SelectedValueInCustomValueType.Value);
            _memoryMapService.SetParam<TransmitterRs232BufferFlushingAfterTime>(config, afterTime);

            // The numeric control keeps the value within 1–255, so the uint written stays in that
            // range.
            _memoryMapService.SetParam<TransmitterRs232BufferFlushingAfterCharacters>(config, (uint)_afterReceivingNumberOfCharacters.Value);
        }

        private void InitializeAdvancedPortSettings(Config config, TransmitterRs232Options rs232Options)
        {
            // These four flags come from the options object that Initialize fetched, not from
            // separate parameters.
            _isDisableDataReceiving.Checked = rs232Options.IsDisableDataReceiving;
            _isDisableDataSending.Checked = rs232Options.IsDisableDataSending;
            _isHalfDuplexMode.Checked = rs232Options.IsHalfDuplexMode;
            _isRetransmitTestMessageToTheServer.Checked = rs232Options.IsRetransmitTestMessageToServer;

            // An interval of 0 unchecks the test box and leaves the time combo's previous
            // selection in place.
            var testPresenceEvery = Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TransmitterRs232TestPresenceEvery>(config).Value);
            _isCheckTestsSendByDeviceConnectedToThePort.Checked = testPresenceEvery > 0;
            if(_isCheckTestsSendByDeviceConnectedToThePort.Checked)
            {
                _testPresenceEvery.LoadValueFrom(testPresenceEvery, true);
            }

            // The test message is read through GetDtaParam, a different accessor from the other
            // settings.
            _testMessage.Value = _memoryMapService.GetDtaParam<TransmitterRs232TestMessage>(config).Message;
        }

        private void UpdateContextAdvancedPortSettings(Config config, TransmitterRs232Options rs232Options)
        {
            rs232Options.IsDisableDataReceiving = _isDisableDataReceiving.Checked;
            rs232Options.IsDisableDataSending = _isDisableDataSending.Checked;
            rs232Options.IsHalfDuplexMode = _isHalfDuplexMode.Checked;
            rs232Options.IsRetransmitTestMessageToServer = _isRetransmitTestMessageToTheServer.Checked;

            // When presence tests are unchecked, 0 is written, which the load reads back as
            // presence tests off.
            var testPresenceEvery = (uint)(_isCheckTestsSendByDeviceConnectedToThePort.Checked ?
                                                  Converters.SecondsToTenMiliseconds(_testPresenceEvery.SelectedValueInCustomValueType.Value) :
                                                  0);
            // The interval is written even when tests are off, so a stale value is replaced by 0.
            _memoryMapService.SetParam<TransmitterRs232TestPresenceEvery>(config, testPresenceEvery);

            // DtaParam param
            var testMessgeParam = _memoryMapService.GetDtaParam<TransmitterRs232TestMessage>(config);
            // Only Message is replaced on the fetched object before it is written back with
            // SetDtaParam.
            testMessgeParam.Message = _testMessage.Value;
            _memoryMapService.SetDtaParam(config, testMessgeParam);
        }

        #endregion

        #region -- services and context --

        /// <summary>
        /// Both are assigned only in the constructor; _context supplies the configuration for
        /// loading, while saving uses the device passed to UpdateContext.
        /// </summary>
        private readonly IMemoryMapService _memoryMapService;
        private readonly IDataContext _context;

        #endregion
    }
}
