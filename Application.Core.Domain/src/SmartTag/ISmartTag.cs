namespace Application.Core.Domain.SmartTag
{
    /// <summary>
    /// A wireless key tag that can be assigned to a user.
    /// </summary>
    public interface ISmartTag : WirelessDevices.IUserAssignableWirelessDevice
    {
    }
}
