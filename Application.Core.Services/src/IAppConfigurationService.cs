/*
 * Contract for reading and storing application settings. It covers connection name and type, OSM
 * connection parameters and credentials, and service or installer codes per device serial number.
 * It also covers the admin code, a skipped version number, and an untyped configuration object
 * with prepare and save.
 */
using Application.Core.Domain.Connection;

namespace Application.Core.Services
{
    public interface IAppConfigurationService
    {
        string GetConnectionName();
        string GetInformationConnectionName();
        OsmDeviceConnection GetOsmConnectionParams();
        void SetOsmConnectionParams(OsmDeviceConnection osmDeviceConnection);
        ConnectionType GetConnectionType();

        /// <summary>
        /// Codes are keyed by the device's serial number.
        /// </summary>
        string GetServiceOrInstallerCode(uint serialNumber);
        void SetServiceOrInstallerCode(uint serialNumber, string code);
        string GetAdminCode();
        void SetAdminCode(string code);
        /// <summary>
        /// Returned as object, so callers must know the concrete type.
        /// </summary>
        object GetConfiguration();
        void SaveConfiguration();
        void PrepareConfiguration();
        void SetSkipVersion(string number);
        string GetSkipVersion();
        void SetDependent();
        string GetOsmPassword();
        void SetOsmPassword(string password);
        string GetOsmSerial();
        void SetOsmSerial(string password);
        string GetOsmDeviceCode();
        void SetOsmDeviceCode(string code);
        OsmDeviceType GetOsmDeviceType();
        void SetOsmDeviceType(OsmDeviceType deviceType);



    }
}
