/*
 * Renders "set name value" ending in \r\n with both parts inserted as they are, so ("x", "5")
 * gives "set x 5".
 */
namespace Application.Core.Tcl.Domain.Commands.Tcl
{
    public class SetCommand : ITclCommand
    {
        public string VarName { get; }

        public string Value { get; }

        public SetCommand(string varName, string value)
        {
            VarName = varName;
            Value = value;
        }

        public string ToTcl()
        {
            return @"set " + VarName + " " + Value + "\r\n";
        }
    }
}
