namespace Application.Core.Interfaces
{
    /// <summary>
    /// Serial port of the information (monitor) channel. It is a second adapter, separate from the
    /// configuration port, so the monitor stream and the SNAP jobs use their own connections.
    /// </summary>
    public interface IInformationSerialPortAdapter : ISerialPortAdapter
    {
    }
}
