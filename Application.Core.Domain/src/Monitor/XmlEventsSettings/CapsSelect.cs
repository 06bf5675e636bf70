namespace Application.Core.Domain.Monitor.XmlEventsSettings
{
    /// <summary>
    /// Odpowiada za liczbę elementów w systemie, na których mają zostać wykonane opcje z monitoringu
    /// </summary>
    public enum CapsSelect
    {
        /// <summary>
        /// Starts at 1, so 0 is not a valid selection.
        /// </summary>
        InputCount = 1,
        OutputCount,
        PartitionCount,
        RemoteDeviceCaps,
        WirelessOutputCount
    }
}
