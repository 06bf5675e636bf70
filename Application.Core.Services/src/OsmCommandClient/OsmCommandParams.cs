/*
 * Carries the addressing values for a packet (analyzer name, serial number, device type, source
 * and sequence number Sq), which the command builder passes into every packet and message.
 */
using Application.Core.Domain.Connection;

namespace Application.Core.Services.OsmCommandClient
{
    public class OsmCommandParams : OsmCommandParamsBase
    {
        public string SerialNumber { get; set; } = null;
        public OsmDeviceType DeviceType { get; }
        public string DeviceSrc { get; private set; }

        public OsmCommandParams(string analyzerName, string serialNumber, OsmDeviceType deviceType, int sq = 0)
        {
            AnalyzerName = analyzerName;
            SerialNumber = serialNumber;
            DeviceType = deviceType;
            Sq = sq;
            DeviceSrc = "";
        }
        public void SetDeviceSrc(string deviceSrc)
        {
            DeviceSrc = deviceSrc;
        }
        /// <summary>
        /// Increments Sq in place and returns the same instance, so every holder of the reference
        /// sees the new number; Clone is needed when one packet must differ from the shared
        /// instance.
        /// </summary>
        public OsmCommandParams WithNextSq()
        {
            Sq++;
            return this;
        }
        public OsmCommandParams Clone()
        {
            var result = new OsmCommandParams(AnalyzerName, SerialNumber, DeviceType, Sq);
            result.SetDeviceSrc(DeviceSrc);
            return result;
        }
    }


    public class OsmCommandParamsBase
    {
        public int Sq { get; set; } = 0;
        public string AnalyzerName { get; set; }
    }
}
