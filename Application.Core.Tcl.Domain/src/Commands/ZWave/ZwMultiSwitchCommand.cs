/*
 * Renders zw_multiswitch get or set for a node. Value is assigned after construction and is read
 * only for Set.
 */
namespace Application.Core.Tcl.Domain.Commands.ZWave
{
    public class ZwMultiSwitchCommand : ITclCommand
    {
        public enum ZwMultiSwitchCommandType
        {
            Get,
            Set
        }

        public ZwMultiSwitchCommandType Type { get; }

        public int Node { get; }
        
        public string Value { get; set; }

        public static readonly string DefaultValue = "0";
        
        public ZwMultiSwitchCommand(ZwMultiSwitchCommandType type, int node)
        {
            Type = type;
            Node = node;
        }
        
        public string ToTcl()
        {
            // This is returned as null for a Type that is neither Get nor Set.
            string result = null;
            
            switch (Type)
            {
                case ZwMultiSwitchCommandType.Get:
                    result = $"zw_multiswitch get {Node}\n";
                    break;
                case ZwMultiSwitchCommandType.Set:
                    // A null or empty Value falls back to DefaultValue, so Set on node 4 with no
                    // value gives "zw_multiswitch set 4 0\n".
                    result = $"zw_multiswitch set {Node} {(string.IsNullOrEmpty(Value) ? DefaultValue : Value)}\n";
                    break;
            }

            return result;
        }
    }
}
