/*
 * Base for wireless items to add, holding a serial number and a zone number.
 */
namespace Application.Core.Models.NewZoneOrDevice
{
    public abstract class NewWirelessDevice : NewZoneOrDevice
    {
        public uint SerialNumber { get; set; }
        public ushort ZoneNumber { get; set; }
    }
}
