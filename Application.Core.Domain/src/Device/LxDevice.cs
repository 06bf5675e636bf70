/*
 * Groups LX models under TransmitterDevice without adding members.
 */
namespace Application.Core.Domain.Device
{
    public abstract class LxDevice : TransmitterDevice
    {
    }
}
