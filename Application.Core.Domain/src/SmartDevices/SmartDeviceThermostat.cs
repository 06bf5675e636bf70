/*
 * Models a thermostat with current and set temperatures and a temperature range that depends on
 * the manufacturer, and converts it to an XML-serializable counterpart. The range comes from two
 * lookup tables keyed by Manufacturer, with fixed fallback values. GetXmlSmartDevice copies the
 * fields and replaces a null AdvancedParameters with an empty list. Clone rebuilds the device
 * through the serial constructor, and Equals adds exact comparison of both temperatures to the
 * base fields.
 */
using System;
using System.Collections.Generic;
using Application.Core.Domain.Emi;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Utils;
using Equatable = System.IEquatable<Application.Core.Domain.SmartDevices.SmartDeviceThermostat>;

namespace Application.Core.Domain.SmartDevices
{
    [SmartDeviceAttribute]
    public class SmartDeviceThermostat : SmartDevice, Equatable
    {
        /// <summary>
        /// Lower bound per manufacturer; it pairs with TemperatureScaleMax by the same key.
        /// </summary>
        private readonly Dictionary<int, double> TemperatureScaleMin
            = new Dictionary<int, double>
        {
            {271, 10},
            {328, 0},
            {614, 0},
        };
        private readonly Dictionary<int, double> TemperatureScaleMax
            = new Dictionary<int, double>
        {
            {271, 30},
            {328, 40},
            {614, 40}
        };

        #region Properties
        public override SmartDeviceClass Class { get; set; }

        public double TemperatureCurrent { get; set; }
        public double TemperatureSet { get; set; }

        /// <summary>
        /// Returns the table value when Manufacturer is listed and 0 otherwise; 271 gives 10 and
        /// 328 gives 0.
        /// </summary>
        public double TemparatureMin
        {
            get
            {
                if (!TemperatureScaleMin.ContainsKey(Manufacturer))
                    return 0;
                return TemperatureScaleMin[Manufacturer];
            }
        }

        /// <summary>
        /// Returns the table value when Manufacturer is listed and 40 otherwise. Manufacturer 271
        /// therefore gets a range of 10 to 30, and an unlisted manufacturer gets 0 to 40.
        /// </summary>
        public double TemperatureMax
        {
            get
            {
                if (!TemperatureScaleMax.ContainsKey(Manufacturer))
                    return 40;
                return TemperatureScaleMax[Manufacturer];
            }
        }
        #endregion Properties

        public override string IconResourceName => "ThermometerLines";

        #region Constructors

        public SmartDeviceThermostat()
        {
            // Both constructors start TemperatureCurrent at -1. Clone then overwrites it with the
            // source value in its initializer.
            TemperatureCurrent = -1;
        }
        public SmartDeviceThermostat(int serial)
            : base(serial)
        {
            TemperatureCurrent = -1;
        }

        #endregion Constructors

        public override XmlSmartDeviceBase GetXmlSmartDevice()
        {
            return new XmlSmartDeviceThermostat
            {
                Class = Class,
                Manufacturer = Manufacturer,
                Name = Name,
                ProductId = ProductId,
                Rule = Rule,
                SerialNumber = SerialNumber,
                TemperatureCurrent = TemperatureCurrent,
                TemperatureSet = TemperatureSet,
                TypeId = TypeId,
                AdvancedParameters = AdvancedParameters ?? new List<UInt32>()
            };
        }

        #region Methods

        // ICloneable
        #region ICloneable

        public override object Clone()
        {
            // The serial constructor recomputes Node from SerialNumber; the initializer then
            // copies the remaining values.
            return new SmartDeviceThermostat(SerialNumber)
            {
                Class = Class,
                Manufacturer = Manufacturer,
                Name = Name.StringClone(),
                ProductId = ProductId,
                Rule = Rule,
                TypeId = TypeId,
                TemperatureCurrent = TemperatureCurrent,
                TemperatureSet = TemperatureSet
            };
        }
        #endregion ICloneable

        #region Equals, GetHashCode

        public override bool Equals(object obj)
        {
            var thermostat = obj as SmartDeviceThermostat;
            // Anything that is not a thermostat becomes null and compares unequal.
            return Equals(thermostat);
        }

        public bool Equals(SmartDeviceThermostat other)
        {
            // Temperatures are compared with exact double equality, so 21.0 and 21.000001 count as
            // different. base.Equals handles a null other first.
            return
                base.Equals(other) &&
                TemperatureCurrent == other.TemperatureCurrent &&
                TemperatureSet == other.TemperatureSet;
        }

        public override int GetHashCode()
        {
            // The hash covers only base fields, so equal thermostats hash alike and temperature
            // changes do not alter it.
            return base.GetHashCode();
        }

        #endregion Equals, GetHashCode
        #endregion Methods
    }

    /// <summary>
    /// XML counterpart built by SmartDeviceThermostat.GetXmlSmartDevice, with both temperatures
    /// written as elements.
    /// </summary>
    public class XmlSmartDeviceThermostat : XmlSmartDeviceBase
    {
        #region properties

        // XmlSmartDeviceThermostat
        #region XmlSmartDeviceThermostat

        /// We must override SmartDevice class because otherwise serializer will
        /// think that it is XmlSmartDeviceBase class.
        [System.Xml.Serialization.XmlElement]
        public override SmartDeviceClass Class { get; set; }
        [System.Xml.Serialization.XmlElement]
        public double TemperatureCurrent { get; set; }
        [System.Xml.Serialization.XmlElement]
        public double TemperatureSet { get; set; }

        /// <summary>
        /// Type name string reported through the XmlName override.
        /// </summary>
        public override string XmlName { get; set; } = "SmartDeviceThermostat";

        // XmlSmartDeviceThermostat
        #endregion XmlSmartDeviceThermostat

        #endregion properties

        #region constructors

        public XmlSmartDeviceThermostat() { }

        #endregion constructors
    }
}
