/*
 * Lists the working modes of the OSM command client: read, write, firmware, history, and
 * smart-device read, write or refresh.
 */
namespace Application.Core.Services.OsmCommandClient
{
    public enum OsmClientWorkingMode
    {
        Read,
        Write,
        Firmware,
        History,
        SmartRead,
        SmartWrite,
        SmartRefresh
    }
}
