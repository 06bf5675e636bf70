/*
 * Renders the zw_battery query for one node; node 5 gives "zw_battery 5\n".
 */
namespace Application.Core.Tcl.Domain.Commands.ZWave
{
    public class ZwBatteryCommand : ITclCommand
    {
        public int Node { get; }

        public ZwBatteryCommand(int node)
        {
            Node = node;
        }

        public string ToTcl()
        {
            return $"zw_battery {Node}\n";
        }
    }
}
