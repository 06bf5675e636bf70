/*
 * Str8Param subclass passing 13 to its base constructor; it adds no members of its own.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterEthernetPrimaryServerPortNumber : Str8Param
    {
        public TransmitterEthernetPrimaryServerPortNumber()
            : base(13)
        { }
    }
}
