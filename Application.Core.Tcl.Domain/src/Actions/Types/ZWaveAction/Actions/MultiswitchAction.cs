/*
 * Z-Wave multiswitch action with an on/off flag and an optional level that stays null when not
 * supplied.
 */
namespace Application.Core.Tcl.Domain.Actions.Types.ZWaveAction.Actions {
    public class MultiswitchAction : ZWaveAction {

        public override ActionType Type => ActionType.Multiswitch;
        
        public bool TurnOn { get; set; }

        public int? LevelPercent { get; set; }
    }
}
