/*
 * ZwEvent with the fixed name POWER_LEVEL and lower and upper bounds. The node-id constructor
 * stores the id as decimal text in Detail, for example "7".
 */
using System;

namespace Application.Core.Tcl.Domain.Events.Types.Zw.Types
{
	public class PowerLevelEvent : ZwEvent, ITclRangeEvent
	{
        public override string Name { get { return "POWER_LEVEL"; } }

		public long UpperValue { get; set; }

		public long LowerValue { get; set; }

		public PowerLevelEvent() { }

        public PowerLevelEvent(Int32 nodeId)
        {
            this.Detail = nodeId.ToString();
        }
	}
}
