/*
 * Models an output device with a basic state and an output line, and converts it to an
 * XML-serializable counterpart. GetXmlSmartDevice copies each field onto an XmlSmartDeviceWallplug
 * and replaces a null AdvancedParameters with an empty list. Clone rebuilds the device through the
 * serial constructor, so Node is derived again. Equals extends the base comparison with the two
 * added fields.
 */
using System;
using System.Collections.Generic;
using Application.Core.Domain.Emi;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Utils;
using Equatable = System.IEquatable<Application.Core.Domain.SmartDevices.SmartDeviceWallplug>;

namespace Application.Core.Domain.SmartDevices
{
    [SmartDeviceAttribute]
    public class SmartDeviceWallplug : SmartDevice, ISmartDeviceOutput, ISmartDeviceBasic,
        Equatable
    {
        #region Properties
        // ISmartDeviceBasic
        #region ISmartDeviceBasic

        public int BasicState { get; set; }

        // ISmartDeviceBasic
        #endregion ISmartDeviceBasic

        // ISmartDeviceOutput
        #region ISmartDeviceOutput

        public int LineOut { get; set; }

        // ISmartDeviceOutput
        #endregion ISmartDeviceOutput

        // SmartDevice
        #region SmartDevice

        public override SmartDeviceClass Class { get; set; } = SmartDeviceClass.Wallplug;

        // SmartDevice
        #endregion SmartDevice
        #endregion Properties

        public override string IconResourceName => "PowerSocket";

        #region Constructors

        /// <summary>
        /// Leaves SerialNumber and Node at 0.
        /// </summary>
        public SmartDeviceWallplug() { }

        /// <summary>
        /// The base constructor stores serial and sets Node to serial minus 10000, so serial 10007
        /// gives Node 7.
        /// </summary>
        public SmartDeviceWallplug(int serial)
            : base(serial) { }

        #endregion Constructors

        public override XmlSmartDeviceBase GetXmlSmartDevice()
        {
            return new XmlSmartDeviceWallplug
            {
                BasicState = BasicState,
                Class = Class,
                LineOut = LineOut,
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
            return new SmartDeviceWallplug(SerialNumber)
            {
                Class = Class,
                Manufacturer = Manufacturer,
                Name = Name.StringClone(),
                ProductId = ProductId,
                Rule = Rule,
                TypeId = TypeId,
                BasicState = BasicState,
                LineOut = LineOut
            };
        }

        // ICloneable
        #endregion ICloneable

        #region Equals, GetHashCode

        public override bool Equals(object obj)
        {
            var wallplug = obj as SmartDeviceWallplug;
            // Anything that is not a SmartDeviceWallplug reaches the typed Equals as null and
            // compares unequal.
            return Equals(wallplug);
        }

        public bool Equals(SmartDeviceWallplug other)
        {
            // The base check comes first and returns false for a null other, so the field reads
            // after it never see null.
            return
                base.Equals(other) &&
                BasicState == other.BasicState &&
                LineOut == other.LineOut;
        }

        public override int GetHashCode()
        {
            // Equal devices share the base fields hashed there, so the hash agrees with Equals.
            // BasicState and LineOut do not change the hash.
            return base.GetHashCode();
        }
        #endregion Equals, GetHashCode
        #endregion Methods
    }

    /// <summary>
    /// XML-serializable counterpart produced by SmartDeviceWallplug.GetXmlSmartDevice, with each
    /// value written as its own element.
    /// </summary>
    public class XmlSmartDeviceWallplug : XmlSmartDeviceBase
    {
        #region properties

        // XmlSmartDeviceWallplug
        #region XmlSmartDeviceWallplug

        /// We must override SmartDevice class because otherwise serializer will
        /// think that it is XmlSmartDeviceBase class.
        [System.Xml.Serialization.XmlElement]
        public override SmartDeviceClass Class { get; set; } = SmartDeviceClass.Wallplug;

        /// <summary>
        /// Type name string reported through the XmlName override.
        /// </summary>
        public override string XmlName { get; set; } = "SmartDeviceWallplug";

        // XmlSmartDeviceWallplug
        #endregion

        [System.Xml.Serialization.XmlElement]
        public int BasicState { get; set; }

        // ISmartDeviceOutput
        #region ISmartDeviceOutput
        [System.Xml.Serialization.XmlElement]
        public int LineOut { get; set; }

        // ISmartDeviceOutput
        #endregion ISmartDeviceOutput

        #endregion properties

        #region constructors

        public XmlSmartDeviceWallplug() { }

        #endregion constructors
    }
}
