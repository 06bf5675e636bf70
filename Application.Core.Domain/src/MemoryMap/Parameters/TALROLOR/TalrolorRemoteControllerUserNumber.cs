/*
 * Maps a user number to a byte parameter whose memory index is chosen from two ranges by
 * MemoryBlock.GetIndexInMemoryBlock. Unlike the other range-based parameters, it is placed in the
 * users group, and Value is not set here.
 */
using System;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorRemoteControllerUserNumber : ByteParam, IBlockedIndexesParam
    {
        public MemoryBlock[] MemoryBlocks
        {
            get
            {
                return new[]
                {
                    new MemoryBlock
                    {
                        StartIndex = 51,
                        EndIndex = 59
                    },
                    new MemoryBlock
                    {
                        StartIndex = 67,
                        EndIndex = 89
                    }
                };
            }
        }

        public TalrolorRemoteControllerUserNumber(int number)
            : base(-1)
        {
            // Value is left as the ByteParam base sets it, since this constructor assigns only
            // Index and Group.
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Group = ParamGroup.Users;
        }
    }
}
