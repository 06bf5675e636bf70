/*
 * Declares per-partition auto-arming and auto-disarming timers as DataParams, each locating its
 * slot from a number through two memory blocks and starting with Value 0. The arming blocks are
 * slots 91 to 92 and 271 to 276, the disarming blocks 93 to 94 and 277 to 282, so the two never
 * share a slot.
 */
using System;
using System.Data.SqlTypes;
using Application.Core.Domain.MemoryMap.Params;
using ParamTypes = Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorPartitionAutoArmimgTimer : ParamTypes.DataParam, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks => new[]
        {
            new MemoryBlock { StartIndex = 91, EndIndex = 92 },
            new MemoryBlock { StartIndex = 271, EndIndex = 276 }

        };

        public TalrolorPartitionAutoArmimgTimer(int number)
            : base(WrongIndex)
        {
            // Index replaces the WrongIndex given to the base; Group is not assigned, so it stays
            // as the base leaves it.
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Value = 0;
        }
    }

    public class TalrolorPartitionAutoDisarmingTimer : ParamTypes.DataParam, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks => new[]
        {
            new MemoryBlock { StartIndex = 93, EndIndex = 94 },
            new MemoryBlock { StartIndex = 277, EndIndex = 282 }
        };

        public TalrolorPartitionAutoDisarmingTimer(int number)
            : base(WrongIndex)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Value = 0;
        }
    }
}
