/*
 * ZwEvent with the fixed name MULTISWITCH, with lower and upper bounds plus a Value. The node-id
 * constructor puts the id as text in Detail.
 */
using System;

namespace Application.Core.Tcl.Domain.Events.Types.Zw.Types
{
	public class MultiswitchEvent : ZwEvent, ITclRangeEvent
	{
        public override string Name { get { return "MULTISWITCH"; } }
		public long UpperValue { get; set; }
		public long LowerValue { get; set; }

		public Int32 Value { get; set; }

		public MultiswitchEvent()
		{
		}

		public MultiswitchEvent(Int32 nodeId)
		{
			this.Detail = nodeId.ToString();
		}
	}
}
