/*
 * Public class with only an empty parameterless constructor and no state.
 */
namespace Application.Core.Tcl.Domain.Commands.Talrolor
{
    public class CpZoneCommand
    {
        public CpZoneCommand()
        {
            
        }
    }
}
