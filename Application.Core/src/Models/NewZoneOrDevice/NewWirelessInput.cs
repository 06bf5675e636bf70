/*
 * Wireless item to add that also carries a name.
 */
namespace Application.Core.Models.NewZoneOrDevice
{
    public class NewWirelessInput : NewWirelessDevice
    {
        public string Name { get; set; }
    }
}
