/*
 * Renders a zw_binary_sensor query for one node, choosing the subcommand word from the Type fixed
 * at construction. GetTamper maps to get_tamper and GetAlarm to get_alarm, so GetAlarm on node 3
 * gives "zw_binary_sensor get_alarm 3\n".
 */
namespace Application.Core.Tcl.Domain.Commands.ZWave
{
    public class ZwBinarySensorCommand : ITclCommand
    {
        public enum ZwBinarySensorCommandType
        {
            Get,
            GetAlarm,
            GetTamper
        }
        
        public ZwBinarySensorCommandType Type { get; }
        
        public int Node { get; }

        public ZwBinarySensorCommand(ZwBinarySensorCommandType type, int node)
        {
            Type = type;
            Node = node;
        }
        
        public string ToTcl()
        {
            // This stays null when Type holds a value outside the three enum members, because the
            // switch has no default branch, so callers then get null.
            string result = null;
            
            switch (Type)
            {
                case ZwBinarySensorCommandType.Get:
                    result = $"zw_binary_sensor get {Node}\n";
                    break;
                case ZwBinarySensorCommandType.GetTamper:
                    result = $"zw_binary_sensor get_tamper {Node}\n";
                    break;
                case ZwBinarySensorCommandType.GetAlarm:
                    result = $"zw_binary_sensor get_alarm {Node}\n";
                    break;
            }

            return result;
        }
    }
}
