/*
 * Renders a "==" word followed by every value joined with single spaces, so ("a", "b") gives "== a
 * b\n"; TrueValue and FalseValue hold "1" and "0" as strings.
 */
namespace Application.Core.Tcl.Domain.Commands.Tcl.Operations
{
    public class EqualCommand : ITclCommand
    {
        public static readonly string TrueValue = "1";
        public static readonly string FalseValue = "0";

        public string[] Values { get; }

        public EqualCommand(params string[] values)
        {
            Values = values;
        }

        public string ToTcl()
        {
            return "== " + string.Join(" ", Values) + "\n";
        }
    }
}
