/*
 * Identifies packet section kinds by one-byte codes, with Unknown at zero and EndOfData at 0xFF.
 * Codes 0x01 to 0x2E run without gaps and group into general device fields, output and input
 * fields, and Z-Wave fields, plus wired serials and status markers.
 */
namespace Application.Core.Domain.Snap.Packets
{
    public enum SectionType
    {
        Unknown = 0,
        Active = 0x01,
        Inactive = 0x02,
        SerialNumber = 0x03,
        Name = 0x04,
        Number = 0x05,
        LineIn = 0x06,
        LineOut = 0x07,
        SyncNumber = 0x08,
        RadioNumber = 0x09,
        UserNumber = 0x0A,
        Partitions = 0x0B,
        RemoteFunction = 0x0C,
        SignalLED = 0x0D,
        VeryFrequentAlarms = 0x0E,
        RemoteFunctionsMasked = 0x0F,
        NameOutputWireless = 0x10,
        NameOutputWired = 0x11,
        /// <summary>
        /// OutputData at 0x12 is followed by the Duration, Options and Type members named after it,
        /// at 0x13 to 0x15. InputData at 0x16 likewise precedes its six members at 0x17 to 0x1C.
        /// </summary>
        OutputData = 0x12,
        OutputData_Duration = 0x13,
        OutputData_Options = 0x14,
        OutputData_Type = 0x15,
        InputData = 0x16,
        InputData_Delay = 0x17,
        InputData_Sensitivity = 0x18,
        InputData_Options = 0x19,
        InputData_Mode = 0x1A,
        InputData_ResponseType = 0x1B,
        InputData_InterlockingDisruptions = 0x1C,
        Z_Wave_Data = 0x1D,
        Z_Wave_Data_Type = 0x1E,
        Z_Wave_Data_Id = 0x1F,
        Z_Wave_Data_Manufacturer = 0x20,
        Z_Wave_Data_Rule = 0x21,
        Z_WAVE_Class = 0x22,
        Z_WAVE_BasicState = 0x23,
        Z_WAVE_DimmerLevel = 0x24,
        Z_WAVE_AlarmState = 0x25,
        Z_WAVE_TemperatureCurrent = 0x26,
        Z_WAVE_TemperatureSet = 0x27,
        Z_WAVE_AdvancedParameter  = 0x28,

        InputWired_Serial = 0x29,
        OutputWired_Serial = 0x2A,

        Z_WAVE_Serial = 0x2B,
        /// <summary>
        /// EndOfData is out of numeric order. ProductCode, Locked and NotSuccessful follow it in
        /// the source but take 0x2C to 0x2E, continuing on from Z_WAVE_Serial.
        /// </summary>
        EndOfData = 0xFF,
        ProductCode = 0x2C,
        Locked = 0x2D,
        NotSuccessful = 0x2E,
    }
}
