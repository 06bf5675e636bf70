/*
 * Z-Wave on/off action; its fixed Type value sends JSON to this class in
 * SmartHomeActionsConverter.
 */
using Application.Core.Tcl.Domain.Actions.Types.ZWaveAction;

namespace Application.Core.Tcl.Domain.Actions.Types.ZWaveAction.Actions
{
	public class SwitchAction : ZWaveAction
	{
        public override ActionType Type => ActionType.Switch;
        
        public bool TurnOn { get; set; }
	}
}
