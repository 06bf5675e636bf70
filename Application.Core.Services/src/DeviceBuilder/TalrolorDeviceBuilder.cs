/*
 * Turns a Talrolor panel's stored configuration and its list of enrolled wireless devices into one
 * populated device model. Every step writes into the single device instance held by the builder,
 * and later steps read what earlier ones left there. AddConfig must run before AddUsers, because
 * the administrator's code length is read from the device's Config. AddUsers must run before
 * remotes and smart tags are attached, because their owners are looked up in the device's Users.
 * Devices arrive either as domain WirelessDevice lists, with settings read from the config memory
 * map, or as snapshot packets whose sections carry line numbers, names, partition masks and button
 * functions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Application.Core.Domain.ConnectionChannel.ConnectionChannelTypes;
using Application.Core.Domain.ConnectionChannel;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.Partitions;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.SmartTag;
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Domain;
using Application.Core.Exceptions;
using Application.Core.Factories;
using Application.Core.Resources;
using Application.Core.Tcl.Domain.Configuration;
using Application.Core.Utils;

using NLog;

using WirelessRemoteController = Application.Core.Domain.WirelessDevices.RemoteControllers.RemoteController;


namespace Application.Core.Services.DeviceBuilder
{
    /// <summary>
    /// Fluent builder that fills one ITalrolorDevice in place. Each Add method mutates the device passed
    /// to the constructor and returns this, so the call order decides what later steps can look up
    /// (users before remotes and tags, config before users, inputs before line checks).
    /// </summary>
    public class TalrolorDeviceBuilder
    {

        /// <summary>
        /// Reads typed parameters from a Config, keyed by line, output or partition index. Nearly
        /// every step that derives a setting goes through it.
        /// </summary>
        private readonly IMemoryMapService _memoryMapService;
        private readonly IWirelessDeviceService _wirelessDeviceService;
        /// <summary>
        /// Used only to deserialize the monitoring events block from the first DTA parameter.
        /// </summary>
        private readonly IBinarySerializeService _serializeService;
        /// <summary>
        /// The one instance every Add method mutates and Build returns. Its collections persist
        /// across calls, so calling the same Add twice appends twice.
        /// </summary>
        private readonly ITalrolorDevice _device;
        private readonly ISmartDeviceService _smartDeviceService;
        protected Logger _logger;
        /// <summary>
        /// Sequential numbers for remotes and smart tags taken from snapshot packets. AddDevices
        /// resets both to 0, so the first remote gets Number 0, the next 1, and so on, in packet
        /// order.
        /// </summary>
        uint CurrentRemoteId;
        uint CurrentSmartTagId;

        /// <summary>
        /// Both constructors assign the same fields. They differ only in where the device parameter
        /// sits, so the argument order at the call site selects the overload.
        /// </summary>
        public TalrolorDeviceBuilder(IMemoryMapService memoryMapService, IBinarySerializeService serializeService, IWirelessDeviceService wirelessDeviceService, ISmartDeviceService smartDeviceService, ITalrolorDevice blankDevice)
        {
            _memoryMapService = memoryMapService;
            _serializeService = serializeService;
            _wirelessDeviceService = wirelessDeviceService;
            _smartDeviceService = smartDeviceService;
            _device = blankDevice;
            _logger = LogManager.GetCurrentClassLogger();
        }

        public TalrolorDeviceBuilder(IMemoryMapService memoryMapService, IBinarySerializeService serializeService, IWirelessDeviceService wirelessDeviceService, ITalrolorDevice createdDevice, ISmartDeviceService smartDeviceService)
        {
            _memoryMapService = memoryMapService;
            _serializeService = serializeService;
            _wirelessDeviceService = wirelessDeviceService;
            _smartDeviceService = smartDeviceService;
            _device = createdDevice;
            _logger = LogManager.GetCurrentClassLogger();
        }

        public IDevice Build()
        {
            // Returns the same instance that was passed in, not a copy. Add calls made after Build
            // still change the returned object.
            return _device;
        }

        #region AddUsers

        public TalrolorDeviceBuilder AddUsers(ICollection<User> users)
        {
            // Reads the device's Config, so AddConfig (or another assignment of Config) has to
            // come first.
            int administratorCodeLength = _memoryMapService.GetParam<TalrolorUserCodeLength>(_device.Config).Value;

            // A null argument is treated as an empty list, so the administrator check below still
            // runs.
            if(users == null)
                users = new List<User>();

            // User Id 0 marks the administrator. The null-conditional lets null entries in the
            // list pass the check without throwing.
            var hasAdministrator = users.Any(u => u?.Id == 0);

            // When the device already has users, an administrator among them also counts. This
            // stops a second AddUsers call from adding another administrator.
            if(_device.Users == null)
            {
                _device.Users = new List<User>();
            }
            else if(!hasAdministrator)
            {
                hasAdministrator = _device.Users.Any(u => u?.Id == 0);
            }

            if(!hasAdministrator)
            {
                // The generated administrator is added before the incoming users, so it sits first
                // in the collection. Incoming users are appended as given, with no duplicate-Id
                // check.
                _device.Users.Add(UserFactory.GetAdministrator(_device.Counts.Partitions, administratorCodeLength));

            }
            
            foreach(var user in users)
            {
                _device.Users.Add(user);
            }

            return this;
        }
        #endregion

        #region AddDetectorsAndLoadConfig

        /// <summary>
        /// Builds wireless inputs from domain devices. Each input's line settings come from config
        /// entries indexed by the input's Id.
        /// </summary>
        public TalrolorDeviceBuilder AddDetectors(ICollection<WirelessDevice> wirelessDevices, Config config)
        {
            if(wirelessDevices == null)
                return this;

            if(_device.WirelessInputs == null)
                _device.WirelessInputs = new ObservableCollection<WirelessInput>();

            foreach(WirelessDevice wirelessDevice in wirelessDevices)
            {
                // The line check relies on WirelessInputs, which was created just above if it was
                // missing. It throws on the first device whose number is already taken by an
                // earlier input, or by a zoned siren.
                if(CheckForLineInUsed(wirelessDevice.Number))
                    throw new WirelessDeviceException(Resource.ThereIsAlreadyDeviceWithThisLineNumber);
                
                var input = InputFactory.GetWirelessInput(wirelessDevice);
                var deviceId = input.Id;

                var inputOptions = _memoryMapService.GetParam<TalrolorInputOptions>(config, deviceId);
                var inputMode = _memoryMapService.GetParam<TalrolorInputMode>(config, deviceId);

                if(deviceId >= _device.Counts.WiredInputs || inputOptions.IsDisabled || inputMode.Mode == InputMode.DeviceIsIgnored)
                {
                    input.Name = _memoryMapService.GetParam<TalrolorInputName>(config, deviceId).Value;
                    // Mode is taken from config, as in the snapshot path in AddDetector.
                    input.Mode = inputMode.Mode;
                    input.Delay = (uint)Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TalrolorInputDelay>(config, deviceId).Value);
                    input.IsAlarmAfterTimeForExit = inputOptions.IsAlarmAfterTimeForExit;
                    input.ResponseType = (InputResponseType)_memoryMapService.GetParam<TalrolorInputResponseType>(config, deviceId).Value;
                    input.IsIgnoreDuringArming = inputOptions.IsIgnoreDuringArming;
                    input.IsChime = inputOptions.IsChime;
                    var disruptions = _memoryMapService.GetParam<TalrolorInputInterlockingDisruptions>(config, deviceId).Value;
                    input.InterlockingDisruptions = disruptions;
                    // Interlocking is considered on whenever at least one disruption is
                    // configured. A count of 0 turns it off.
                    input.IsInterlocking = disruptions > 0;
                    input.IsInterlockingPermanent = inputMode.IsInterlockingPermanent;
                    input.IsInterlockingAfterTimeForExit = inputOptions.IsInterlockingAfterTimeForExit;
                    // Partition membership is one flag per partition index, taken from the input
                    // options bit for that partition.
                    for(byte i = 0; i < _device.Counts.Partitions; i++)
                    {
                        input.Partitions.Add(i, inputOptions.GetPartition(i));
                    }
                    _device.WirelessInputs.Add(input);
                }
                else
                {
                    _logger.Warn($"Wireless device assigned to line {deviceId} is ignored - line is active as Wired");
                }
            }

            return this;
        }
        #endregion

        #region AddSmartDeviceAndLoadConfig

        public TalrolorDeviceBuilder AddSmartDevices(ICollection<SmartDevice> smartDevices)
        {
            // Smart devices are appended without any line or Id check.
            if(smartDevices == null) { return this; }
            if(_device.SmartDevices == null) { _device.SmartDevices = new ObservableCollection<SmartDevice>(); }
            foreach(var smartDevice in smartDevices) { _device.SmartDevices.Add(smartDevice); }
            return this;
        }
        #endregion

        /// <summary>
        /// Builds remote controllers from domain devices. The owner comes from config by device
        /// number, so Users must already be filled.
        /// </summary>
        public TalrolorDeviceBuilder AddRemoteControllers(ICollection<WirelessDevice> wirelessDevices, Config config)
        {
            if(wirelessDevices == null)
                return this;

            if(_device.RemoteControllers == null)
                _device.RemoteControllers = new ObservableCollection<RemoteController>();

            foreach(var wirelessDevice in wirelessDevices)
            {
                var remote = RemoteControllerFactory.GetRemoteController(wirelessDevice, _device.Type);

                // The wireless device number doubles as the config index for this remote's user
                // and button parameters.
                var deviceId = (int)wirelessDevice.Number;

                var userId = _memoryMapService.GetParam<TalrolorRemoteControllerUserNumber>(config, deviceId).Value;

                // SingleOrDefault gives null when no user has that Id, and throws when several
                // users share it. The unassigned Id maps to the factory's placeholder user instead
                // of a lookup.
                remote.User = userId != UserFactory.UnassignedUserId
                    ? (IUser)_device.Users.SingleOrDefault(e => e.Id == userId)
                    : UserFactory.GetUnassignedUser();
                
                if(wirelessDevice is WirelessRemoteController wirelessDeviceRemoteController)
                {
                    // The array is sized by how many default functions this remote model has for
                    // the device type. Only the first slots, up to MaxButtons, are read from
                    // config.
                    var buttonsDescriptionCount = wirelessDeviceRemoteController.GetButtonsDefaultFunctions(_device.Type).Length;
                    remote.ButtonFunctions = new UniversalValue[buttonsDescriptionCount];

                    var remoteButtons = _memoryMapService.GetParam<TalrolorRemoteControllerButtons>(config, deviceId);

                    for(int j = 0; j < buttonsDescriptionCount && j < TalrolorRemoteControllerButtons.MaxButtons; j++)
                    {
                        var value = remoteButtons.GetValue(j);

                        // Each raw config value is mapped to one of the functions the device
                        // allows. For example, raw value 3 becomes the entry for 3 in
                        // RemoteControlButtonFunctionsAvailable.
                        remote.ButtonFunctions[j] = UniversalValuesList.FromValue(value, _device.Properties.RemoteControlButtonFunctionsAvailable);
                    }

                    if(wirelessDevice is IRemoteWithExtraButtons remoteWithExtraButtons)
                    {
                        // Slots from MaxButtons up to the array length are filled from the
                        // device's own extra-button functions, with Nop once that array runs out.
                        // When ExtraButtonsFunctions is null, the comparison with null is false,
                        // so every extra slot gets Nop. When the model has no more buttons than
                        // MaxButtons, the loop bound is zero or negative and nothing runs.
                        for(int j = 0; j < buttonsDescriptionCount - TalrolorRemoteControllerButtons.MaxButtons; j++)
                            remote.ButtonFunctions[j + TalrolorRemoteControllerButtons.MaxButtons] = j < remoteWithExtraButtons.ExtraButtonsFunctions?.Length ? remoteWithExtraButtons.ExtraButtonsFunctions[j] : ButtonFunction.Nop;
                    }
                }

                _device.RemoteControllers.Add(remote);
            }
            
            return this;
        }


        internal TalrolorDeviceBuilder AddSmartHomeConfiguration(SmartHomeConfiguration smartHomeConfiguration)
        {
            if(smartHomeConfiguration == null)
                return this;

            // A null configuration leaves any existing one untouched rather than clearing it.
            _device.SmartHomeConfiguration = smartHomeConfiguration;
            return this;
        }

        public TalrolorDeviceBuilder AddSmartTags(ICollection<WirelessDevice> wirelessDevices)
        {
            if(wirelessDevices == null)
                return this;

            if(_device.SmartTags == null)
                _device.SmartTags = new ObservableCollection<SmartTag>();

            if(wirelessDevices != null)
            {
                foreach(var wirelessDevice in wirelessDevices)
                {
                    // The factory receives a snapshot list of the current users to resolve each
                    // tag's owner, so AddUsers must have run.
                    var smartTag = SmartTagFactory.GetSmartTag(_device.Users.OfType<IUser>().ToList(), wirelessDevice);
                    _device.SmartTags.Add(smartTag);
                }
            }

            return this;
        }


        /// <summary>
        /// Builds wireless outputs (sirens) from domain devices. Where the output Id comes from,
        /// and which config entries name it, depends on whether the panel supports zoned sirens.
        /// </summary>
        public TalrolorDeviceBuilder AddWirelessOutputs(ICollection<WirelessDevice> wirelessDevices, Config config)
        {
            if(wirelessDevices == null) { return this; }
            if(_device.WirelessOutputs == null)
                _device.WirelessOutputs = new ObservableCollection<WirelessOutput>();
            foreach(var wirelessDevice in wirelessDevices)
            {
                // With zoned sirens, an output also claims an input line number, so it is checked
                // against inputs and other outputs.
                if(CheckForLineInUsed(wirelessDevice.Number))
                    throw new WirelessDeviceException(Resource.ThereIsAlreadyDeviceWithThisLineNumber);
                var output = OutputFactory.GetWirelessOutput(wirelessDevice);
                int outputId = 0;
                if(_device.Properties.Support.WirelessSirenWithZones)
                {
                    // With zoned sirens, the output Id is taken from the Keeloq resync counter of
                    // the device. Otherwise the factory's Id stands, and the device Number is
                    // recomputed from it.
                    output.Id = wirelessDevice.KeeloqCounter.Resync;
                    outputId = output.Id;
                }
                else
                {
                    outputId = output.Id;
                    if(_device != null)
                        output.WirelessDevice.Number = (uint)_device.WirelessOutputIdToNumber(outputId);
                }

                // The duplicate-output check runs only for Ids inside the wireless output range.
                // An Id outside that range skips the check and is still added.
                if(outputId >= 0 && outputId < _device.Counts.WirelessOutputs)
                    if(CheckForLineOutWirelessUsed(outputId))
                        throw new WirelessDeviceException(Resource.ThereIsAlreadyDeviceWithThisOutputNumber);

                if(_device.Properties.Support.WirelessSirenWithZones)
                {
                    var deviceNumber = (int)wirelessDevice.Number;
                    // Zoned sirens are named and partitioned like inputs, indexed by device
                    // number. Plain outputs use the output parameters, indexed by output Id.
                    output.Name = _memoryMapService.GetParam<TalrolorInputName>(config, deviceNumber).Value;
                    var inputOptions = _memoryMapService.GetParam<TalrolorInputOptions>(config, deviceNumber);
                    for(short i = 0; i < _device.Counts.Partitions; i++)
                    {
                        output.Partitions.Add(i, inputOptions.GetPartition(i));
                    }
                }
                else
                {
                    output.Name = _memoryMapService.GetParam<TalrolorWirelessOutputName>(config, outputId).Value;
                    var options = _memoryMapService.GetParam<TalrolorWirelessOutputOptions>(config, outputId);
                    for(short i = 0; i < _device.Counts.Partitions; i++)
                    {
                        output.Partitions.Add(i, options.GetPartition(i));
                    }
                }

                // If reading the duration or type throws, the output falls back to the parameter's
                // default duration and to pulse mode.
                try { output.Duration = (uint)Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TalrolorWirelessOutputDuration>(config, outputId).Value); ; }
                catch(Exception) { output.Duration = TalrolorWirelessOutputDuration.Default; }
                try { output.Type = (OutputType)_memoryMapService.GetParam<TalrolorWirelessOutputType>(config, outputId).Value; }
                catch(Exception) { output.Type = OutputType.PulseMode; ; }

                if(_device.Properties.Support.EmergencyButtons)
                {
                    // Emergency button bits list wired outputs first, so a wireless output is
                    // offset by the wired count. With 4 wired outputs, output Id 1 reads button
                    // bit 5.
                    var emergencyButtonNumber = _device.Counts.WiredOutputs + output.Id;
                    output.IsEmergencyButtonFire = _memoryMapService.GetParam<TalrolorEmergencyButtonFire>(config).GetButton(emergencyButtonNumber);
                    output.IsEmergencyButtonHelp = _memoryMapService.GetParam<TalrolorEmergencyButtonHelp>(config).GetButton(emergencyButtonNumber);
                    output.IsEmergencyButtonPanic = _memoryMapService.GetParam<TalrolorEmergencyButtonPanic>(config).GetButton(emergencyButtonNumber);
                }

                _device.WirelessOutputs.Add(output);
            }

            return this;
        }

        /// <summary>
        /// Keypads are stored among wireless inputs and share the same line-number space as
        /// detectors.
        /// </summary>
        public TalrolorDeviceBuilder AddKeypads(ICollection<WirelessDevice> wirelessDevices, Config config)
        {
            if(wirelessDevices == null)
                return this;

            if(_device.WirelessInputs == null)
                _device.WirelessInputs = new ObservableCollection<WirelessInput>();

            foreach(var wirelessDevice in wirelessDevices)
            {
                if(CheckForLineInUsed(wirelessDevice.Number))
                    throw new WirelessDeviceException(Resource.ThereIsAlreadyDeviceWithThisLineNumber);

                var keypad = InputFactory.GetWirelessKeypad(wirelessDevice);

                var deviceId = keypad.Id;

                var inputMode = _memoryMapService.GetParam<TalrolorInputMode>(config, deviceId);
                keypad.IsInterlockingPermanent = inputMode.IsInterlockingPermanent;

                keypad.ResponseType = (InputResponseType)_memoryMapService.GetParam<TalrolorInputResponseType>(config, deviceId).Value;
                var inputOptions = _memoryMapService.GetParam<TalrolorInputOptions>(config, deviceId);
                for(byte i = 0; i < _device.Counts.Partitions; i++)
                {
                    keypad.Partitions.Add(i, inputOptions.GetPartition(i));
                }

                // A keypad may belong to at most one partition. When config flags two or more, all
                // flags are cleared. For example, {0: true, 1: true} becomes {0: false, 1: false}.
                if(keypad.Partitions.Values.Count(p => p) > 1)
                {
                    // Walks by index and rewrites values for keys that already exist. No key is
                    // added or removed, so the partition count stays the same.
                    for(int i = 0; i < keypad.Partitions.Count; i++)
                    {
                        var key = keypad.Partitions.Keys.ElementAt(i);
                        keypad.Partitions[key] = false;
                    }
                }

                keypad.Name = _memoryMapService.GetParam<TalrolorInputName>(config, deviceId).Value;
                _device.WirelessInputs.Add(keypad);
            }

            return this;
        }

        #region LoadFromSnap

        /// <summary>
        /// Loads devices from snapshot packets. Each packet's sections decide whether it becomes a
        /// smart device or a typed wireless device.
        /// </summary>
        public TalrolorDeviceBuilder AddDevices(ICollection<DeviceSnapL> devices, Config config)
        {
            // Counters restart on every call, so numbering depends only on the order of packets in
            // this collection.
            CurrentRemoteId = 0;
            CurrentSmartTagId = 0;
            foreach(DeviceSnapL device in devices)
            {
                uint snapSN = device.SerialNumber;
                var sections = device.Sections;
                
                ushort? productCode = null;
                // The product code section is optional. When it is absent, the device instance is
                // resolved from the serial number alone, with a null code.
                if(sections.Any(s => s.Type == SectionType.ProductCode))
                    productCode = (ushort)SectionValue.GetValueOfType<int>(sections, SectionType.ProductCode);

                // A Z-Wave data section marks a smart device, built entirely from its sections and
                // appended to the existing SmartDevices collection.
                if(sections.Any(s => s.Type == SectionType.Z_Wave_Data))
                {
                    SmartDevice smartDevice = _smartDeviceService.CreateSmartDeviceFromSections(sections);
                    _device.SmartDevices.Add(smartDevice);
                }
                else
                {
                    var wirelessDevice = _wirelessDeviceService.GetDeviceInstance(snapSN, productCode, 0);
                    try
                    {
                        // Types not listed here, such as outputs other than sirens, fall through
                        // the switch and are dropped without a message.
                        switch(wirelessDevice.Type)
                        {
                            case WirelessDeviceType.Detector:
                            case WirelessDeviceType.FlameDetector:
                            case WirelessDeviceType.GlassBreakDetector:
                            case WirelessDeviceType.SmokeDetector:
                                AddDetector(sections, wirelessDevice, config);
                                break;
                            case WirelessDeviceType.SmartTag:
                                AddSmartTag(sections, wirelessDevice);
                                break;
                            case WirelessDeviceType.Keypad:
                                AddKeypad(sections, wirelessDevice);
                                break;
                            case WirelessDeviceType.RemoteController:
                                AddRemoteController(sections, wirelessDevice, config);
                                break;
                            case WirelessDeviceType.Siren:
                                AddSiren(sections, wirelessDevice, config);
                                break;
                        }
                    }
                    catch
                    {
                        _logger.Error($"Cannot build device {wirelessDevice.TypeAndSerialNumber}.");
                        throw;
                    }
                }
            }

            return this;
        }

        /// <summary>
        /// Tests bit 'number' of a partition mask. For mask 0b0101, number 2 gives 5 &amp; 4 = 4,
        /// which is true, and number 1 gives 5 &amp; 2 = 0, which is false.
        /// </summary>
        private bool IsPartitionSet(int mask, int number)
        {
            return (mask & (1 << number)) != 0;
        }

        private void AddDetector(ICollection<SectionValue> sections, WirelessDevice wrlssDevice, Config config)
        {
            var deviceId = SectionValue.GetValueOfType<int>(sections, SectionType.LineIn) - 1;
            wrlssDevice.Number = (uint)deviceId;
            var detector = InputFactory.GetWirelessInput(wrlssDevice);
            if(CheckForLineInUsed(wrlssDevice.Number))
                throw new WirelessDeviceException(Resource.ThereIsAlreadyDeviceWithThisLineNumber);

            var options = _memoryMapService.GetParam<TalrolorInputOptions>(config, deviceId);
            var inputMode = _memoryMapService.GetParam<TalrolorInputMode>(config, deviceId);
            // Name, LED signalling and frequent-alarm flags come from the packet. Mode, delay,
            // response and interlocking come from config at the same line.
            detector.Name = SectionValue.GetValueOfType<string>(sections, SectionType.Name);
            detector.Mode = inputMode.Mode;
            detector.Delay = (uint)Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TalrolorInputDelay>(config, deviceId).Value);
            detector.IsAlarmAfterTimeForExit = options.IsAlarmAfterTimeForExit;

            var responseType = _memoryMapService.GetParam<TalrolorInputResponseType>(config, deviceId).Value;
            detector.ResponseType = (InputResponseType)responseType;
            detector.IsIgnoreDuringArming = options.IsIgnoreDuringArming;
            detector.IsChime = options.IsChime;

            if(sections.Any(s => s.Type == SectionType.SignalLED))
                detector.SignalAlarmWithLED = SectionValue.GetValueOfType<int>(sections, SectionType.SignalLED) == 1;
            if(sections.Any(s => s.Type == SectionType.VeryFrequentAlarms))
                detector.VeryFrequentAlarms = SectionValue.GetValueOfType<int>(sections, SectionType.VeryFrequentAlarms) == 1;

            // The extra LineIn lookup falls back to -1. A found value is shifted down by one, the
            // same one-based to zero-based shift used for the line itself, so 3 becomes 2 while -1
            // stays -1.
            var externalWiredDetector = SectionValue.GetValueIfAny(sections, SectionType.LineIn, -1, 1);
            if(externalWiredDetector >= 0) { externalWiredDetector--; }
            detector.ExternalWiredDetector = externalWiredDetector;

            var disruptions = _memoryMapService.GetParam<TalrolorInputInterlockingDisruptions>(config, deviceId).Value;
            detector.InterlockingDisruptions = disruptions;
            detector.IsInterlocking = disruptions > 0;
            detector.IsInterlockingPermanent = inputMode.IsInterlockingPermanent;
            detector.IsInterlockingAfterTimeForExit = options.IsInterlockingAfterTimeForExit;

            // A missing Partitions section yields mask 0, which puts the detector in no partition.
            var partitions = SectionValue.GetValueIfAny(sections, SectionType.Partitions, 0);

            for(byte i = 0; i < _device.Counts.Partitions; i++)
            {
                detector.Partitions.Add(i, IsPartitionSet(partitions, i));
            }

            _device.WirelessInputs.Add(detector);
        }

        private void AddSiren(ICollection<SectionValue> sections, WirelessDevice wrlssDevice, Config config)
        {
            // A siren carries both an input line, one-based like detectors, and an output number
            // that the device converts to an output Id.
            var deviceId = SectionValue.GetValueOfType<int>(sections, SectionType.LineIn) - 1;
            var output = _device.WirelessOutputNumberToId(SectionValue.GetValueOfType<int>(sections, SectionType.LineOut));
            wrlssDevice.Number = (uint)deviceId;

            // Both the input line and the output Id must be free. Either clash throws before
            // anything is added.
            if(CheckForLineInUsed(wrlssDevice.Number))
                throw new WirelessDeviceException(Resource.ThereIsAlreadyDeviceWithThisLineNumber);
            if(CheckForLineOutWirelessUsed(output))
                throw new WirelessDeviceException(Resource.ThereIsAlreadyDeviceWithThisOutputNumber);


            var wirelessOutput = OutputFactory.GetWirelessOutput(wrlssDevice);
            wirelessOutput.Id = (ushort)output;
            wirelessOutput.Name = SectionValue.GetValueOfType<string>(sections, SectionType.Name);

            wirelessOutput.Duration = (uint)Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TalrolorWirelessOutputDuration>(config, output).Value);
            wirelessOutput.Type = (OutputType)_memoryMapService.GetParam<TalrolorWirelessOutputType>(config, output).Value;

            // Partition membership comes from the packet's bitmask rather than from config.
            var partition = SectionValue.GetValueIfAny(sections, SectionType.Partitions, 0);
            for(byte i = 0; i < _device.Counts.Partitions; i++)
            {
                wirelessOutput.Partitions.Add(i, IsPartitionSet(partition, i));
            }

            try { wirelessOutput.Duration = (uint)Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TalrolorWirelessOutputDuration>(config, output).Value); }
            catch(Exception) { wirelessOutput.Duration = TalrolorWirelessOutputDuration.Default; }
            try { wirelessOutput.Type = (OutputType)_memoryMapService.GetParam<TalrolorWirelessOutputType>(config, output).Value; }
            catch(Exception) { wirelessOutput.Type = OutputType.PulseMode; }

            _device.WirelessOutputs.Add(wirelessOutput);
        }

        private void AddRemoteController(ICollection<SectionValue> sections, WirelessDevice wrlssDevice, Config config)
        {
            // Remotes in a snapshot carry no line number, so they are numbered in the order they
            // appear.
            wrlssDevice.Number = CurrentRemoteId++;

            // The remote model is chosen by the config's device type, where the domain path uses
            // the device's own type.
            var remote = RemoteControllerFactory.GetRemoteController(wrlssDevice, config.DeviceType);
            remote.User = UserFactory.GetUnassignedUser();

            // The remote starts unassigned and gets an owner only when a UserNumber section is
            // present. An Id not found among Users gives a null owner.
            if(sections.Any(s => s.Type == SectionType.UserNumber))
            {
                var userId = SectionValue.GetValueOfType<int>(sections, SectionType.UserNumber);
                remote.User = userId != UserFactory.UnassignedUserId
                    ? (IUser)_device.Users.SingleOrDefault(e => e.Id == userId)
                    : UserFactory.GetUnassignedUser();
            }

            foreach(var section in sections.Where(s => s.Type == SectionType.RemoteFunction))
            {
                // Only sections with exactly two values, a one-based button number and a function
                // value, are applied. Other shapes are ignored.
                if(section.Values.Count == 2)
                {
                    var btnNumber = (int)section.Values[0];
                    var btnFunctionValue = (int)section.Values[1];
                    var buttonFunctionsLength = remote.ButtonFunctions.Length;
                    // A button number past the array grows it to exactly that length. For example,
                    // a length of 4 and button 6 give a new array of 6. Slots 0 to 3 are copied,
                    // slot 5 is set, and slot 4 keeps the default null.
                    if(btnNumber > buttonFunctionsLength)
                    {
                        var newFunctionsArray = new UniversalValue[btnNumber];
                        remote.ButtonFunctions.CopyTo(newFunctionsArray, 0);
                        newFunctionsArray[btnNumber - 1] = UniversalValuesList.FromValue(btnFunctionValue, _device.Properties.RemoteControlButtonFunctionsAvailable);
                        remote.ButtonFunctions = newFunctionsArray;
                    }
                    else
                        remote.ButtonFunctions[btnNumber - 1] = UniversalValuesList.FromValue(btnFunctionValue, _device.Properties.RemoteControlButtonFunctionsAvailable);
                }
            }

            _device.RemoteControllers.Add(remote);
        }

        private void AddSmartTag(ICollection<SectionValue> sections, WirelessDevice wrlssDevice)
        {
            // Smart tags are numbered in packet order, like remotes, from a separate counter.
            wrlssDevice.Number = CurrentSmartTagId++;
            var smartTag = SmartTagFactory.GetSmartTag(wrlssDevice);

            // Without a UserNumber section, the tag keeps whatever owner the factory gave it.
            if(sections.Any(s => s.Type == SectionType.UserNumber))
            {
                var userId = SectionValue.GetValueOfType<int>(sections, SectionType.UserNumber);
                smartTag.User = userId != UserFactory.UnassignedUserId
                    ? (IUser)_device.Users.SingleOrDefault(e => e.Id == userId)
                    : UserFactory.GetUnassignedUser();
            }

            _device.SmartTags.Add(smartTag);
        }

        private void AddKeypad(ICollection<SectionValue> sections, WirelessDevice wrlssDevice)
        {
            var deviceId = SectionValue.GetValueOfType<int>(sections, SectionType.LineIn) - 1;
            wrlssDevice.Number = (uint)deviceId;
            var keypad = InputFactory.GetWirelessKeypad(wrlssDevice);

            keypad.Name = SectionValue.GetValueOfType<string>(sections, SectionType.Name);
            if(CheckForLineInUsed(wrlssDevice.Number))
                throw new WirelessDeviceException(Resource.ThereIsAlreadyDeviceWithThisLineNumber);


            var partition = SectionValue.GetValueIfAny(sections, SectionType.Partitions, 0);
            // Only a mask with exactly one of the lowest four bits set is accepted. For example,
            // 0b0100 puts the keypad in partition 2, while 0b0110 or 0b10000 becomes 0, so it is
            // in no partition.
            if(!new[] { 0b1, 0b10, 0b100, 0b1000 }.Contains(partition))
            {
                partition = 0;
            }
            for(byte i = 0; i < _device.Counts.Partitions; i++)
            {
                keypad.Partitions.Add(i, IsPartitionSet(partition, i));
            }

            _device.WirelessInputs.Add(keypad);
        }

        #endregion

        public TalrolorDeviceBuilder AddConfig(Config config)
        {
            // Config is stored before the steps below run, because they and later builder calls
            // read it from the device.
            _device.Config = config;
            AddMonitoringEvents(_device, config);
            AddPartitions(config);
            // Partitions, wired inputs, wired outputs and channels are appended to collections the
            // device must already provide. None of them are created here.
            AddWiredInputs(config, _device.Properties.Support);
            AddWiredOutputs(config);
            SetSelectedChannels(config, _device.Properties.Support);

            return this;
        }

        private bool CheckForLineInUsed(uint id)
        {
            // With zoned sirens, outputs also hold input line numbers, so both collections are
            // searched. WirelessInputs must be non-null, and so must WirelessOutputs when that
            // feature is on.
            return _device.WirelessInputs.Any(d => d.WirelessDevice.Number == id) ||
                (_device.Properties.Support.WirelessSirenWithZones && _device.WirelessOutputs.Any(d => d.WirelessDevice.Number == id));
        }

        private bool CheckForLineOutUsed(int id)
        {
            return _device != null && _device.WirelessOutputs.Any(d => d.Id == id) ||
                _device.WiredOutputs.Any(d => d.Id == id);
        }

        private bool CheckForLineOutWirelessUsed(int id)
        {
            // Matches on output Id, not on the wireless device number.
            return _device.WirelessOutputs.Any(d => d.Id == id);
        }

        #region FromConfig

        private void AddMonitoringEvents(IDevice device, Config config)
        {
            // Only the first DTA parameter holds the monitoring events. ElementAt(0) throws when
            // DtaParams is empty.
            var configMemorySection = config.DtaParams.ElementAt(0);
            if(configMemorySection != null)
                _device.MonitoringEvents = _serializeService.Deserialize<TalrolorMonitoringEvents>(configMemorySection.GetValue().Data, true);

            if(configMemorySection != null)
            {
                // A null result or an empty event list is taken as bytes in the wrong order. The
                // same data is then deserialized again, reversed, and that second result is kept
                // even if it is also empty.
                if(_device.MonitoringEvents is null || _device.MonitoringEvents.Events?.Count == 0)
                {
                    _logger.Error("Reversed DTA Param");

                    _device.MonitoringEvents = _serializeService.Deserialize<TalrolorMonitoringEvents>(configMemorySection.GetValue().Data.Reverse().ToArray(), true);
                }
            }
        }

        private void AddPartitions(Config config)
        {
            // Disabled partitions are skipped, so Ids can have gaps. With 4 partitions and
            // partition 1 disabled, the device gets partitions 0, 2 and 3.
            for(short i = 0; i < _device.Counts.Partitions; i++)
            {
                // get partition options
                var partitionOptions = _memoryMapService.GetParam<TalrolorPartitionOptions>(config, i);

                if(!partitionOptions.IsDisable)
                {
                    TalrolorPartition partition = PartitionFactory.GetPartition(i);
                    partition.Name = _memoryMapService.GetParam<TalrolorPartitionName>(config, i).Value;
                    var parOpt = _memoryMapService.GetParam<TalrolorPartitionOptions>(config, i);
                    // Config stores "not signalling" flags, so each is inverted. A stored true
                    // means no entry or exit sound.
                    partition.IsSoundSignallingOfTimeForEntry = !parOpt.IsNotSoundSignalingOfTimeForEntry;
                    partition.IsSoundSignallingOfTimeForExit = !parOpt.IsNotSoundSignalingOfTimeForExit;
                    partition.IsDefault = parOpt.IsDefault;
                    partition.TimeForExit = (short)Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TalrolorPartitionTimeForExit>(config, i).Value);
                    partition.AlarmTime = (short)Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TalrolorPartitionAlarmTime>(config, i).Value);

                    // Auto-arming and auto-disarming timers are read only when the panel supports
                    // them. Otherwise they keep the factory values.
                    if(_device.Properties.Support.PartitionAutoArming)
                    {
                        var auto = _memoryMapService.GetParam<TalrolorPartitionAutoArmimgTimer>(config, i);
                        partition.AutoArmingTime = auto.Time;
                        partition.IsAutoArmingTime = auto.IsEnable;
                        var autoDisArm = _memoryMapService.GetParam<TalrolorPartitionAutoDisarmingTimer>(config, i);
                        partition.AutoDisarmingTime = autoDisArm.Time;
                        partition.IsAutoDisarmingTime = autoDisArm.IsEnable;
                    }

                    _device.Partitions.Add(partition);
                }
            }
        }



        private void AddWiredInputs(Config config, DeviceSupportedProperties support)
        {
            List<TalrolorWiredInput> teolInputs = new List<TalrolorWiredInput>();

            // With TEOL support, the loop runs AddToTEOLInput extra Ids past the wired range. Each
            // extra Id stands for a second line on an existing wired input.
            int wiredInputsCount = support.TEOL
                    ? _device.Counts.WiredInputs + Constants.AddToTEOLInput
                    : _device.Counts.WiredInputs;

            for(short id = 0; id < wiredInputsCount; id++)
            {
                var options = _memoryMapService.GetParam<TalrolorInputOptions>(config, id);

                // Disabled and ignored lines produce no input at all, and later extra Ids cannot
                // pair with them.
                if(options.IsDisabled) { continue; }

                var wInput = InputFactory.GetTalrolorWiredInput(id);
                var inputMode = _memoryMapService.GetParam<TalrolorInputMode>(config, id);
                if(inputMode.Mode == InputMode.DeviceIsIgnored) continue;

                if(id >= _device.Counts.WiredInputs)
                {
                    // An extra Id is kept only if the base input, found at Id minus
                    // AddToTEOLInput, was already added in NC mode. This works because base Ids
                    // come earlier in the same loop. SingleOrDefault throws if two inputs share
                    // that Id.
                    var intrinsicInput = _device.WiredInputs.SingleOrDefault(wiredInput => wiredInput.Id == id - Constants.AddToTEOLInput);
                    if(intrinsicInput is null || intrinsicInput.Mode != InputMode.NC)
                        continue;
                }

                wInput.Mode = inputMode.Mode;
                wInput.IsInterlockingPermanent = inputMode.IsInterlockingPermanent;

                wInput.Name = _memoryMapService.GetParam<TalrolorInputName>(config, id).Value;
                wInput.Delay = (uint)Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TalrolorInputDelay>(config, id).Value);

                if(id < _device.Counts.WiredInputs) // nie dla rozszerzen
                {
                    // Sensitivity is stored in tens of milliseconds and converted to milliseconds.
                    var sens = _memoryMapService.GetParam<TalrolorInputSensitivity>(config, id).Value;
                    wInput.Sensitivity = Converters.TenMilisecondsToMiliseconds(sens);
                }

                wInput.IsInterlockingAfterTimeForExit = options.IsInterlockingAfterTimeForExit;
                wInput.IsAlarmAfterTimeForExit = options.IsAlarmAfterTimeForExit;
                wInput.IsIgnoreDuringArming = options.IsIgnoreDuringArming;
                wInput.IsChime = options.IsChime;

                wInput.ResponseType = (InputResponseType)_memoryMapService.GetParam<TalrolorInputResponseType>(config, id).Value;

                var disruptions = _memoryMapService.GetParam<TalrolorInputInterlockingDisruptions>(config, id).Value;
                wInput.InterlockingDisruptions = disruptions;
                wInput.IsInterlocking = disruptions > 0;
                for(byte i = 0; i < _device.Counts.Partitions; i++)
                {
                    wInput.Partitions.Add(i, options.GetPartition(i));
                }
                if(wInput.Mode == InputMode.NC && wInput.Id < _device.Counts.WiredInputs)
                    teolInputs.Add(wInput);

                _device.WiredInputs.Add(wInput);
            }
        }

        private void AddWiredOutputs(Config config)
        {
            // Wired outputs are read for every Id in the wired range, and disabled ones are
            // skipped.
            for(ushort id = 0; id < _device.Counts.WiredOutputs; id++)
            {
                var options = _memoryMapService.GetParam<TalrolorOutputOptions>(config, id);

                if(options.IsDisabled) { continue; }

                var output = OutputFactory.GetTalrolorWiredOutput(id);
                output.Name = _memoryMapService.GetParam<TalrolorOutputName>(config, id).Value;
                output.Duration = (uint)Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TalrolorOutputDuration>(config, id).Value);
                output.Type = (OutputType)_memoryMapService.GetParam<TalrolorOutputType>(config, id).Value;
                // A status-mode output with a nonzero duration is reported as fault mode. With
                // duration 0, it stays status mode.
                if((output.Type == OutputType.StatusMode) && output.Duration > 0)
                    output.Type = OutputType.FaultMode;

                // For wired outputs, the emergency button bit equals the output Id, with no
                // offset. Wireless outputs are placed after these.
                output.IsEmergencyButtonFire = _memoryMapService.GetParam<TalrolorEmergencyButtonFire>(config).GetButton(id);
                output.IsEmergencyButtonHelp = _memoryMapService.GetParam<TalrolorEmergencyButtonHelp>(config).GetButton(id);
                output.IsEmergencyButtonPanic = _memoryMapService.GetParam<TalrolorEmergencyButtonPanic>(config).GetButton(id);

                for(short i = 0; i < _device.Counts.Partitions; i++)
                {
                    output.Partitions.Add(i, options.GetPartition(i));
                }

                _device.WiredOutputs.Add(output);
            }
        }

        /// <summary>
        /// Adds one channel per supported transport, in a fixed order: cellular, SMS, WiFi,
        /// Ethernet. A channel is added only when it counts as active.
        /// </summary>
        private void SetSelectedChannels(Config config, DeviceSupportedProperties support)
        {
            // Fixed priorities apply only when the panel has no per-channel priority setting. The
            // cellular channel uses the value named for GPS.
            byte DefaultGpsPriority = 1;
            byte DefaultSmsPriority = 2;
            byte DefaultWifiPriority = 3;
            byte DefaultEthernetPriority = 4;

            if(support.CellularNetwork)
            {
                var primaryServerAdress = _memoryMapService.GetParam<TalrolorCellularNetworkPrimaryServerAddress>(config).Value;
                var primaryServerPortNumber = _memoryMapService.GetParam<TalrolorCellularNetworkPrimaryServerPortNumber>(config).Value;
                byte priority;
                bool isPrimaryServer;
                // With per-channel priorities, a configured priority of 0 disables the channel.
                // Without them, the channel is active when both the primary address and the port
                // are non-empty. For example, a set address with an empty port adds no channel.
                if(support.ChannelPriorities)
                {
                    priority = _memoryMapService.GetParam<TalrolorCellularNetworkPriority>(config).Value;
                    isPrimaryServer = priority > 0;
                }
                else
                {
                    priority = DefaultGpsPriority;
                    isPrimaryServer = !string.IsNullOrEmpty(primaryServerAdress) && !string.IsNullOrEmpty(primaryServerPortNumber);
                }

                if(isPrimaryServer)
                {
                    var backupServerAdress = _memoryMapService.GetParam<TalrolorGprsServerBackupAddress>(config).Value;

                    var talrolorNetworkChannel = new CellularNetworkChannel
                    {
                        Priority = priority,
                        PrimaryServer = new ServerBaseInfo
                        {
                            IsActive = true,
                            Address = primaryServerAdress,
                            Port = primaryServerPortNumber
                        },
                        BackupServer = new ServerBaseInfo
                        {
                            IsActive = !string.IsNullOrEmpty(backupServerAdress),
                            Address = backupServerAdress,
                            Port = _memoryMapService.GetParam<TalrolorGprsServerBackupPortNumber>(config).Value
                        }
                    };
                    _device.ChannelTypes.Add(talrolorNetworkChannel);
                }
            }

            if(support.SmsMode)
            {
                var primaryServerAdress = _memoryMapService.GetParam<TalrolorPrimaryServerPhoneNumber>(config).Value;
                byte priority;
                bool isPrimaryServer;
                // The SMS channel has no port. Without per-channel priorities, a non-empty primary
                // phone number alone enables it.
                if(support.ChannelPriorities)
                {
                    priority = _memoryMapService.GetParam<TalrolorSmsPriority>(config).Value;
                    isPrimaryServer = priority > 0;
                }
                else
                {
                    priority = DefaultSmsPriority;
                    isPrimaryServer = !string.IsNullOrEmpty(primaryServerAdress);
                }

                if(isPrimaryServer)
                {
                    var talrolorSmsChannel = new SmsModeChannel
                    {
                        Priority = priority,
                        PrimaryServer = new SmsModeServerBaseInfo
                        {
                            PhoneNumber = primaryServerAdress,
                        },
                        BackupServer = new SmsModeServerBaseInfo
                        {
                            PhoneNumber = _memoryMapService.GetParam<TalrolorBackupServerPhoneNumber>(config).Value
                        },
                    };
                    _device.ChannelTypes.Add(talrolorSmsChannel);
                }
            }

            if(support.Wifi)
            {
                var primaryServerAdress = _memoryMapService.GetParam<TalrolorWiFiPrimaryServerAddress>(config).Value;
                var primaryServerPortNumber = _memoryMapService.GetParam<TalrolorWiFiPrimaryServerPortNumber>(config).Value;
                byte priority;
                bool isPrimaryServer;
                // Same rule as cellular, using the WiFi priority and addresses, with default
                // priority 3.
                if(support.ChannelPriorities)
                {
                    priority = _memoryMapService.GetParam<TalrolorWifiPriority>(config).Value;
                    isPrimaryServer = priority > 0;
                }
                else
                {
                    priority = DefaultWifiPriority;
                    isPrimaryServer = !string.IsNullOrEmpty(primaryServerAdress) && !string.IsNullOrEmpty(primaryServerPortNumber);
                }

                if(isPrimaryServer)
                {
                    var backupServerAdress = _memoryMapService.GetParam<TalrolorWiFiBackupServerAddress>(config).Value;

                    var talrolorNetworkChannel = new WifiChannel
                    {
                        Priority = priority,
                        PrimaryServer = new ServerBaseInfo
                        {
                            IsActive = true,
                            Address = primaryServerAdress,
                            Port = primaryServerPortNumber
                        },
                        BackupServer = new ServerBaseInfo
                        {
                            IsActive = !string.IsNullOrEmpty(backupServerAdress),
                            Address = backupServerAdress,
                            Port = _memoryMapService.GetParam<TalrolorWiFiBackupServerPortNumber>(config).Value
                        }
                    };
                    _device.ChannelTypes.Add(talrolorNetworkChannel);
                }
            }

            if(support.Ethernet)
            {
                var primaryServerAdress = _memoryMapService.GetParam<TalrolorEthernetPrimaryServerAddress>(config).Value;
                var primaryServerPortNumber = _memoryMapService.GetParam<TalrolorEthernetPrimaryServerPortNumber>(config).Value;
                byte priority;
                bool isPrimaryServer;
                // Same rule as cellular, using the Ethernet priority and addresses, with default
                // priority 4.
                if(support.ChannelPriorities)
                {
                    priority = _memoryMapService.GetParam<TalrolorEthernetPriority>(config).Value;
                    isPrimaryServer = priority > 0;
                }
                else
                {
                    priority = DefaultEthernetPriority;
                    isPrimaryServer = !string.IsNullOrEmpty(primaryServerAdress) && !string.IsNullOrEmpty(primaryServerPortNumber);
                }

                if(isPrimaryServer)
                {
                    var backupServerAdress = _memoryMapService.GetParam<TalrolorEthernetBackupServerAddress>(config).Value;

                    var ethernetChannel = new EthernetChannel
                    {
                        Priority = priority,
                        PrimaryServer = new ServerBaseInfo
                        {
                            IsActive = true,
                            Address = primaryServerAdress,
                            Port = primaryServerPortNumber
                        },
                        BackupServer = new ServerBaseInfo
                        {
                            IsActive = !string.IsNullOrEmpty(backupServerAdress),
                            Address = backupServerAdress,
                            Port = _memoryMapService.GetParam<TalrolorEthernetBackupServerPortNumber>(config).Value
                        }
                    };
                    _device.ChannelTypes.Add(ethernetChannel);
                }
            }
        }

        #endregion
    }
}
