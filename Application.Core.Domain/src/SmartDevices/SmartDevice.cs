using System;
using System.Collections.Generic;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Utils;
using Cloneable = System.ICloneable;

namespace Application.Core.Domain.SmartDevices
{
    /// <summary>
    /// Base smart device. Equality covers the descriptive fields and Node but not SerialNumber or
    /// AdvancedParameters.
    /// </summary>
    public class SmartDevice : ISmartDevice, Cloneable
    {
        /// <summary>
        /// Serial numbers start at this offset, and Node is the serial minus it; for example serial
        /// 10003 gives node 3.
        /// </summary>
        public const int SNAPL_ID_OFFSET = 10000;

        public static int SerialNumberMin => SNAPL_ID_OFFSET;

        /// <summary>
        /// With the offset, nodes range from 0 to 89999, which still fits the D5 display format.
        /// </summary>
        public static int SerialNumberMax => 99999;

        #region properties

        /// <summary>
        /// <para>Serial number (or address) of a SmartDevice, unique for domain.</para>
        /// <para>Once an address was assigned to SmartDevice it never changes.</para>
        /// </summary>
        public int SerialNumber { get; private set; }

        /// <summary>
        /// Id of product this device represents.
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Device name (optional).
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Type Id for concrete smart device node, for instance O3C01...XXX.
        /// </summary>
        public int TypeId { get; set; }

        /// <summary>
        /// Manufacturer id of Smart Device.
        /// </summary>
        public int Manufacturer { get; set; }

        /// <summary>
        /// Node number of Smart Device, for instance L3C03, which is the LineIn no 3.
        /// </summary>
        public int Node { get; private set; }

        /// <summary>
        /// Actions defined in scenarios. Raw value is bitset of rules, for example value 6
        /// (0b110) means: Actions 1 and 2 (b0 means action 0, b1 - action 1 etc..) should
        /// occure when node's state is changing from OFF to ON.
        /// </summary>
        public int Rule { get; set; }
        #endregion properties

        /// Only valid for Z-Wave, changes must be commited with Generate command.
        public List<uint> AdvancedParameters { get; set; }

        /// <summary>
        /// The base type has no XML form and returns null; subclasses override this.
        /// </summary>
        public virtual Emi.Xml.XmlSmartDeviceBase GetXmlSmartDevice() { return null; }

        public string DisplayName
        {
            get
            {
                // For example manufacturer 0x10E, type 0x2 and node 3 give "010E-0002-00003".
                return Manufacturer.ToString("X4") + "-" + TypeId.ToString("X4") + "-" + Node.ToString("D5");
            }
        }

        /// <summary>
        /// The name when one is set, else the manufacturer-type-node DisplayName.
        /// </summary>
        public string DisplayNameFull => !string.IsNullOrWhiteSpace(Name) ? Name : DisplayName;

        public virtual string IconResourceName => "NoneImage";

        /// <summary>
        /// A new instance on every call, so compare it with Equals rather than by reference.
        /// </summary>
        public SmartDeviceKnownDevice KnownType => new SmartDeviceKnownDevice
        {
            Class = (int)this.Class,
            Manufacturer = this.Manufacturer,
            Type = this.TypeId
        };

        #region ISmartDevice

        public virtual SmartDeviceClass Class { get; set; } = SmartDeviceClass.Unknown;

        #endregion ISmartDevice

        #region Constructors

        /// <summary>
        /// Leaves SerialNumber and Node at 0 and below SerialNumberMin.
        /// </summary>
        public SmartDevice() {}
        public SmartDevice(int serial)
        {
            SerialNumber = serial;
            // Derived once here, because neither value has a public setter.
            Node = serial - SNAPL_ID_OFFSET;
        }

        #endregion Constructors

        #region methods

        #region Equals, GetHashCode

        public override bool Equals(object obj)
        {
            var smartDevice = obj as SmartDevice;
            return Equals(smartDevice);
        }

        public bool Equals(SmartDevice other)
        {
            // Node stands for the serial, since both come from the same constructor argument.
            return
                other != null &&
                ProductId == other.ProductId &&
                Name == other.Name &&
                TypeId == other.TypeId &&
                Class == other.Class &&
                Manufacturer == other.Manufacturer &&
                Node == other.Node &&
                Rule == other.Rule;
        }

        public override int GetHashCode()
        {
            // Built from the same fields that Equals compares.
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + ProductId;
                hash = hash * 31 + (Name?.GetHashCode() ?? 0);
                hash = hash * 31 + TypeId;
                hash = hash * 31 + (int)Class;
                hash = hash * 31 + Manufacturer;
                hash = hash * 31 + Node;
                hash = hash * 31 + Rule;
                return hash;
            }
        }

        #endregion

        public virtual object Clone()
        {
            // AdvancedParameters is shared by reference with the clone.
            return new SmartDevice(SerialNumber)
            {
                Class = Class,
                Manufacturer = Manufacturer,
                Name = Name.StringClone(),
                ProductId = ProductId,
                Rule = Rule,
                TypeId = TypeId,
                AdvancedParameters = AdvancedParameters
            };
        }
        #endregion
    }

    /// <summary>
    /// Smart Device Advanced Parameter.
    /// </summary>
    public class SmartDeviceAdvancedParameter : ICloneable,
        IEquatable<SmartDeviceAdvancedParameter>
    {
        #region members

        private string _name;

        /// <summary>
        /// Keyed by Length in bytes; a Length other than 1, 2 or 4 makes MinValue and MaxValue
        /// throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<int, uint> MinValues
            = new Dictionary<int, uint> {{1, 0}, {2, 0}, {4, 0}};

        /// <summary>
        /// These are the unsigned maxima for 1, 2 and 4 bytes.
        /// </summary>
        private readonly Dictionary<int, uint> MaxValues
            = new Dictionary<int, uint> {{1, 255}, {2, 65535u}, {4, 4294967295u}};

        #endregion

        #region properties

        /// <summary>
        ///     Manufacturer Id.
        /// </summary>
        /// <value>The manufacturer.</value>
        public int Manufacturer { get; set; }

        /// <summary>
        ///     Device type id.
        /// </summary>
        /// <value>The type.</value>
        public int Type { get; set; }

        /// <summary>
        ///     Device class id.
        /// </summary>
        /// <value>The class.</value>
        public int Class { get; set; }

        /// <summary>
        ///     Parameter id.
        /// </summary>
        /// <value>The identifier.</value>
        public int Id { get; set; }

        /// <summary>
        ///     Parameter length (1 or 2 or 4 Bytes).
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        ///     Default Value.
        /// </summary>
        public uint DefaultValue { get; set; }

        /// <summary>
        ///     Current value.
        /// </summary>
        public uint Value { get; set; }

        /// <summary>
        ///     Name. For instance LED Indicator.
        /// </summary>
        public string Name
        {
            // The getter prefixes Id, so "LED" with Id 3 reads as "3. LED"; Clone copies _name to
            // avoid doubling the prefix.
            get { return $"{Id}. {_name}"; }
            set { _name = value; }
        }

        /// <summary>
        ///     Config Description.
        /// </summary>
        public string Info { get; set; }

        /// <summary>
        ///     Determines whether parameter is read-only.
        /// </summary>
        /// <value><c>true</c> if is read only; otherwise, <c>false</c>.</value>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Set only by the copy constructor, so it stays null after the default constructor.
        /// </summary>
        public SmartDeviceKnownDevice KnownType { get; }

        public SectionValue AsSectionValue => new SectionValue(SectionType.Z_WAVE_AdvancedParameter, Id, Length, Value);

        public uint MaxValue => MaxValues[Length];
        public uint MinValue => MinValues[Length];

        #endregion

        #region constructors

        public SmartDeviceAdvancedParameter()
        {
            // 0xFF is the default class until a known device supplies one.
            Class = 0xFF;
            Length = 1;
            Info = string.Empty;
            Name = string.Empty;
        }
        public SmartDeviceAdvancedParameter(SmartDeviceKnownDevice copyInfo)
            : this()
        {
            if (copyInfo == null)
                return;
            Manufacturer = copyInfo.Manufacturer;
            Type = copyInfo.Type;
            Class = copyInfo.Class;
            // Stored by reference; the clone shares this instance.
            KnownType = copyInfo;
        }

        #endregion constructors

        #region methods

        public bool MatchesParameterWithKnownType(SmartDeviceAdvancedParameter other)
        {
            // Throws if this KnownType is null; other.KnownType being null makes Equals in
            // SmartDeviceKnownDevice throw.
            return
                Id == other.Id &&
                Length == other.Length &&
                KnownType.Equals(other.KnownType);
        }
        #endregion

        #region ICloneable

        public object Clone()
        {
            return new SmartDeviceAdvancedParameter(this.KnownType)
            {
                Class = this.Class,
                DefaultValue = this.DefaultValue,
                Id = this.Id,
                Info = this.Info.StringClone(),
                IsReadOnly = this.IsReadOnly,
                Length = this.Length,
                Manufacturer = this.Manufacturer,
                Name = this._name.StringClone(),
                Type = this.Type,
                Value = this.Value,
            };
        }
        #endregion

        #region IEquatable<SmartDeviceAdvancedParameter>
        public override bool Equals(object obj)
        {
            var param = obj as SmartDeviceAdvancedParameter;
            return Equals(param);
        }
        public bool Equals(SmartDeviceAdvancedParameter other)
        {
            // Name includes the Id prefix, and EqualityComparer handles a null KnownType on both
            // sides.
            return
                other != null &&
                this.Manufacturer == other.Manufacturer &&
                this.Type == other.Type &&
                this.Class == other.Class &&
                this.Id == other.Id &&
                this.Length == other.Length &&
                this.DefaultValue == other.DefaultValue &&
                this.Value == other.Value &&
                this.Name == other.Name &&
                this.Info == other.Info &&
                this.IsReadOnly == other.IsReadOnly &&
                EqualityComparer<SmartDeviceKnownDevice>.Default.Equals(this.KnownType, other.KnownType);
        }
        #endregion
    }

    /// <summary>
    ///     Must add this attribute for any class declared as SmartDevice.
    ///     This is auto-loaded feature.
    /// </summary>
    public class SmartDeviceAttribute : Attribute
    {
    }

    /// <summary>
    /// Known device type information structure.
    /// </summary>
    public class SmartDeviceKnownDevice : IEquatable<SmartDeviceKnownDevice>
    {
        public int Manufacturer { get; set; }
        public int Type { get; set; }
        public int Class { get; set; }

        #region equals/gethashcode

        public override bool Equals(object obj)
        {
            var other = obj as SmartDeviceKnownDevice;
            // The null check here guards the typed Equals, which does not check itself.
            return other != null && this.Equals(other);
        }

        public bool Equals(SmartDeviceKnownDevice other)
        {
            return
                this.Manufacturer == other.Manufacturer &&
                this.Type == other.Type &&
                this.Class == other.Class;
        }

        public override int GetHashCode()
        {
            // Reference hash, inconsistent with field equality.
            return base.GetHashCode();
        }
        #endregion
    }

    /// <summary>
    /// Smart Devices Detect Models.
    /// Collection of devices that were detected by sensor (as return type) and are
    /// also a list of packets to be sent to server.
    /// </summary>
    public class SmartDevicesDetectModel
    {
        /// <summary>
        /// Detected sensors.
        /// </summary>
        public ICollection<SectionValue> PacketData { get; set; }

        /// <summary>
        /// Known smart devices returned by scanner.
        /// </summary>
        public ICollection<SmartDevice> ReturnedDevices { get; set; }
    }
}
