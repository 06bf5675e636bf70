/*
 * Renders the zw_temperature query for a single node; node 9 gives "zw_temperature 9\n".
 */
namespace Application.Core.Tcl.Domain.Commands.ZWave
{
    public class ZwTemperatureCommand : ITclCommand
    {
        public int Node { get; }

        public ZwTemperatureCommand(int node)
        {
            Node = node;
        }

        public string ToTcl()
        {
            return $"zw_temperature {Node}\n";
        }
    }
}
