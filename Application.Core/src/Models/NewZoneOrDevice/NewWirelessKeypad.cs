/*
 * Named wireless item to add that also carries a partition number.
 */
namespace Application.Core.Models.NewZoneOrDevice
{
    public class NewWirelessKeypad : NewWirelessInput
    {
        public int Partition { get; set; }
    }
}
