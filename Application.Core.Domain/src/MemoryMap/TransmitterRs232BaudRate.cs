/*
 * Dword parameter passing 17 to its base constructor, with no further behaviour.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterRs232BaudRate : DwordParam
    {
        public TransmitterRs232BaudRate()
            : base(17)
        { }
    }
}
