/*
 * ZwEvent with the fixed name BATTERY_LEVEL and lower and upper bounds. The node-id constructor
 * stores the id as decimal text in Detail.
 */
using System;

namespace Application.Core.Tcl.Domain.Events.Types.Zw.Types
{
	public class BatteryLevelEvent : ZwEvent, ITclRangeEvent
	{
		public override string Name { get { return "BATTERY_LEVEL"; } }

		public long UpperValue { get; set; }

		public long LowerValue { get; set; }

		public BatteryLevelEvent() { }

		public BatteryLevelEvent(Int32 nodeId)
		{
			this.Detail = nodeId.ToString();
		}
	}
}
