/*
 * Defines getting the display text for a smart-home action.
 */
using Application.Core.Tcl.Domain.Actions;

namespace Application.Core.Services
{
    public interface ISmartHomeService
    {
        /// <summary>
        /// Action here is the Tcl domain type imported above, not System.Action.
        /// </summary>
        string GetActionText(Action action);
    }
}
