/*
 * Renders zw_thermostat get or set for a node, reading the settable Value string only when Type is
 * Set.
 */
namespace Application.Core.Tcl.Domain.Commands.ZWave
{
    public class ZwThermostatCommand : ITclCommand
    {
        public enum ZwThermostatCommandType
        {
            Get,
            Set
        }

        public ZwThermostatCommandType Type { get; }

        public int Node { get; }
        
        public string Value { get; set; }

        public static readonly string DefaultValue = "0";
        
        public ZwThermostatCommand(ZwThermostatCommandType type, int node)
        {
            Type = type;
            Node = node;
        }
        
        public string ToTcl()
        {
            // This stays null for a Type that is neither Get nor Set, since the switch has no
            // default branch.
            string result = null;
            
            switch (Type)
            {
                case ZwThermostatCommandType.Get:
                    result = $"zw_thermostat get {Node}\n";
                    break;
                case ZwThermostatCommandType.Set:
                    // A null or empty Value falls back to "0"; Value "21" on node 6 gives
                    // "zw_thermostat set 6 21\n".
                    result = $"zw_thermostat set {Node} {(string.IsNullOrEmpty(Value) ? DefaultValue : Value)}\n";
                    break;
            }

            return result;
        }
    }
}
