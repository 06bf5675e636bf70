/*
 * Pins a Str64Param to index 4; Value is whatever the base constructor leaves.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorNetworkParameterWifiPassword : Str64Param
    {
        public TalrolorNetworkParameterWifiPassword() : base(4){}
    }
}
