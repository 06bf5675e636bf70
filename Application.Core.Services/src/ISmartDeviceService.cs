/*
 * Defines smart device handling. A SmartDevice can be built from read sections, an XML form, or a
 * class and serial, and it can be turned into the sections to write back, including advanced
 * parameters. The service also converts devices to XML, maps a product id to a manufacturer name,
 * and exposes tables of known parameters and known devices.
 */
using System.Collections.Generic;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.SmartDevices;

namespace Application.Core.Services
{
    public interface ISmartDeviceService
    {
        SmartDevice CreateSmartDeviceFromSections(ICollection<SectionValue> data);
        SmartDevice CreateInstanceFromClass(SmartDeviceClass deviceClass, int serial);
        ICollection<SectionValue> GetWriteSections(SmartDevice smartDevice);
        SmartDevice CreateSmartDeviceFromXml(XmlSmartDeviceBase xmlSmart);
        string ProductIdToManufacturerName(int manufacturerId);
        ICollection<XmlSmartDeviceBase> ConvertToXmlSmartDevices(ICollection<SmartDevice> smartDevices);
        /// <summary>
        /// Resolves one read section against the given device into an advanced parameter.
        /// </summary>
        SmartDeviceAdvancedParameter SectionValueToAdvancedParameter(SectionValue sectionValue, SmartDevice device);
        SmartDeviceAdvancedParameter[] KnownParameters { get; }
        SmartDeviceKnownDevice[] KnownDevices { get; }
        bool IsSupportedKnownType(SmartDeviceKnownDevice knownType);
        ICollection<SmartDeviceAdvancedParameter> GetAdvancedParameters(SmartDevice smartDevice);
        /// <summary>
        /// The parameters to write and their uint values arrive as two separate collections.
        /// </summary>
        ICollection<SectionValue> GetWriteSectionsAdvanced(SmartDevice smartDevice, ICollection<SmartDeviceAdvancedParameter> paramsToUse,
            ICollection<uint> valuesToUse);
    }
}
