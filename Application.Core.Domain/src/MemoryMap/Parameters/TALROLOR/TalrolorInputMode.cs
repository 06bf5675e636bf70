/*
 * Per-input one-byte mode parameter whose slot is found through four memory blocks; the low seven
 * bits hold an InputMode and the top bit a permanent-interlocking flag.
 */
using Application.Core.Domain.Inputs;
using Application.Core.Domain.MemoryMap.Params;
using ParamTypes = Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorInputMode : ParamTypes.ByteParam, IBlockedIndexesParam
    {
        public static readonly byte WrongInputMode = 0;

        private const byte ModeMask = 0x7F;
        private const byte InterlockingPermanentMask = 0x80;

        public MemoryBlock[] MemoryBlocks => new MemoryBlock[]
        {
            new MemoryBlock() { StartIndex = 7, EndIndex = 13 },
            new MemoryBlock() { StartIndex = 33, EndIndex = 41 },
            new MemoryBlock() { StartIndex = 106, EndIndex = 121 },
            new MemoryBlock() { StartIndex = 179, EndIndex = 220 }
        };

        public InputMode Mode
        {
            get => (InputMode)(Value & ModeMask);
            // Writes only the low seven bits and keeps bit 7. Example: Value 0x85 set to mode 3
            // gives 0x03 | 0x80 = 0x83. Enum values above 127 lose their top bit.
            set => Value = (byte)(((byte)value & ModeMask) | (Value & ~ModeMask));
        }

        public bool IsInterlockingPermanent
        {
            get => (Value & InterlockingPermanentMask) != 0;
            set => Value = (byte)(value ? Value | InterlockingPermanentMask : Value & ~InterlockingPermanentMask);
        }

        public TalrolorInputMode(int number)
            : base(WrongIndex)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            // Zero makes Mode read as the value WrongInputMode names, with the interlocking flag
            // off.
            Value = 0;
            Group = ParamGroup.DevicesWithZone;
        }
    }
}
