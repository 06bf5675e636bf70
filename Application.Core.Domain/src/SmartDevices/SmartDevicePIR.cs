/*
 * Models an input device with a basic state, an alarm state and an input line, and converts it to
 * an XML-serializable counterpart. GetXmlSmartDevice copies each field onto an XmlSmartDevicePIR
 * and replaces a null AdvancedParameters with an empty list. Clone rebuilds the device through the
 * serial constructor, so Node is derived again. Equals extends the base comparison with the three
 * added fields.
 */
using System;
using System.Collections.Generic;
using Application.Core.Domain.Emi;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Utils;
using Equatable = System.IEquatable<Application.Core.Domain.SmartDevices.SmartDevicePIR>;

namespace Application.Core.Domain.SmartDevices
{
    [SmartDeviceAttribute]
    public class SmartDevicePIR : SmartDevice,
        ISmartDeviceInput, ISmartDeviceBasic, ISmartDeviceAlarm,
        Equatable
    {
        #region Properties
        // ISmartDeviceBasic
        #region ISmartDeviceBasic

        public int BasicState { get; set; }

        // ISmartDeviceBasic
        #endregion ISmartDeviceBasic

        // ISmartDeviceAlarm
        #region ISmartDeviceAlarm

        public int AlarmState { get; set; }

        // ISmartDeviceAlarm
        #endregion ISmartDeviceAlarm

        // ISmartDeviceInput
        #region ISmartDeviceInput

        public int LineIn { get; set; }

        // ISmartDeviceInput
        #endregion ISmartDeviceInput

        // SmartDevice
        #region SmartDevice

        public override SmartDeviceClass Class { get; set; } = SmartDeviceClass.PIR;

        // SmartDevice
        #endregion SmartDevice
        #endregion Properties

        public override string IconResourceName => "Dribble";

        #region Constructors

        /// <summary>
        /// Leaves SerialNumber and Node at 0.
        /// </summary>
        public SmartDevicePIR() { }
        /// <summary>
        /// The base constructor stores serial and sets Node to serial minus 10000, so serial 10250
        /// gives Node 250.
        /// </summary>
        public SmartDevicePIR(int serial)
            : base(serial) { }

        #endregion Constructors

        public override XmlSmartDeviceBase GetXmlSmartDevice()
        {
            return new XmlSmartDevicePIR
            {
                AlarmState = AlarmState,
                BasicState = BasicState,
                Class = Class,
                LineIn = LineIn,
                Manufacturer = Manufacturer,
                Name = Name,
                ProductId = ProductId,
                Rule = Rule,
                SerialNumber = SerialNumber,
                TypeId = TypeId,
                AdvancedParameters = AdvancedParameters ?? new List<UInt32>()
            };
        }

        #region Methods

        // ICloneable
        #region ICloneable

        public override object Clone()
        {
            // The serial constructor recomputes Node from SerialNumber instead of copying it; the
            // initializer then sets the remaining values.
            return new SmartDevicePIR(SerialNumber)
            {
                Class = Class,
                Manufacturer = Manufacturer,
                Name = Name.StringClone(),
                ProductId = ProductId,
                Rule = Rule,
                TypeId = TypeId,
                BasicState = BasicState,
                AlarmState = AlarmState,
                LineIn = LineIn
            };
        }

        // ICloneable
        #endregion ICloneable

        #region Equals, GetHashCode

        public override bool Equals(object obj)
        {
            var pir = obj as SmartDevicePIR;
            // Anything that is not a SmartDevicePIR reaches the typed Equals as null and compares
            // unequal.
            return Equals(pir);
        }

        public bool Equals(SmartDevicePIR other)
        {
            // The base check comes first and returns false for a null other, so the field reads
            // after it never see null.
            return
                base.Equals(other) &&
                BasicState == other.BasicState &&
                AlarmState == other.AlarmState &&
                LineIn == other.LineIn;
        }

        public override int GetHashCode()
        {
            // Equal devices share the base fields hashed there, so the hash agrees with Equals.
            // AlarmState, BasicState and LineIn do not change the hash.
            return base.GetHashCode();
        }
        #endregion Equals, GetHashCode
        #endregion Methods
    }

    /// <summary>
    /// XML-serializable counterpart produced by SmartDevicePIR.GetXmlSmartDevice, with each state
    /// value written as its own element.
    /// </summary>
    public class XmlSmartDevicePIR : XmlSmartDeviceBase
    {
        #region properties

        // XmlSmartDeviceBase
        #region XmlSmartDeviceBase

        /// We must override SmartDevice class because otherwise serializer will
        /// think that it is XmlSmartDeviceBase class.
        [System.Xml.Serialization.XmlElement]
        public override SmartDeviceClass Class { get; set; } = SmartDeviceClass.PIR;

        /// <summary>
        /// Type name string reported through the XmlName override for this device type.
        /// </summary>
        public override string XmlName { get; set; } = "SmartDevicePIR";

        // XmlSmartDeviceBase
        #endregion
        #region ISmartDeviceBasic

        [System.Xml.Serialization.XmlElement]
        public int BasicState { get; set; }

        // ISmartDeviceBasic
        #endregion ISmartDeviceBasic

        // ISmartDeviceAlarm
        #region ISmartDeviceAlarm
        [System.Xml.Serialization.XmlElement]
        public int AlarmState { get; set; }

        // ISmartDeviceAlarm
        #endregion ISmartDeviceAlarm

        // ISmartDeviceInput
        #region ISmartDeviceInput
        [System.Xml.Serialization.XmlElement]
        public int LineIn { get; set; }

        // ISmartDeviceInput
        #endregion ISmartDeviceInput

        #endregion properties

        #region constructors

        public XmlSmartDevicePIR() { }

        #endregion constructors
    }
}
