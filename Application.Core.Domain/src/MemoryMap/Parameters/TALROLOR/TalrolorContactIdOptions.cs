/*
 * Exposes three flags packed into the low bits of one word parameter. Each property reads or
 * changes only its own bit in Value and leaves the other bits untouched.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorContactIdOptions : WordParam
    {
        private readonly ushort isMainAcnMask = (ushort)0b_1;
        private readonly ushort isOtherAcnsMask = (ushort)0b_10;
        private readonly ushort isSendSystemEventsToAllAccountsMask = (ushort)0b_100;

        public bool IsSystemAccount
        {
            get => (Value & isMainAcnMask) != 0;
            // The ~ widens the value to int, so the result is cast back to ushort. With Value
            // 0b111, setting false gives 0b110; setting true on 0b110 gives 0b111.
            set => Value = (ushort)(value ? (Value | isMainAcnMask) : (Value & ~isMainAcnMask));
        }
        public bool IsPartitionAccounts
        {
            get => (Value & isOtherAcnsMask) != 0;
            set => Value = (ushort)(value ? (Value | isOtherAcnsMask) : (Value & ~isOtherAcnsMask));
        }
        public bool IsSendSystemEventsToAllAccounts
        {
            get => (Value & isSendSystemEventsToAllAccountsMask) != 0;
            set => Value = (ushort)(value ? (Value | isSendSystemEventsToAllAccountsMask) : (Value & ~isSendSystemEventsToAllAccountsMask));
        }

        public TalrolorContactIdOptions() : base(2)
        {
        }
    }
}
