/*
 * Holds session values in memory (an admin code, a service or installer code tied to a serial
 * number, and OSM credentials and device type) beside a base configuration that subclasses supply
 * through GetBaseConfiguration. GetConfiguration and GetConnectionType load that configuration on
 * first read, but SetDependent and GetOsmConnectionParams read it directly and need it loaded
 * beforehand. Subclasses implement loading, preparing, skip-version storage and connection names.
 * SetDependent picks the connection service for the container from the connection type, and
 * GetOsmConnectionParams merges the session OSM values with the selected OSM connection entry.
 */
using Application.Core.Domain.Connection;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.Models;
using MvvmCross;
using MvvmCross.IoC;
using System;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.Services
{
    public abstract class AppConfigurationBaseService : IAppConfigurationService
    {
        protected uint _currentSerialNumber;
        protected string _currentCode;
        protected string _currentAdminCode;

        protected string _currentOsmPassword;
        protected string _currentOsmSerial;
        protected string _currentOsmDeviceCode;
        protected OsmDeviceType _currentOsmDeviceType;

        protected AppConfigurationBase _baseConfig;

        public AppConfigurationBaseService()
        {
            _currentOsmPassword = null;
            _currentOsmSerial = null;
            _currentOsmDeviceCode = null;
        }

        protected abstract void LoadConfiguration();

        public abstract void PrepareConfiguration();

        public string GetAdminCode()
        {
            return _currentAdminCode;
        }

        public void SetAdminCode(string code)
        {
            _currentAdminCode = code;
        }

        public void SetServiceOrInstallerCode(uint serialNumber, string code)
        {
            _currentCode = code;
            _currentSerialNumber = serialNumber;
         }

        /// <summary>
        /// Returns the stored code only when the serial number matches the one it was saved with;
        /// any other serial gets the literal "0000". For example, after
        /// SetServiceOrInstallerCode(1234, "5678"), asking for 1234 gives "5678" and asking for 99
        /// gives "0000". Before any set the serial field is 0, so asking for 0 returns null.
        /// </summary>
        public string GetServiceOrInstallerCode(uint serialNumber)
        {
            if (serialNumber != _currentSerialNumber)
            {
                return "0000";
            }
            return _currentCode;
        }
        
        /// <summary>
        /// The base save only runs PrepareConfiguration; overrides that persist data can call this
        /// first.
        /// </summary>
        public virtual void SaveConfiguration()
        {
            this.PrepareConfiguration();
        }

        public abstract string GetSkipVersion();
        public abstract void SetSkipVersion(string number);
        public abstract AppConfigurationBase GetBaseConfiguration();
        /// <summary>
        /// Loads the base configuration on first call through ResetConfiguration, then returns the
        /// same instance on later calls until ResetConfiguration runs again.
        /// </summary>
        public object GetConfiguration()
        {
            if (_baseConfig == null)
            {
                this.ResetConfiguration();
            }
            return _baseConfig;
        }
        public string GetOsmSerial()
        {
            return _currentOsmSerial;
        }

        public void SetOsmSerial(string serialNumber)
        {
            _currentOsmSerial = serialNumber;
        }

        public string GetOsmPassword()
        {
            return _currentOsmPassword;
        }

        public void SetOsmPassword(string password)
        {
            _currentOsmPassword = password;
        }

        public string GetOsmDeviceCode()
        {
            return _currentOsmDeviceCode;
        }

        public void SetOsmDeviceCode(string code)
        {
            _currentOsmDeviceCode = code;
        }

        public OsmDeviceType GetOsmDeviceType()
        {
            return _currentOsmDeviceType;
        }

        public void SetOsmDeviceType(OsmDeviceType deviceType)
        {
            _currentOsmDeviceType = deviceType;
        }

        /// <summary>
        /// Swaps the held reference for whatever GetBaseConfiguration returns now, so later reads
        /// see that object instead of the previous one.
        /// </summary>
        public void ResetConfiguration()
        {
            this._baseConfig = GetBaseConfiguration();
        }

        /// <summary>
        /// Reads _baseConfig without the lazy load used elsewhere, so it throws
        /// NullReferenceException if called before the configuration is loaded. Connection types
        /// not listed register nothing. The registered singleton is constructed only when first
        /// resolved.
        /// </summary>
        public void SetDependent()
        {
            switch (_baseConfig.ConnectionType)
            {
                case ConnectionType.SpProg:
                case ConnectionType.GdProg:
                case ConnectionType.LxProg:
                case ConnectionType.MiniProg:
                    Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IConnectionService, SnapConnectionService>();
                    break;
                case ConnectionType.OsmServer:
                    Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IConnectionService, OsmConnectionService>();
                    break;
            }
        }

        public ConnectionType GetConnectionType()
        {
            if (_baseConfig == null)
            {
                this.ResetConfiguration();
            }
            return this._baseConfig.ConnectionType;
        }

        public abstract string GetConnectionName();
        public abstract string GetInformationConnectionName();

        /// <summary>
        /// Returns null for any connection type other than OsmServer, and, like SetDependent, needs
        /// _baseConfig already loaded. SingleOrDefault throws if two OSM connections share the
        /// selected Id. If none matches, IP, Port and AnalyzerName stay null while the session
        /// values are still filled in. ConnectionName is the fixed text "name".
        /// </summary>
        public OsmDeviceConnection GetOsmConnectionParams()
        {
            if (_baseConfig.ConnectionType != ConnectionType.OsmServer)
            {
                return null;
            }

            var selectedConnection = this._baseConfig.OsmConnections.SingleOrDefault(e => e.Id.Equals(this._baseConfig.ConnectionId));

            return new OsmDeviceConnection
            {
                ConnectionName = "name",
                DeviceType = this._currentOsmDeviceType,
                OsmPassword = this._currentOsmPassword,
                AccessCode = this._currentOsmDeviceCode,
                SerialNumber = this._currentOsmSerial,
                IP = selectedConnection?.IP,
                Port = selectedConnection?.Port,
                AnalyzerName = selectedConnection?.AnalyzerName
            };
        }

        public void SetOsmConnectionParams(OsmDeviceConnection osmDeviceConnection)
        {
        }
    }
}
