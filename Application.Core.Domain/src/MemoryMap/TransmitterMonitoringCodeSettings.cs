/*
 * Dword parameter with base argument 82 whose single flag lives in bit 0x01 of Value.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterMonitoringCodeSettings : DwordParam
    {
        private const uint IsMonitoringDataEncryptedMask = 0x01;
        public TransmitterMonitoringCodeSettings()
            : base(82)
        { }
        public bool IsMonitoringDataEncrypted
        {
            get { return (Value & IsMonitoringDataEncryptedMask) != 0; }
            // Setting true ORs 0x01 in and false ANDs it out, leaving other bits alone; 0x03 with
            // false gives 0x02.
            set { Value = value ? Value | IsMonitoringDataEncryptedMask : Value & ~IsMonitoringDataEncryptedMask; }
        }
    }
}
