/*
 * Holds a device code, a serial number as text and an OSM device type.
 */
using Application.Core.Domain.Connection;

namespace Application.Core.Models
{
    public class OsmDataModel
    {
        public string DeviceCode { get; set; }
        public string SerialNumber { get; set; }
        public OsmDeviceType Devicetype { get; set; }
    }
}
