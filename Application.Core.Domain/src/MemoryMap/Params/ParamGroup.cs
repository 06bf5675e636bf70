/*
 * Groups parameters into settings, users and devices with a zone.
 */
namespace Application.Core.Domain.MemoryMap.Params
{
    public enum ParamGroup
    {
        Settings,
        Users,
        DevicesWithZone,
    }
}
