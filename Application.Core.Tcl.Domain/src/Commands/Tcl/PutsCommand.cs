/*
 * Renders a Tcl puts line with Message wrapped in double quotes; Message itself is inserted
 * without escaping.
 */
namespace Application.Core.Tcl.Domain.Commands.Tcl
{
    public class PutsCommand : ITclCommand
    {
        public string Message { get; }

        public PutsCommand(string message)
        {
            Message = message;
        }

        public string ToTcl()
        {
            return "puts \"" + Message + "\"\n";
        }
    }
}
