/*
 * Str8Param subclass passing 8 to its base constructor and starting Value at a fixed default code
 * string.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterInstallerCode : Str8Param
    {
        public TransmitterInstallerCode()
            : base(8)
        {
            Value = "2222";
        }
    }
}
