/*
 * Declares three byte parameters at fixed indexes 60, 64 and 66. The first keeps two independent
 * on/off options in its low bits. The second treats the whole byte as a lock flag. The third only
 * sets a starting value of 4.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorUsersSmsSmartPhone : ByteParam
    {
        /// <summary>
        /// Bit 0 holds the coop option and bit 1 the clip option. Each setter ORs in or masks out
        /// only its own bit, so the other option survives. For example, with Value 0x03, clearing
        /// ClipEnabled gives 0x01.
        /// </summary>
        private const byte CoopEnabledMask = 0x01;
        private const byte ClipEnabledMask = 0x02;

        public bool CoopEnabled
        {
            get
            {
                return (this.Value & CoopEnabledMask) != 0;
            }
            set
            {
                this.Value = value
                    ? (byte)(this.Value | CoopEnabledMask)
                    : (byte)(this.Value & ~CoopEnabledMask);
            }
        }

        public bool ClipEnabled
        {
            get
            {
                return (this.Value & ClipEnabledMask) != 0;
            }
            set
            {
                this.Value = value
                    ? (byte)(this.Value | ClipEnabledMask)
                    : (byte)(this.Value & ~ClipEnabledMask);
            }
        }

        public TalrolorUsersSmsSmartPhone()
            : base(60)
        {
            Value = 0;
        }
    }

    public class TalrolorCommunicationParametersLock : ByteParam
    {
        public bool IsLock
        {
            get
            {
                // Any non-zero byte reads as locked, but the setter only ever writes 1 or 0, so
                // reading the value back and writing it again normalises it to 0 or 1.
                return Value != 0;
            }
            set
            {
                Value = value ? (byte)1 : (byte)0;
            }
        }

        public TalrolorCommunicationParametersLock()
            : base(64)
        {
        }
    }

    public class TalrolorUserCodeLength : ByteParam
    {
        public TalrolorUserCodeLength()
            : base(66)
        {
            // The length starts at 4 when the parameter is created.
            this.Value = 4;
        }
    }
}
