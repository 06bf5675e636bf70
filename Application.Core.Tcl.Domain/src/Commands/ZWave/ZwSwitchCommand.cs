/*
 * Renders zw_switch get or set for a node, ending each line in \r\n rather than the bare \n used
 * by the other Z-Wave commands here.
 */
namespace Application.Core.Tcl.Domain.Commands.ZWave
{
    public class ZwSwitchCommand : ITclCommand
    {
        public enum ZwSwitchCommandType
        {
            Get,
            Set
        }

        public ZwSwitchCommandType Type { get; }

        public int Node { get; }
        
        public string Value { get; set; }

        public static readonly string DefaultValue = "0";
        
        public ZwSwitchCommand(ZwSwitchCommandType type, int node)
        {
            Type = type;
            Node = node;
        }
        
        public string ToTcl()
        {
            // This stays null if Type is neither Get nor Set.
            string result = null;
            
            switch (Type)
            {
                case ZwSwitchCommandType.Get:
                    result = $"zw_switch get {Node}\r\n";
                    break;
                case ZwSwitchCommandType.Set:
                    // A null or empty Value becomes DefaultValue; Value "255" on node 2 gives
                    // "zw_switch set 2 255\r\n".
                    result = $"zw_switch set {Node} {(string.IsNullOrEmpty(Value) ? DefaultValue : Value)}\r\n";
                    break;
            }

            return result;
        }
    }
}
