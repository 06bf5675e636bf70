/*
 * Dword parameter with base argument 0 that packs ten independent feature flags into single bits
 * of Value, starting from 0. Each flag reads true when its bit is set; setting it ORs the bit in
 * and clearing it ANDs with the inverted mask, so the other flags are untouched. The bits in use
 * are 0x04, 0x08, 0x10, 0x20, 0x80, 0x100, 0x40000, 0x100000, 0x200000 and 0x80000000, none shared
 * between flags.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterGlobalOptions : DwordParam
    {
        /// <summary>
        /// These four masks are public static fields without readonly, so any code can read them
        /// and a reassignment would change how every instance decodes its flags.
        /// </summary>
        public static uint CyclicTestsSendToServerMask = 0x08;
        public static uint EventsSentToServerMask = 0x04;
        public static uint EventsSentToUserMask = 0x10;
        public static uint CommandAnswersMask = 0x20;
        private const uint SendSmsImmediatelyMask = 0x0100;
        private const uint ConnectPrimaryServerFirstGprsMask = 0x80;
        private const uint EmbeddedHttpServerMask = 0x100000;
        private const uint DualSimMask = 0x200000;
        private const uint IsConnectPrimaryServerFirstEthMask = 0x40000;
        private const uint NonVolatileEventsMask = 0x80000000;
        /// <summary>
        /// This flag goes through the base GetMask and SetMask instead of the inline bit operations
        /// used by the others.
        /// </summary>
        public bool IsDualSim
        {
            get { return GetMask(DualSimMask); }
            set { SetMask(DualSimMask, value); }
        }

        public bool IsCyclicTestsSendToServer
        {
            get { return (Value & CyclicTestsSendToServerMask) != 0; } 
            // For example, Value 0x04 with true becomes 0x0C, and then false restores 0x04.
            set { Value = value ? Value | CyclicTestsSendToServerMask : Value & ~CyclicTestsSendToServerMask; }
        }
        public bool IsEventsSentToServer
        {
            get { return (Value & EventsSentToServerMask) != 0; }
            set
            {
                Value = value ? Value | EventsSentToServerMask : Value & ~EventsSentToServerMask;
            }
        }
        public bool IsEventsSentToUser
        {
            get { return (Value & EventsSentToUserMask) != 0; }
            set { Value = value ? Value | EventsSentToUserMask : Value & ~EventsSentToUserMask; }
        }
        public bool IsCommandAnswers
        {
            get { return (Value & CommandAnswersMask) != 0; }
            set { Value = value ? Value | CommandAnswersMask : Value & ~CommandAnswersMask; }
        }
        public bool IsSendSMSImmediately
        {
            get { return (Value & SendSmsImmediatelyMask) != 0; }
            set { Value = value ? Value | SendSmsImmediatelyMask : Value & ~SendSmsImmediatelyMask; }
        }
        public bool IsconnectPrimaryServerFirstGprs
        {
            get { return (Value & ConnectPrimaryServerFirstGprsMask) != 0; }
            set { Value = value ? Value | ConnectPrimaryServerFirstGprsMask : Value & ~ConnectPrimaryServerFirstGprsMask; }
        }
        public bool IsEmbeddedHttpServer
        {
            get { return (Value & EmbeddedHttpServerMask) != 0; }
            set { Value = value ? Value | EmbeddedHttpServerMask : Value & ~EmbeddedHttpServerMask; }
        }
        public bool IsConnectPrimaryServerFirstEth
        {
            get { return (Value & IsConnectPrimaryServerFirstEthMask) != 0; }
            set { Value = value ? Value | IsConnectPrimaryServerFirstEthMask : Value & ~IsConnectPrimaryServerFirstEthMask; }
        }
        /// <summary>
        /// Uses the top bit 0x80000000, so a Value with this flag set is above int.MaxValue when
        /// read as signed.
        /// </summary>
        public bool EnableNonVolatileEvents
        {
            get { return (Value & NonVolatileEventsMask) != 0; }
            set { Value = value ? Value | NonVolatileEventsMask : Value & ~NonVolatileEventsMask; }
        }
        /// <summary>
        /// Value starts at 0, so every flag reads false until it is set.
        /// </summary>
        public TransmitterGlobalOptions()
            : base(0)
        {
            Value = 0;
        }
    }
}
