using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using Application.Core.DataContext;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Models;

namespace Application.Core.Services
{
    /// <summary>
    /// Builds, identifies, clones and deserializes device models, and matches a configuration
    /// against the connected hardware.
    /// </summary>
    public interface IDeviceService
    {
        /// <summary>
        /// Creates the new device.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <returns></returns>
        IDevice CreateNewDevice(Domain.MemoryMap.Config config, bool allowUnsupported = false);

        /// <summary>
        /// Creates the new device.
        /// </summary>
        /// <param name="emiConfig">The configuration.</param>
        /// <param name="authorizationType"></param>
        /// <returns></returns>
        IDevice CreateNewDevice(Domain.Emi.EmiConfig emiConfig, AuthorizationType authorizationType, bool allowUnsupported = false);

        /// <summary>
        /// Creates the new device.
        /// </summary>
        /// <param name="inputData">All required data for creating new device.</param>
        /// <returns></returns>
        IDevice CreateNewDevice(CreateNewDeviceInputData inputData);
        
        /// <summary>
        /// Creates the new device.
        /// </summary>
        /// <param name="type">The type of the device.</param>
        /// <returns></returns>
        IDevice CreateNewDevice(DeviceType type);

        /// <summary>
        /// Creates the new device.
        /// </summary>
        /// <param name="inputModel">Settings for new device.</param>
        /// <param name="devices">Listing object with information about all devices currently connected (i.e. watches, wireless thermometers).</param>
        /// <returns></returns>
        IDevice CreateNewDevice(CreateNewDeviceInputData inputModel, ICollection<DeviceSnapL> devices);

        /// <summary>
        /// Creates a device from a memory map config and imports an EMI config into it; wireless
        /// devices the new device cannot hold are returned in unsupportedDevices.
        /// </summary>
        IDevice CreateNewDeviceWithImport(Domain.MemoryMap.Config config, Domain.Emi.EmiConfig emiConfigToImport, AuthorizationType authorizationType, out List<WirelessDevice> unsupportedDevices);

        /// <summary>
        /// Gets the type of the device using basic info.
        /// </summary>
        /// <param name="strProdId">The string product identifier.</param>
        /// <param name="strProdVer">The string product version.</param>
        /// <param name="strSoftModules">The string soft modules.</param>
        /// <param name="strFlash">The string flash.</param>
        /// <returns></returns>
        DeviceType GetDeviceTypeUsingBasicInfo(string strProdId, string strProdVer, string strSoftModules, string strFlash);
        /// <summary>
        /// Same as the string overload but takes the basic info as raw numbers; the parameter names
        /// keep the str prefix even though the values are uint.
        /// </summary>
        DeviceType GetDeviceTypeUsingBasicInfo(uint strProdId, uint strProdVer, uint strSoftModules, uint strFlash);

        /// <summary>
        /// Works out the device type from a memory map config instead of from basic info.
        /// </summary>
        DeviceType GetDeviceType(Domain.MemoryMap.Config config);

        /// <summary>
        /// Gets the new instance of device using basic info.
        /// </summary>
        /// <param name="strProdId">The string product identifier.</param>
        /// <param name="strProdVer">The string product version.</param>
        /// <param name="strSoftModules">The string soft modules.</param>
        /// <param name="strFlash">The string flash.</param>
        /// <param name="alsoUnsupported">Return also unsupported devices.</param>
        /// <returns></returns>
        IDevice GetDeviceUsingBasicInfo(string strProdId, string strProdVer, string strSoftModules, string strFlash, bool alsoUnsupported = false);
        /// <summary>
        /// Numeric form of the string overload; alsoUnsupported has the same meaning in both.
        /// </summary>
        IDevice GetDeviceUsingBasicInfo(uint strProdId, uint strProdVer, uint strSoftModules, uint strFlash, bool alsoUnsupported = false);

        /// <summary>
        /// Gets the size of an event log page, which depends on hardware.
        /// </summary>
        /// <param name="efifoVersion">The syslog version gathered from the device.</param>
        /// <returns></returns>
        uint GetEfifoSyslogPageSize(int efifoVersion);

        /// <summary>
        /// Synchronizes the observable device with connected device.
        /// </summary>
        /// <param name="originalDevice">The device with settings to be set.</param>
        /// <param name="observableDevice">The observable device to be modified.</param>
        void Synchronize(IDevice originalDevice, IObservableDevice observableDevice);

        /// <summary>
        /// Compares the modules the configuration device needs with those of the connected device.
        /// </summary>
        bool CheckConfigRequiredModules(IDevice configDevice, IDevice connectedDevice);

        /// <summary>
        /// Returns the modules a device's configuration depends on, for use with
        /// CheckConfigRequiredModules.
        /// </summary>
        DeviceModules GetConfigRequiredModules(IDevice device);

        /// <summary>
        /// Maps a device name string to its DeviceType.
        /// </summary>
        DeviceType GetDeviceTypeFromString(string device);

        /// <summary>
        /// Returns a copy built from baseDevice.
        /// </summary>
        IDevice GetDeviceClone(IDevice baseDevice);

        /// <summary>
        /// Gets the all devices supported by the application based on products symbols object.
        /// </summary>
        IList<IDevice> GetAllSupportedDevices();

        /// <summary>
        /// Converts string content to device instance.
        /// </summary>
        /// <param name="selectedDeviceType">The type of device.</param>
        /// <param name="blankContent">The json string content.</param>
        /// <returns></returns>
        IDevice DeserializeDevice(DeviceType selectedDeviceType, string blankContent);
    }
}
