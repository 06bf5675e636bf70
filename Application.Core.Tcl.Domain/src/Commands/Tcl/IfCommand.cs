/*
 * Renders a Tcl if block whose body lines are indented with a tab.
 */
using System.Dynamic;

namespace Application.Core.Tcl.Domain.Commands.Tcl
{
    public class IfCommand : ITclCommand
    {
        public string Expression { get; }

        public string Body { get; }

        public IfCommand(string expression, string body)
        {
            Expression = expression;
            Body = body;
        }

        public string ToTcl()
        {
            // For example, Body "a\nb\n" becomes "a\n\tb\n\t"; Trim drops the trailing tab, and
            // the result is "\ta\n\tb\r\n".
            var preparedBody = "\t" + Body.Replace("\n", "\n\t").Trim() + "\r\n";

            return "if {" + Expression + "} {\r\n" + preparedBody + "}\r\n";
        }
    }
}
