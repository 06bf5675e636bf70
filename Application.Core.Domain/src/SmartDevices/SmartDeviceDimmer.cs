/*
 * Models a dimmer device with a basic state, dimmer level, dimmer time and output line, and turns
 * it into an XML-serializable counterpart. GetXmlSmartDevice copies every field onto an
 * XmlSmartDeviceDimmer. Clone rebuilds the device through the serial constructor, so Node is
 * derived again from SerialNumber. Equals adds the four dimmer fields to the base comparison.
 * Whether DimmerTime applies is decided from Manufacturer through a small lookup table.
 */
using System;
using System.Collections.Generic;
using Application.Core.Domain.Emi;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Utils;
using Equatable = System.IEquatable<Application.Core.Domain.SmartDevices.SmartDeviceDimmer>;

namespace Application.Core.Domain.SmartDevices
{
    [SmartDeviceAttribute]
    public class SmartDeviceDimmer : SmartDevice,
        ISmartDeviceOutput, ISmartDeviceBasic,
        Equatable
    {
        #region Properties
        // ISmartDeviceBasic
        #region ISmartDeviceBasic

        public int BasicState { get; set; }

        // ISmartDeviceBasic
        #endregion ISmartDeviceBasic

        // ISmartDeviceDimmer
        #region ISmartDeviceDimmer

        public int DimmerLevel { get; set; }
        public int DimmerTime { get; set; }

        /// <summary>
        /// Per-manufacturer setting for whether dimmer time is supported; manufacturers that are
        /// not listed are treated as supporting it.
        /// </summary>
        private readonly Dictionary<int, bool> TimeAvailability
            = new Dictionary<int, bool>
        {
            {271, false},
            {328, true},
            {614, true},
        };

        /// <summary>
        /// Looks up Manufacturer in TimeAvailability: 271 gives false, and 328 or 614 give true.
        /// Any other value, such as 999, fails the ContainsKey check and also gives true.
        /// </summary>
        public bool IsDimmerTimeAvailable
        {
            get
            {
                if (!TimeAvailability.ContainsKey(Manufacturer))
                    return true;
                return TimeAvailability[Manufacturer];
            }
        }
        // ISmartDeviceDimmer
        #endregion ISmartDeviceDimmer

        // ISmartDeviceOutput
        #region ISmartDeviceOutput

        public int LineOut { get; set; }

        // ISmartDeviceOutput
        #endregion ISmartDeviceOutput

        // SmartDevice
        #region SmartDevice

        public override SmartDeviceClass Class { get; set; } = SmartDeviceClass.Dimmer;

        // SmartDevice
        #endregion SmartDevice
        #endregion Properties

        public override string IconResourceName => "Thermostat";

        #region Constructors

        /// <summary>
        /// Leaves SerialNumber and Node at 0; only the serial constructor sets them.
        /// </summary>
        public SmartDeviceDimmer() { }

        /// <summary>
        /// The base constructor stores serial and sets Node to serial minus 10000, so serial 10003
        /// gives Node 3.
        /// </summary>
        public SmartDeviceDimmer(int serial)
            : base(serial) { }

        #endregion Constructors

        /// <summary>
        /// Builds the XML form field by field. A null AdvancedParameters is replaced by an empty
        /// list, so the XML object always gets a list.
        /// </summary>
        public override XmlSmartDeviceBase GetXmlSmartDevice()
        {
            return new XmlSmartDeviceDimmer
            {
                BasicState = BasicState,
                Class = Class,
                DimmerLevel = DimmerLevel,
                DimmerTime = DimmerTime,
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
            // AdvancedParameters is copied into a new list, so the clone and the original do not
            // share one list.
            return new SmartDeviceDimmer(SerialNumber)
            {
                Class = Class,
                Manufacturer = Manufacturer,
                Name = Name.StringClone(),
                ProductId = ProductId,
                Rule = Rule,
                TypeId = TypeId,
                BasicState = BasicState,
                LineOut = LineOut,
                DimmerLevel = DimmerLevel,
                DimmerTime = DimmerTime,
                AdvancedParameters = AdvancedParameters == null
                    ? null
                    : new List<UInt32>(AdvancedParameters)
            };
        }

        // ICloneable
        #endregion ICloneable

        #region Equals, GetHashCode

        public override bool Equals(object obj)
        {
            var dimmer = obj as SmartDeviceDimmer;
            // A null argument, or any object that is not a SmartDeviceDimmer, becomes null through
            // the as cast, and the typed Equals then returns false.
            return Equals(dimmer);
        }

        /// <summary>
        /// base.Equals runs first and returns false for a null other, so the dimmer field reads
        /// after it never touch null. SerialNumber itself is not compared, only the Node that the
        /// serial constructor derives from it.
        /// </summary>
        public bool Equals(SmartDeviceDimmer other)
        {
            return
                base.Equals(other) &&
                BasicState == other.BasicState &&
                DimmerLevel == other.DimmerLevel &&
                DimmerTime == other.DimmerTime &&
                LineOut == other.LineOut;
        }

        /// <summary>
        /// Reuses the base hash of ProductId, Name, TypeId, Class, Manufacturer, Node and Rule.
        /// Dimmers that are equal under Equals share these fields, so their hashes match; dimmers
        /// that differ only in dimmer fields get the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion Equals, GetHashCode
        #endregion Methods
    }

    /// <summary>
    /// XML-serializable counterpart filled by SmartDeviceDimmer.GetXmlSmartDevice; each state value
    /// is written as its own element.
    /// </summary>
    public class XmlSmartDeviceDimmer : XmlSmartDeviceBase
    {
        #region properties
        // XmlSmartDeviceBase
        #region XmlSmartDeviceBase
        /// We must override SmartDevice class because otherwise serializer will
        /// think that it is XmlSmartDeviceBase class.
        [System.Xml.Serialization.XmlElement]
        public override SmartDeviceClass Class { get; set; } = SmartDeviceClass.Dimmer;

        /// <summary>
        /// Type name string reported for this device through the XmlName override.
        /// </summary>
        public override string XmlName { get; set; } = "XmlSmartDeviceDimmer";

        // XmlSmartDeviceBase
        #endregion
        #region ISmartDeviceBasic

        [System.Xml.Serialization.XmlElement]
        public int BasicState { get; set; }

        // ISmartDeviceBasic
        #endregion ISmartDeviceBasic

        // ISmartDeviceDimmer
        #region ISmartDeviceDimmer

        [System.Xml.Serialization.XmlElement]
        public int DimmerLevel { get; set; }
        [System.Xml.Serialization.XmlElement]
        public int DimmerTime { get; set; }
        // ISmartDeviceDimmer
        #endregion ISmartDeviceDimmer

        // ISmartDeviceOutput
        #region ISmartDeviceOutput
        [System.Xml.Serialization.XmlElement]
        public int LineOut { get; set; }
        // ISmartDeviceOutput
        #endregion ISmartDeviceOutput

        #endregion properties

        #region constructors

        public XmlSmartDeviceDimmer() { }

        #endregion constructors
    }
}
