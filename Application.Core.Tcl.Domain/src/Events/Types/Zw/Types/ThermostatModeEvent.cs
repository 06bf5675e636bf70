/*
 * ZwEvent with the fixed name THERMOSTAT_MODE that compares against one integer Value. Its only
 * constructor takes a node id, which it stores as text in Detail. The nested Mode enum numbers the
 * modes 0 to 11.
 */
using System;

namespace Application.Core.Tcl.Domain.Events.Types.Zw.Types
{
	public class ThermostatModeEvent : ZwEvent, ITclEqualEvent
	{
		public enum Mode
		{
			OFF = 0,
			HEAT = 1,
			COOL = 2,
			AUTO = 3,
			AUXILARY = 4,
			AUTO_CHANGEOVER = 5,
			ENERGY_HEAT = 6,
			ENERGY_COOL = 7,
			AWAY = 8,
			FULL_POWER = 9,
			MANUFACTURER_SPECIFIC = 10,
			UNKNOWN = 11
		}

        public ThermostatModeEvent(Int32 nodeId)
        {
            this.Detail = nodeId.ToString();
        }

        public override string Name { get { return "THERMOSTAT_MODE"; } }

        public Int32 Value { get; set; }
	}
}
