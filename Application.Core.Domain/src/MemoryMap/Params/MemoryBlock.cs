/*
 * Maps a running number onto a table index spread over several index ranges, each given by an
 * inclusive StartIndex and EndIndex. Blocks are walked in array order, and the overload that takes
 * a Param logs an error when the number falls past every block.
 */
using NLog;

namespace Application.Core.Domain.MemoryMap.Params
{
    public class MemoryBlock
    {
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public int Size => EndIndex - StartIndex + 1;

        public static int GetIndexInMemoryBlock(MemoryBlock[] memoryBlock, int nr)
        {
            var resIndex = -1;
            
            foreach (var memBlock in memoryBlock)
            {
                // Example: with blocks 10–14 (Size 5) and 30–39, number 7 skips the first block (7
                // − 5 = 2) and yields 30 + 2 = 32. A number of 15 or more, or an empty array,
                // leaves −1.
                if (nr < memBlock.Size)
                {
                    resIndex = memBlock.StartIndex + nr;
                    break;
                }

                nr -= memBlock.Size;
            }

            return resIndex;
        }
        
        public static int GetIndexInMemoryBlock(Param param, MemoryBlock[] memoryBlock, int nr)
        {
            var index = GetIndexInMemoryBlock(memoryBlock, nr);

            if (index == -1)
            {
                var logger = LogManager.GetCurrentClassLogger();

                var paramTypeName = param.GetType().ToString();
                if (paramTypeName.LastIndexOf('.') > 0)
    				paramTypeName = paramTypeName.Substring(paramTypeName.LastIndexOf('.') + 1);
                
                string s = string.Format($"Index {nr} out of range for {paramTypeName} ({param.Type})");
                logger.Error(s);
            }

            return index;
        }
    }
}
