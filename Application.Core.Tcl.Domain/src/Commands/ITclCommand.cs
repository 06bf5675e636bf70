/*
 * Contract for objects that render themselves as a Tcl command string.
 */
namespace Application.Core.Tcl.Domain.Commands
{
    public interface ITclCommand
    {
        string ToTcl();
    }
}
