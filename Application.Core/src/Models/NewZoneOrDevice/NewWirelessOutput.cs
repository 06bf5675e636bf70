/*
 * Wireless item to add with an output number and a name.
 */
namespace Application.Core.Models.NewZoneOrDevice
{
    public class NewWirelessOutput : NewWirelessDevice
    {
        public ushort OutputNumber { get; set; }
        public string Name { get; set; }
    }
}
