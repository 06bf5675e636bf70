/*
 * Pins a Str8Param to index 14; Value is whatever the base leaves.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorSmsPeriodEventsSentToServer : Str8Param
    {
        public TalrolorSmsPeriodEventsSentToServer() : base(14){}
    }
}
