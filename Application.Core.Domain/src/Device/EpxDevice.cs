/*
 * Groups EPX models under TransmitterDevice without adding members.
 */
namespace Application.Core.Domain.Device
{
    public abstract class EpxDevice : TransmitterDevice
    {
    }
}
