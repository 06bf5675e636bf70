/*
 * Pins a Str8Param to index 13, first of the SMS period slots 13 to 16.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorSmsPeriodCyclicTestsSendToServer : Str8Param
    {
        public TalrolorSmsPeriodCyclicTestsSendToServer() : base(13) {}
    }
}
