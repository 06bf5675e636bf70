/*
 * Internal class with only an empty parameterless constructor and no state.
 */
namespace Application.Core.Tcl.Domain.Commands.Tcl
{
    class LindexCommand
    {
        public LindexCommand()
        {
            
        }
    }
}
