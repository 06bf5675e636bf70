/*
 * A parameter that exposes its MemoryBlock array through a getter only.
 */
namespace Application.Core.Domain.MemoryMap.Params
{
    public interface IBlockedIndexesParam
    {
        MemoryBlock[] MemoryBlocks { get; }
    }
}
