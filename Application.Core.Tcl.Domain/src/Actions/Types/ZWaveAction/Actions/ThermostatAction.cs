/*
 * Z-Wave thermostat action carrying an optional temperature that is null when not provided.
 */
namespace Application.Core.Tcl.Domain.Actions.Types.ZWaveAction.Actions {
    public class ThermostatAction : ZWaveAction {
        public override ActionType Type => ActionType.Thermostat;
        
        public int? Temperature { get; set; }
    }
}
