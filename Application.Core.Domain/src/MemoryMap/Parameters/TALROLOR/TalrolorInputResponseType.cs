/*
 * Maps a device number to a byte parameter whose index is picked from four memory ranges. The
 * constructor hands itself, those ranges and the number to MemoryBlock.GetIndexInMemoryBlock,
 * keeps the returned Index, zeroes Value and groups the parameter with devices that have zones.
 */
using System;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorInputResponseType : ByteParam, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock
                    {
                        StartIndex = 0,
                        EndIndex = 6
                    },
                    new MemoryBlock
                    {
                        StartIndex = 24,
                        EndIndex = 32
                    },
                    new MemoryBlock
                    {
                        StartIndex = 90,
                        EndIndex = 105
                    },
                    new MemoryBlock
                    {
                        StartIndex = 147,
                        EndIndex = 178
                    }
                };
            }
        }

        public TalrolorInputResponseType(int number)
            : base(-1)
        {
            // The lookup reads MemoryBlocks through the getter, which builds a fresh array each
            // time, so the ranges cannot be changed by callers.
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Value = 0;
            Group = ParamGroup.DevicesWithZone;
        }
    }
}
