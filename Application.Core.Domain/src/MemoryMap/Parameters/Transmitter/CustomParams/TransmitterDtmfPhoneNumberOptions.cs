/*
 * Defines the abstract base for per-phone-number option words, built on a DwordParam at an index
 * chosen by the subclass. Three flags sit in bits 1, 2 and 3 of Value. Two of them are stored
 * inverted: the option counts as on when its bit is clear.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.Transmitter.CustomParams
{
    public abstract class TransmitterDtmfPhoneNumberOptions : DwordParam
    {
        /// <summary>
        /// Bit 0 has no mask here, so the setters below leave it as it is.
        /// </summary>
        public const byte CrcCheckingMask = 0x02;
        public const byte AllowSmsSendingMask = 0x04;
        public const byte TransmitDataWhenExternalPhoneLineIsAvaliableMask = 0x08;

        /// <summary>
        /// Inverted flag: a clear bit 1 means CRC checking is on. For example, Value 0 reads as
        /// checking, and setting IsCrcChecking to false writes 0x02.
        /// </summary>
        public bool IsCrcChecking
        {
            get
            {
                return (this.Value & CrcCheckingMask) == 0;
            }
            set
            {
                this.Value = value
                    ? (byte)(this.Value & ~CrcCheckingMask)
                    : (byte)(this.Value | CrcCheckingMask);
            }
        }

        /// <summary>
        /// Normal flag: a set bit 2 means SMS sending is allowed.
        /// </summary>
        public bool IsAllowSmsSending
        {
            get
            {
                return (this.Value & AllowSmsSendingMask) != 0;
            }
            set
            {
                this.Value = value
                    ? (byte)(this.Value | AllowSmsSendingMask)
                    : (byte)(this.Value & ~AllowSmsSendingMask);
            }
        }

        /// <summary>
        /// Inverted like IsCrcChecking: a clear bit 3 means data is sent while the external line is
        /// available. For example, Value 0x08 reads false.
        /// </summary>
        public bool IsTransmitDataWhenExternalPhoneLineIsAvaliable
        {
            get
            {
                return (this.Value & TransmitDataWhenExternalPhoneLineIsAvaliableMask) == 0;
            }
            set
            {
                this.Value = value
                    ? (byte)(this.Value & ~TransmitDataWhenExternalPhoneLineIsAvaliableMask)
                    : (byte)(this.Value | TransmitDataWhenExternalPhoneLineIsAvaliableMask);
            }
        }

        public TransmitterDtmfPhoneNumberOptions(int index)
            : base(index)
        {
        }
    }
}
