/*
 * Per-partition option word located through two memory blocks, slots 57 to 58 and 250 to 255. It
 * holds four switches as single bits, using the same set and clear pattern as the other option
 * words, and a new instance starts with all bits clear.
 */
using Application.Core.Domain.MemoryMap.Params;
using ParamTypes = Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorPartitionOptions : ParamTypes.DwordParam, IBlockedIndexesParam
    {
        private const uint DisabledMask = 0x80000000;
        /// <summary>
        /// Bits 0, 1 and 2 hold the entry-sound, exit-sound and default switches, and bit 31 the
        /// disabled switch; these properties never change any other bit.
        /// </summary>
        private const uint DefaultMask = 0x00000004;
        private const uint NotSoundSignalilingOfTimeForEntryMask = 0x00000001;
        private const uint NotSoundSignalilingOfTimeForExitMask = 0x00000002;

        public MemoryBlock[] MemoryBlocks => new[]
        {
            new MemoryBlock { StartIndex = 57, EndIndex = 58 },
            new MemoryBlock { StartIndex = 250, EndIndex = 255 },
        };

        public bool IsDisable
        {
            get { return (Value & DisabledMask) != 0; }
            set { Value = value ? (Value | DisabledMask) : (Value & ~DisabledMask); }
        }

        public bool IsDefault
        {
            get => (Value & DefaultMask) != 0;
            set => Value = value ? (Value | DefaultMask) : (Value & ~DefaultMask);
        }

        public bool IsNotSoundSignalingOfTimeForEntry
        {
            // Example: on 0x3, reading this gives true, and clearing it leaves 0x2 with the exit
            // switch still set.
            get => (Value & NotSoundSignalilingOfTimeForEntryMask) != 0;
            set => Value = value ? (Value | NotSoundSignalilingOfTimeForEntryMask) : (Value & ~NotSoundSignalilingOfTimeForEntryMask);
        }

        public bool IsNotSoundSignalingOfTimeForExit
        {
            get => (Value & NotSoundSignalilingOfTimeForExitMask) != 0;
            set => Value = value ? (Value | NotSoundSignalilingOfTimeForExitMask) : (Value & ~NotSoundSignalilingOfTimeForExitMask);
        }

        public TalrolorPartitionOptions(int number)
            : base(WrongIndex)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            // Zero starts every switch off; setting IsDisable and IsDefault afterwards gives
            // 0x80000004.
            Value = 0;
        }
    }
}
