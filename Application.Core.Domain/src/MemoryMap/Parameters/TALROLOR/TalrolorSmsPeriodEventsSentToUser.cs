/*
 * Pins a Str8Param to index 15; Value is whatever the base leaves.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorSmsPeriodEventsSentToUser : Str8Param
    {
        public TalrolorSmsPeriodEventsSentToUser() : base(15){}
    }
}
