/*
 * Base for XML-serialized wireless device records. It maps serial number, line number and sync
 * counter to fixed element names, and derived types supply the element name and optional
 * alternative names.
 */
using System;
using System.Xml.Serialization;
using Application.Core.Domain.WirelessDevices;

namespace Application.Core.Domain.Emi.Xml
{
    [Serializable]
    public abstract class XmlWirelessDeviceBase
    {
        public abstract string XmlName { get; set; }
        /// <summary>
        /// These element names form the XML format, so renaming them changes what is written and
        /// read.
        /// </summary>
        [XmlElement("Sn")]
        public uint SerialNumber { get; set; }
        [XmlElement("LineNum")]
        public uint LineNumber { get; set; }
        [XmlElement("SyncCounter")]
        public uint SyncCounter { get; set; }

        /// <summary>
        /// Excluded from serialization; null means no alternative names.
        /// </summary>
        [XmlIgnore]
        public virtual string[] XmlCompatibilityNames { get; set; }

        protected XmlWirelessDeviceBase()
        {
            XmlCompatibilityNames = null;
        }

        /// <summary>
        /// Copies the identifying fields from a live WirelessDevice.
        /// </summary>
        protected XmlWirelessDeviceBase(WirelessDevice wirelessDevice)
        {
            LineNumber = wirelessDevice.Number;
            SerialNumber = wirelessDevice.SerialNumber;
            // Packs Resync into the upper 16 bits and ORs Sync into the lower bits: Resync 2 and
            // Sync 5 give 0x00020005.
            SyncCounter = (((uint) wirelessDevice.KeeloqCounter.Resync) << 16) | wirelessDevice.KeeloqCounter.Sync;
            XmlCompatibilityNames = null;
        }
    }
}
