namespace Application.Core.Domain.Inputs
{
    /// <summary>
    /// Marks the wireless inputs that are keypads.
    /// </summary>
    public interface IWirelessKeypad
    {
    }
}
