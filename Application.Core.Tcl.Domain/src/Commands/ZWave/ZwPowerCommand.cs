/*
 * Renders the zw_power query for one node; for example, node 7 gives "zw_power 7\n".
 */
namespace Application.Core.Tcl.Domain.Commands.ZWave
{
    public class ZwPowerCommand : ITclCommand
    {
        public int Node { get; }

        public ZwPowerCommand(int node)
        {
            Node = node;
        }

        public string ToTcl()
        {
            return $"zw_power {Node}\n";
        }
    }
}
