/*
 * Wireless item to add that is tied to an IUser.
 */
using Application.Core.Domain.Users;

namespace Application.Core.Models.NewZoneOrDevice
{
    public class NewWirelessRemoteController : NewWirelessDevice
    {
        public IUser User { get; set; }
    }
}
