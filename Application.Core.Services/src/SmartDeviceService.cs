/*
 * Builds smart-device objects from section lists read off a device and from XML records, turns
 * them back into section lists to write, and looks up per-model advanced parameters. The
 * constructor collects every type in SmartDevice's assembly that carries SmartDeviceAttribute, and
 * both creation paths go through CreateInstanceFromClass before filling class-specific fields.
 * Models are keyed by manufacturer, type and class in a static table, and KnownParameters ties
 * each advanced parameter to one table entry by index. SectionValueToAdvancedParameter and
 * GetWriteSectionsAdvanced set Value on parameter objects they receive or find, so those objects
 * carry state between calls.
 */
using Application.Core.Domain.Emi.Xml;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.SmartDevices;
using Application.Core.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Application.Core.Domain.Snap;

namespace Application.Core.Services
{
    public class SmartDeviceService : ISmartDeviceService
    {
        /// <summary>
        /// Returns the one static array shared by every instance, not a copy, so a change to an
        /// element is seen by all callers and by the lookups below.
        /// </summary>
        public SmartDeviceKnownDevice[] KnownDevices => KnownDevicesStatic;

        /// <summary>
        /// Filled once by the constructor in the order Assembly.GetTypes yields them;
        /// CreateInstanceFromClass walks it in that order and stops at the first match.
        /// </summary>
        private readonly List<Type> _smartTypes = new List<Type>();

        /// <summary>
        /// Each parameter is tied to its model by an index into KnownDevicesStatic, so reordering
        /// or inserting entries in that array moves parameters to a different model. The static
        /// array is initialised when the type is first used, before any instance initialiser runs,
        /// so its later position in the file does not matter.
        /// </summary>
        public SmartDeviceAdvancedParameter[] KnownParameters { get; } =
        {
            new SmartDeviceAdvancedParameter(KnownDevicesStatic[3])
            {
                Id = 9, DefaultValue = 1,
                Name = Resource.AdvancedParameter_Dimmer_9_Fibaro
            },
            new SmartDeviceAdvancedParameter(KnownDevicesStatic[3])
            {
                Id = 13, Name = Resource.AdvancedParameter_Dimmer_13_Fibaro
            },
            new SmartDeviceAdvancedParameter(KnownDevicesStatic[3])
            {
                Id = 14, IsReadOnly = true,
                Name = Resource.AdvancedParameter_Dimmer_14_Fibaro
            },
            new SmartDeviceAdvancedParameter(KnownDevicesStatic[3])
            {
                Id = 15, DefaultValue = 30,
                Name = Resource.AdvancedParameter_Dimmer_15_Fibaro
            },
            new SmartDeviceAdvancedParameter(KnownDevicesStatic[3])
            {
                Id = 19, Name = Resource.AdvancedParameter_Dimmer_19_Fibaro
            },
            new SmartDeviceAdvancedParameter(KnownDevicesStatic[3])
            {
                Id = 20, Name = Resource.AdvancedParameter_Dimmer_20_Fibaro
            },
            new SmartDeviceAdvancedParameter(KnownDevicesStatic[3])
            {
                Id = 34, DefaultValue = 1,
                Name = Resource.AdvancedParameter_Dimmer_34_Fibaro
            },
            new SmartDeviceAdvancedParameter(KnownDevicesStatic[2])
            {
                Id = 2, DefaultValue = 1,
                Name = Resource.AdvancedParameter_WallPlug_2_Fibaro_EF
            },
            new SmartDeviceAdvancedParameter(KnownDevicesStatic[2])
            {
                Id = 41, DefaultValue = 1,
                Name = Resource.AdvancedParameter_WallPlug_41_Fibaro_EF
            },
            new SmartDeviceAdvancedParameter(KnownDevicesStatic[2])
            {
                Id = 42,
                Name = Resource.AdvancedParameter_WallPlug_42_Fibaro_EF
            },
            new SmartDeviceAdvancedParameter(KnownDevicesStatic[8])
            {
                Id = 2, DefaultValue = 1,
                Name = Resource.AdvancedParameter_WallPlug_2_Fibaro_EF
            },
            new SmartDeviceAdvancedParameter(KnownDevicesStatic[8])
            {
                Id = 41, DefaultValue = 1,
                Name = Resource.AdvancedParameter_WallPlug_41_Fibaro_EF
            },
            new SmartDeviceAdvancedParameter(KnownDevicesStatic[8])
            {
                Id = 42,
                Name = Resource.AdvancedParameter_WallPlug_42_Fibaro_EF
            },
            new SmartDeviceAdvancedParameter(KnownDevicesStatic[0])
            {
                Id = 2, Length = 4, DefaultValue = 1,
                Name = Resource.AdvancedParameter_Thermostat_2_Fibaro
            },
            new SmartDeviceAdvancedParameter(KnownDevicesStatic[0])
            {
                Id = 3, Length = 4, IsReadOnly = true,
                Name = Resource.AdvancedParameter_Thermostat_3_Fibaro
            }
        };

        /// <summary>
        /// Keeps every type in the assembly that defines SmartDevice that is marked with
        /// SmartDeviceAttribute. Each kept type needs a constructor taking the serial number as an
        /// int, because CreateInstanceFromClass builds them that way.
        /// </summary>
        public SmartDeviceService(IParserService snapParserService)
        { 
            var ass = Assembly.GetAssembly(typeof(SmartDevice));
            var types = ass.GetTypes();
            foreach (var smartType in types)
            {
                // With inherit set to true, a subclass of a marked type is kept too when the
                // attribute's usage allows inheritance.
                var smartAttribute = smartType.GetCustomAttributes(typeof(SmartDeviceAttribute), true);
                if (smartAttribute.Length == 0) continue;
                _smartTypes.Add(smartType);
            }
        }

        /// <summary>
        /// Display names for a few manufacturer ids; ProductIdToManufacturerName falls back to hex
        /// for any other id.
        /// </summary>
        private static readonly Dictionary<int, string> ManufacturerNames = new Dictionary<int, string>
        {
            { 0x010F, "Fibaro" },
            { 0x0148, "Eurotronics" },
            { 0x0266, "Siterwell" }
        };

        /// <summary>
        /// Supported models, matched on manufacturer, type and class together. Positions matter:
        /// KnownParameters refers to entries 0, 2, 3 and 8 by index.
        /// </summary>
        private static readonly SmartDeviceKnownDevice[] KnownDevicesStatic = new[]
        {
            new SmartDeviceKnownDevice
            {
                Manufacturer = 0x010F,
                Type = 0x1301,
                Class = 0
            },

            new SmartDeviceKnownDevice
            {
                Manufacturer = 0x010F,
                Type = 0x0600,
                Class = 1
            },

            new SmartDeviceKnownDevice
            {
                Manufacturer = 0x010F,
                Type = 0x0602,
                Class = 1
            },

            // Dimmer
            new SmartDeviceKnownDevice
            {
                Manufacturer = 0x010F,
                Type = 0x0102,
                Class = 2
            },

            // DW
            new SmartDeviceKnownDevice
            {
                Manufacturer = 0x010F,
                Type = 0x0700,
                Class = 3
            },

            // DW
            new SmartDeviceKnownDevice
            {
                Manufacturer = 0x010F,
                Type = 0x0702,
                Class = 3
            },

            // Motion
            new SmartDeviceKnownDevice
            {
                Manufacturer = 0x010F,
                Type = 0x0800,
                Class = 4
            },

            // Motion
            new SmartDeviceKnownDevice
            {
                Manufacturer = 0x010F,
                Type = 0x0801,
                Class = 4
            },

            new SmartDeviceKnownDevice
            {
                Manufacturer = 0x010F,
                Type = 0x1401,
                Class = 1
            }
        };

        /// <summary>
        /// Creates an instance of each registered type in turn, passing the serial, and returns the
        /// first whose Class equals deviceClass; non-matching instances are discarded. When none
        /// matches, a plain SmartDevice with the serial is returned, so an unregistered class still
        /// yields a result.
        /// </summary>
        public SmartDevice CreateInstanceFromClass(SmartDeviceClass deviceClass, int serial)
        {
            foreach (var smartType in _smartTypes)
            {
                // Activator.CreateInstance looks for a constructor accepting one int; a registered
                // type without one makes this throw MissingMethodException.
                var smart = (SmartDevice)Activator.CreateInstance(smartType, serial);
                if (smart.Class == deviceClass)
                    return smart;
            }
            return new SmartDevice(serial);
        }

        /// <summary>
        /// Serial, manufacturer, product id and type id are read with GetValueOfType, while name,
        /// class letter and rule fall back to an empty string, 'U' and 0 when absent. Any exception
        /// during the whole build is caught and a parameterless SmartDevice is returned instead of
        /// the error.
        /// </summary>
        public SmartDevice CreateSmartDeviceFromSections(ICollection<SectionValue> sections)
        {
            try
            {
                var serialNumber = SectionValue.GetValueOfType<int>(sections, SectionType.SerialNumber);
                var manufacturer = SectionValue.GetValueOfType<int>(sections, SectionType.Z_Wave_Data_Manufacturer);
                var productId = SectionValue.GetValueOfType<int>(sections, SectionType.Z_Wave_Data_Id);
                var typeId = SectionValue.GetValueOfType<int>(sections, SectionType.Z_Wave_Data_Type);
                var name = SectionValue.GetValueIfAny(sections, SectionType.Name, string.Empty);
                var deviceClass = SectionValue.GetValueIfAny(sections, SectionType.Z_WAVE_Class, 'U');
                var rule = SectionValue.GetValueIfAny(sections, SectionType.Z_Wave_Data_Rule, 0);
                // The class letter decides which registered type is built; the switch below keys
                // on the Class of the instance that results.
                var smartDevice = CreateInstanceFromClass(deviceClass.CharAsSmartDeviceClass(), serialNumber);
                smartDevice.ProductId = productId;
                smartDevice.Manufacturer = manufacturer;
                smartDevice.TypeId = typeId;
                smartDevice.Name = name;
                smartDevice.Rule = rule;

                // Because the switch uses the instance's own Class, each cast targets the type
                // CreateInstanceFromClass chose for that class. Wallplug, DoorWindow and PIR only
                // re-assign the same object here; any state read for them comes from the interface
                // checks after the switch.
                switch (smartDevice.Class)
                {
                    case SmartDeviceClass.Thermostat:
                        var smartDeviceThermostat = smartDevice as SmartDeviceThermostat;
                        // A missing current temperature reads as -1.0 and a missing set point as
                        // 0.0.
                        var temperatureCurrent = SectionValue.GetValueIfAny(
                            sections, SectionType.Z_WAVE_TemperatureCurrent, -1.0);
                        smartDeviceThermostat.TemperatureCurrent = temperatureCurrent;
                        var temperatureSet = SectionValue.GetValueIfAny(
                            sections, SectionType.Z_WAVE_TemperatureSet, 0.0);
                        smartDeviceThermostat.TemperatureSet = temperatureSet;
                        smartDevice = smartDeviceThermostat;
                        break;

                    case SmartDeviceClass.Wallplug:
                        smartDevice = smartDevice as SmartDeviceWallplug;
                        break;

                    case SmartDeviceClass.Dimmer:
                        var smartDeviceDimmer = smartDevice as SmartDeviceDimmer;
                        var basicStateLevel = SectionValue.GetValueIfAny(
                            sections, SectionType.Z_WAVE_DimmerLevel, 0);
                        smartDeviceDimmer.DimmerLevel = basicStateLevel;
                        // BasicState is derived from the level rather than read: level 40 gives
                        // 0xFF, level 0 gives 0. This is why dimmers are skipped by the BasicState
                        // block below.
                        smartDeviceDimmer.BasicState = basicStateLevel > 0 ? 0xFF : 0;
                        // The DimmerLevel section is read again with an extra argument of 1;
                        // GetWriteSections writes DimmerTime as the second value of this section,
                        // so this is the time paired with the level.
                        var dimmerTime = SectionValue.GetValueIfAny(
                            sections, SectionType.Z_WAVE_DimmerLevel, 0, 1);
                        smartDeviceDimmer.DimmerTime = dimmerTime;
                        smartDevice = smartDeviceDimmer;
                        break;

                    case SmartDeviceClass.DoorWindow:
                        smartDevice = smartDevice as SmartDeviceDoorWindow;
                        break;

                    case SmartDeviceClass.PIR:
                        smartDevice = smartDevice as SmartDevicePIR;
                        break;
                    case SmartDeviceClass.Unknown:
                        break;
                }

                // Dimmers are excluded so the BasicState derived from the level above is not
                // overwritten by a BasicState section. Other basic devices get 0 when that section
                // is absent.
                if (smartDevice is ISmartDeviceBasic && !(smartDevice is SmartDeviceDimmer))
                {
                    var basicState = SectionValue.GetValueIfAny(
                        sections, SectionType.Z_WAVE_BasicState, 0);
                    ((ISmartDeviceBasic)smartDevice).BasicState = basicState;
                }

                // Devices with an alarm state read it from its own section, defaulting to 0.
                if (smartDevice is ISmartDeviceAlarm smartDeviceAlarm)
                {
                    var alarmState = SectionValue.GetValueIfAny(
                        sections, SectionType.Z_WAVE_AlarmState, 0);
                    smartDeviceAlarm.AlarmState = alarmState;
                }

                return smartDevice;
            }
            catch (Exception)
            {
                return new SmartDevice();
            }
        }

        /// <summary>
        /// Every device sends serial, name and rule, followed by state that depends on its type. A
        /// thermostat sends TemperatureSet but not TemperatureCurrent.
        /// </summary>
        public ICollection<SectionValue> GetWriteSections(SmartDevice smartDevice)
        {
            List<SectionValue> sections = new List<SectionValue>
            {
                new SectionValue(SectionType.SerialNumber, smartDevice.SerialNumber),
                new SectionValue(SectionType.Name, smartDevice.Name),
                new SectionValue(SectionType.Z_Wave_Data_Rule, smartDevice.Rule)
            };

            // Mirrors the read path: a dimmer's on/off state travels in its level section, not in
            // a BasicState section.
            if (smartDevice is ISmartDeviceBasic && !(smartDevice is SmartDeviceDimmer))
            {
                var basicState = ((ISmartDeviceBasic)smartDevice).BasicState;
                sections.Add(new SectionValue(SectionType.Z_WAVE_BasicState, basicState));
            }

            switch (smartDevice.Class)
            {
                case SmartDeviceClass.Thermostat:
                    {
                        SmartDeviceThermostat smart = smartDevice as SmartDeviceThermostat;
                        sections.AddRange(new[]
                        {
                            new SectionValue(SectionType.Z_WAVE_TemperatureSet, smart.TemperatureSet)
                        });
                        break;
                    }

                case SmartDeviceClass.Dimmer:
                    {
                        SmartDeviceDimmer smart = smartDevice as SmartDeviceDimmer;
                        // An off dimmer writes level 0 whatever DimmerLevel holds. When on,
                        // DimmerTime is added as a second value only if IsDimmerTimeAvailable,
                        // e.g. level 60 and time 5 give (DimmerLevel, 60, 5), otherwise
                        // (DimmerLevel, 60).
                        if (smart.BasicState == 0)
                            sections.Add(new SectionValue(SectionType.Z_WAVE_DimmerLevel, 0));
                        else
                        {
                            sections.AddRange(new[]
                            {
                                smart.IsDimmerTimeAvailable ? new SectionValue(SectionType.Z_WAVE_DimmerLevel, smart.DimmerLevel, smart.DimmerTime) : new SectionValue(SectionType.Z_WAVE_DimmerLevel, smart.DimmerLevel),
                            });
                        }

                        break;
                    }

                // These classes add nothing beyond the sections added above.
                case SmartDeviceClass.Wallplug:
                    break;

                case SmartDeviceClass.DoorWindow:
                    break;

                case SmartDeviceClass.PIR:
                    break;
                case SmartDeviceClass.Unknown:
                    break;
            }
            return sections;
        }

        /// <summary>
        /// Returns null, not an empty list, when the two collections differ in length. Otherwise
        /// pairs them by position after the serial section: the i-th value is stored into the i-th
        /// parameter's Value, which changes those parameter objects for the caller too, and each
        /// parameter then supplies its own section through AsSectionValue.
        /// </summary>
        public ICollection<SectionValue> GetWriteSectionsAdvanced(SmartDevice smartDevice,
            ICollection<SmartDeviceAdvancedParameter> paramsToUse, ICollection<uint> valuesToUse)
        {
            if (paramsToUse.Count != valuesToUse.Count)
            {
                return null;
            }
            var sections = new List<SectionValue>
            {
                new SectionValue(SectionType.SerialNumber, smartDevice.SerialNumber)
            };

            for (int i = 0; i < paramsToUse.Count; i++)
            {
                // ElementAt pairs items by enumeration position, so both collections must
                // enumerate in matching order.
                var param = paramsToUse.ElementAt(i);
                param.Value = valuesToUse.ElementAt(i);
                sections.Add(param.AsSectionValue);
            }
            return sections;
        }

        /// <summary>
        /// Mirrors CreateSmartDeviceFromSections for stored XML: common fields first, then
        /// class-specific ones from the matching XML subtype. There is no try/catch here,
        /// AdvancedParameters is taken over from the XML object, and the thermostat's current
        /// temperature is restored as well.
        /// </summary>
        public SmartDevice CreateSmartDeviceFromXml(XmlSmartDeviceBase xmlSmart)
        {
            var smartDevice = CreateInstanceFromClass(xmlSmart.Class, xmlSmart.SerialNumber);
            smartDevice.Manufacturer = xmlSmart.Manufacturer;
            smartDevice.Name = xmlSmart.Name;
            smartDevice.ProductId = xmlSmart.ProductId;
            smartDevice.Rule = xmlSmart.Rule;
            smartDevice.TypeId = xmlSmart.TypeId;
            smartDevice.AdvancedParameters = xmlSmart.AdvancedParameters;
            // Each branch casts xmlSmart to the subtype for the instance's class, so xmlSmart must
            // be the subtype that matches xmlSmart.Class.
            switch (smartDevice.Class)
            {
                case SmartDeviceClass.Thermostat:
                    {
                        var smart = smartDevice as SmartDeviceThermostat;
                        var xml = xmlSmart as XmlSmartDeviceThermostat;
                        smart.TemperatureCurrent = xml.TemperatureCurrent;
                        smart.TemperatureSet = xml.TemperatureSet;

                        smartDevice = smart;
                        break;
                    }

                // Wall plugs and dimmers carry LineOut; door/window and PIR devices carry LineIn
                // and AlarmState instead.
                case SmartDeviceClass.Wallplug:
                    {
                        var smart = smartDevice as SmartDeviceWallplug;
                        var xml = xmlSmart as XmlSmartDeviceWallplug;
                        smart.BasicState = xml.BasicState;
                        smart.LineOut = xml.LineOut;

                        smartDevice = smart;
                        break;
                    }

                case SmartDeviceClass.Dimmer:
                    {
                        var smart = smartDevice as SmartDeviceDimmer;
                        var xml = xmlSmart as XmlSmartDeviceDimmer;
                        smart.BasicState = xml.BasicState;
                        smart.DimmerLevel = xml.DimmerLevel;
                        smart.DimmerTime = xml.DimmerTime;
                        smart.LineOut = xml.LineOut;

                        smartDevice = smart;
                        break;
                    }

                case SmartDeviceClass.DoorWindow:
                    {
                        var smart = smartDevice as SmartDeviceDoorWindow;
                        var xml = xmlSmart as XmlSmartDeviceDoorWindow;
                        smart.AlarmState = xml.AlarmState;
                        smart.BasicState = xml.BasicState;
                        smart.LineIn = xml.LineIn;

                        smartDevice = smart;
                        break;
                    }

                case SmartDeviceClass.PIR:
                    {
                        var smart = smartDevice as SmartDevicePIR;
                        var xml = xmlSmart as XmlSmartDevicePIR;
                        smart.AlarmState = xml.AlarmState;
                        smart.BasicState = xml.BasicState;
                        smart.LineIn = xml.LineIn;

                        smartDevice = smart;
                        break;
                    }

                case SmartDeviceClass.Unknown:
                    break;
                
            }

            return smartDevice;
        }

        /// <summary>
        /// Looks up the id passed in ManufacturerNames; unknown ids become four uppercase hex
        /// digits, e.g. 0x1234 gives "1234" and 0x10 gives "0010".
        /// </summary>
        public string ProductIdToManufacturerName(int manufacturerId)
        {
            return ManufacturerNames.ContainsKey(manufacturerId) ? ManufacturerNames[manufacturerId] : manufacturerId.ToString("X4");
        }

        /// <summary>
        /// A null collection gives an empty list and null entries are dropped, leaving one XML
        /// object per non-null device in input order.
        /// </summary>
        public ICollection<XmlSmartDeviceBase> ConvertToXmlSmartDevices(ICollection<SmartDevice> smartDevices)
        {
            if (smartDevices == null)
            {
                return new List<XmlSmartDeviceBase>();
            }
            return smartDevices.Where(e => e != null).Select(e => e.GetXmlSmartDevice()).ToList();
        }

        /// <summary>
        /// Accepts only an AdvancedParameter section with at least three values, read as id, length
        /// and value. The device must match a KnownDevices entry on class, manufacturer and type
        /// id, and the probe must match a KnownParameters entry; otherwise null. The result is the
        /// shared KnownParameters object with Value overwritten, so a later call for the same
        /// parameter changes an object returned earlier.
        /// </summary>
        public SmartDeviceAdvancedParameter SectionValueToAdvancedParameter(SectionValue sectionValue,
            SmartDevice device)
        {
            if (sectionValue == null || sectionValue.Values.Count < 3 ||
                sectionValue.Type != SectionType.Z_WAVE_AdvancedParameter)
            {
                return null;
            }

            // Class is compared as the enum's int value, the same form KnownDevicesStatic stores.
            var deviceType = new SmartDeviceKnownDevice
            {
                Class = (int)device.Class,
                Manufacturer = device.Manufacturer,
                Type = device.TypeId
            };

            var handledDevice = KnownDevices.FirstOrDefault(d => d.Equals(deviceType));

            if (handledDevice == null)
            {
                return null;
            }

            var advancedParameter = new SmartDeviceAdvancedParameter(handledDevice)
            {
                Id = (int)sectionValue.Values[0],
                Length = (int)sectionValue.Values[1]
            };

            var knownParameter =
                KnownParameters.FirstOrDefault(p => p.MatchesParameterWithKnownType(advancedParameter));

            if (knownParameter == null)
            {
                return null;
            }

            knownParameter.Value = (uint)sectionValue.Values[2];
            return knownParameter;
        }

        public bool IsSupportedKnownType(SmartDeviceKnownDevice knownType)
        {
            return KnownDevices.Any(d => d.Equals(knownType));
        }

        /// <summary>
        /// Unsupported models get an empty list rather than null; supported ones get every
        /// KnownParameters entry whose KnownType equals the device's, in declaration order. These
        /// are the same shared objects SectionValueToAdvancedParameter updates.
        /// </summary>
        public ICollection<SmartDeviceAdvancedParameter> GetAdvancedParameters(SmartDevice smartDevice)
        {
            if (!IsSupportedKnownType(smartDevice.KnownType))
            {
                return new List<SmartDeviceAdvancedParameter>();
            }

            return KnownParameters.Where(p => p.KnownType.Equals(smartDevice.KnownType)).ToList();
        }
    }
}
