/*
 * Packs four one-byte button values into a dword whose slot comes from two memory blocks, with key
 * 0 in the lowest byte and key 3 in the highest.
 */
using Application.Core.Domain.MemoryMap.Params;
using ParamTypes = Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorRemoteControllerButtons : ParamTypes.DwordParam, IBlockedIndexesParam
    {
        public static int MaxButtons = 4;
        public MemoryBlock[] MemoryBlocks => new []
        {
            new MemoryBlock { StartIndex = 71, EndIndex = 79 },
            new MemoryBlock { StartIndex = 95, EndIndex = 117 }
        };

        public TalrolorRemoteControllerButtons(int number)
            : base(WrongIndex)
        {
            // Index comes from the two blocks, and Group files this with the user parameters.
            Index = MemoryBlock.GetIndexInMemoryBlock(MemoryBlocks, number);
            Group = ParamGroup.Users;
        }

        public byte GetValue(int key)
        {
            if (key < 0 || key > 3)
            {
                return 0;
            }

            // Example: Value 0x11223344 with key 1 shifts right by 8 and masks to give 0x33.
            var curValue = Value >> (key * 8);
            curValue &= 0xFF;
            return (byte)curValue;
        }

        public void SetValue(int key, byte value)
        {
            // An out-of-range key gives both mask and value 0, so the assignment leaves Value
            // unchanged.
            var mask = key >= 0 && key <= 3 ? (0xFF << (key * 8)) : 0;
            var curValue = key >= 0 && key <= 3 ? ((uint)value << (key * 8)) : 0;

            Value = (Value & ~(uint)mask) | curValue;
        }
    }
}
