/*
 * XML-serializable root of the XmlFileConfiguration element, holding the file version, named
 * version entries, and lists of wireless and smart device records.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Application.Core.Domain.Emi.Xml
{
    [Serializable]
    [XmlType("XmlFileConfiguration")]
    public class XmlConfiguration
    {
        [XmlElement("XmlFileVersion")]
        public string XmlFileVersion { get; set; }

        [XmlArray("Versions")]
        public List<XmlVersion> Versions { get; set; }

        public List<XmlWirelessDeviceBase> WirelessDevices { get; set; }

        public List<XmlSmartDeviceBase> SmartDevices { get; set; }

        /// <summary>
        /// Returns the Value of the first entry whose Name matches key exactly and
        /// case-sensitively, or null when none matches. Versions must not be null, because the
        /// foreach would throw.
        /// </summary>
        public string GetVersion(string key)
        {
            string version = null;
            foreach (XmlVersion v in Versions)
            {
                if (v.Name == key)
                {
                    version = v.Value;
                    break;
                }
            }
            return version;
        }
    }
}
