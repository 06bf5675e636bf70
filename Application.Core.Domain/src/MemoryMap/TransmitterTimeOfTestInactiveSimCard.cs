/*
 * Dword parameter with base argument 80 exposing a read-only Default of 4320000 that this
 * constructor does not assign.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterTimeOfTestInactiveSimCard : DwordParam
    {
        public static readonly uint Default = 4320000;
        public TransmitterTimeOfTestInactiveSimCard()
            : base(80)
        { }
    }
}
