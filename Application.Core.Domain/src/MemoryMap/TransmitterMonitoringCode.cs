/*
 * Str16Param subclass passing 20 to its base constructor and starting with Value as an empty
 * string.
 */
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap
{
    public class TransmitterMonitoringCode : Str16Param
    {
        public TransmitterMonitoringCode()
            : base(20)
        {
            Value = string.Empty;
        }
    }
}
