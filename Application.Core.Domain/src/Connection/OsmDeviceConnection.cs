/*
 * Holds the settings for reaching one device, all stored as strings: name, device type, serial
 * number, keys, access code, password, address and port. Both constructors set every string
 * property. The parameterless one uses empty strings, and the copy constructor takes each value
 * from another instance, so no string starts out null.
 */
namespace Application.Core.Domain.Connection
{
    public class OsmDeviceConnection
    {
        public string ConnectionName { get; set; }
        public OsmDeviceType DeviceType { get; set; }
        public string SerialNumber { get; set; }
        public string KeyGPRS { get; set; }
        public string KeySMS { get; set; }
        public string AccessCode { get; set; }
        public string OsmPassword { get; set; }
        public string IP { get; set; }
        public string Port { get; set; }
        public string AnalyzerName { get; set; }
        /// <summary>
        /// Port is parsed again on each read. If Port is null, empty, non-numeric or outside the
        /// int range, TryParse fails and the result is 0. For example, "8080" gives 8080 and "80a"
        /// gives 0.
        /// </summary>
        public int PortInt
        {
            get
            {
                int.TryParse(Port, out var value);

                return value;
            }
        }
        public OsmDeviceConnection()
        {
            ConnectionName = string.Empty;
            IP = string.Empty;
            Port = string.Empty;
            AnalyzerName = string.Empty;
            DeviceType = OsmDeviceType.None;
            SerialNumber = string.Empty;
            KeyGPRS = KeySMS = string.Empty;
            AccessCode = string.Empty;
            OsmPassword = string.Empty;
        }

        /// <summary>
        /// g must not be null, because every property is read from it. Strings are immutable, so
        /// later changes to either instance do not affect the other.
        /// </summary>
        public OsmDeviceConnection(OsmDeviceConnection g)
        {
            ConnectionName = g.ConnectionName;
            IP = g.IP;
            Port = g.Port;
            AnalyzerName = g.AnalyzerName;
            DeviceType = g.DeviceType;
            SerialNumber = g.SerialNumber;
            KeyGPRS = g.KeyGPRS;
            KeySMS = g.KeySMS;
            AccessCode = g.AccessCode;
            OsmPassword = g.OsmPassword;

        }
    }
}
