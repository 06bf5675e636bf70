/*
 * A new wireless device entry that also carries an `IUser` reference.
 */
using Application.Core.Domain.Users;
namespace Application.Core.Models.NewZoneOrDevice
{
    public class NewWirelessSmartTag : NewWirelessDevice
    {
        public IUser User { get; set; }
    }
}
