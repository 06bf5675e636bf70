/*
 * Dword parameter with base argument 26 that exposes three flags, each read and written as one bit
 * of Value: 0x01, 0x10 and 0x20. Setting a flag ORs its bit in, clearing it ANDs with the inverted
 * mask, so other bits are kept.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmistterPhoneLineSettings : DwordParam
    {
        private const uint UseExternalPhoneLineMask = 0x01;
        private const uint DisconnectExternalPhoneLineMask = 0x10;
        private const uint NonVolatileEventsMask = 0x20;

        public TransmistterPhoneLineSettings()
            : base(26)
        {
        }
        public bool IsUseExternalPhoneLine
        {
            get { return (Value & UseExternalPhoneLineMask) != 0; }
            // For example, Value 0x30 with true gives 0x31, and with false stays 0x30.
            set { Value = value ? Value | UseExternalPhoneLineMask : Value & ~UseExternalPhoneLineMask; }
        }
        public bool IsDisconnectExternalPhoneLine
        {
            get { return (Value & DisconnectExternalPhoneLineMask) != 0; }
            set { Value = value ? Value | DisconnectExternalPhoneLineMask : Value & ~DisconnectExternalPhoneLineMask; }
        }
        public bool EnableNonVolatileEvents
        {
            get { return (Value & NonVolatileEventsMask) != 0; }
            set { Value = value ? Value | NonVolatileEventsMask : Value & ~NonVolatileEventsMask; }
        }
    }
}
