/*
 * Dword parameter with base argument 81 whose single flag lives in bit 0x01 of Value.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterFirmwareCodeSettings : DwordParam
    {
        private const uint IsFirmwareCodeRequiredMask = 0x01;

        public TransmitterFirmwareCodeSettings()
            : base(81)
        {
        }

        public bool IsFirmwarePasswordRequired
        {
            get { return (Value & IsFirmwareCodeRequiredMask) != 0; }
            // Setting true ORs 0x01 in and false ANDs it out, so any other bits of Value survive;
            // 0x06 with true gives 0x07.
            set { Value = value ? Value | IsFirmwareCodeRequiredMask : Value & ~IsFirmwareCodeRequiredMask; }
        }
    }
}
