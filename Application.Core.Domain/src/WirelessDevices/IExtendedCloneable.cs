/*
 * Clone variant that takes an extra object argument and returns an object.
 */
namespace Application.Core.Domain.WirelessDevices
{
    public interface IExtendedCloneable
    {
        object ExtendedClone(object usingElement);
    }
}
