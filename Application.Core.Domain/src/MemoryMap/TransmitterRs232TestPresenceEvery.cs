/*
 * Dword parameter passing 20 to its base constructor, with no further behaviour.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterRs232TestPresenceEvery : DwordParam
    {
        public TransmitterRs232TestPresenceEvery()
            : base(20)
        { }
    }
}
