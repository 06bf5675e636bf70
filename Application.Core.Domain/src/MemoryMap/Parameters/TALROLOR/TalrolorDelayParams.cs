/*
 * Declares the Talrolor delay parameters: two fixed-slot dwords with starting values, and a
 * per-input delay whose slot is looked up from a number through its memory blocks.
 */
using Application.Core.Domain.MemoryMap.Params;
using ParamTypes = Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorAlarmHistoryNotificationDisablingDelay : ParamTypes.DwordParam
    {
        public static readonly uint Default = 6000;

        public TalrolorAlarmHistoryNotificationDisablingDelay()
            : base(150)
        { 
            Value = Default;
        }
    }

    public class TalrolorTimeToDetectLossOfWirelessDetectors : ParamTypes.DwordParam
    {
        public TalrolorTimeToDetectLossOfWirelessDetectors()
            : base(151)
        {
            Value = 2160000;
        }
    }

    public class TalrolorInputDelay : ParamTypes.DwordParam, IBlockedIndexesParam
    {
        /// <summary>
        /// The ranges overlap TalrolorInputMode in slots 35 to 41 and 118 to 121, and in part of 179 to
        /// 220. Index numbering is the same only inside each class.
        /// </summary>
        public MemoryBlock[] MemoryBlocks => new[]
        {
            new MemoryBlock { StartIndex = 35, EndIndex = 41 },
            new MemoryBlock { StartIndex = 62, EndIndex = 70 },
            new MemoryBlock { StartIndex = 118, EndIndex = 133 },
            new MemoryBlock { StartIndex = 179, EndIndex = 210 }
        };

        /// <summary>
        /// The base first gets WrongIndex, and Index is then replaced by the block lookup for
        /// number; MemoryBlocks builds a fresh array on each read, so the lookup always sees these
        /// four ranges.
        /// </summary>
        public TalrolorInputDelay(int number)
            : base(WrongIndex)
        {
            Index = MemoryBlock.GetIndexInMemoryBlock(this, MemoryBlocks, number);
            Group = ParamGroup.DevicesWithZone;
        }

        /// <summary>
        /// The constructor does not apply this, so a new instance's Value stays as the base sets
        /// it.
        /// </summary>
        public static uint Default = 2000;
    }
}
