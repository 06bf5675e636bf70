/*
 * Abstract XML form of a smart device: numeric identity fields, a name, a rule, and a list of
 * advanced parameter words serialized under an Advanced array element.
 */
using Application.Core.Domain.SmartDevices;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Application.Core.Domain.Emi.Xml
{
    [Serializable]
    public abstract class XmlSmartDeviceBase
    {
        [XmlElement]
        public int SerialNumber { get; set; }
        [XmlElement]
        public int ProductId { get; set; }
        [XmlElement]
        public string Name { get; set; }
        [XmlElement]
        public int TypeId { get; set; }
        [XmlElement]
        public int Manufacturer { get; set; }
        [XmlElement]
        public int Rule { get; set; }

        [XmlArray("Advanced")]
        public List<uint> AdvancedParameters { get; set; }

        /// <summary>
        /// Defaults to Unknown; derived types may override it with a fixed class.
        /// </summary>
        public virtual SmartDeviceClass Class { get; set; } = SmartDeviceClass.Unknown;

        /// <summary>
        /// Each derived type supplies its own name.
        /// </summary>
        public abstract string XmlName { get; set; }
    }
}
