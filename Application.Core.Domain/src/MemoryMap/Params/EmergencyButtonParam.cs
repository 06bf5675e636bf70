/*
 * Packs an enabled flag and button selections into one byte parameter of the DevicesWithZone
 * group: bit 0 is the enabled flag and button n uses bit n + 1. After each SetButton the enabled
 * flag is recomputed, so it stays set only while at least one button bit is set.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Params
{
    public abstract class EmergencyButtonParam : ByteParam
    {
        private const byte FirstButtonMask = 2;
        private const byte AnyEnabledMask = 0b11111110;
        private const byte EnabledMask = 0b00000001;
        
        public bool IsEnabled
        {
            get { return (Value & EnabledMask) != 0; }
            set { Value = (byte) (value ? (Value | EnabledMask) : (Value & ~EnabledMask)); }
        }

        public void SetButton(int index, bool isSelected)
        {
            // Button n uses bit n + 1, leaving bit 0 free for the enabled flag; for example, index
            // 2 gives 2 << 2 = 8, which is bit 3.
            int mask = FirstButtonMask << index;
            Value = (byte) (isSelected ? Value | mask : Value & ~mask);

            IsEnabled = ((Value & AnyEnabledMask) > 0);
        }

        public bool GetButton(int index)
        {
            int mask = FirstButtonMask << index;
            return ((Value & mask) > 0);
        }

        public EmergencyButtonParam(int index) : base(index)
        {
            Group = ParamGroup.DevicesWithZone;
        }
    }
}
