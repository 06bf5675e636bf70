/*
 * Pins a Str8Param to index 1 and gives Value a fixed starting code, beside the service code at
 * index 0.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Resources;

namespace Application.Core.Domain.MemoryMap.Parameters.TALROLOR
{
    public class TalrolorInstallerCode : Str8Param
    {
        public TalrolorInstallerCode() : base(1)
        {
            Value = "2222";
        }
    }
}
