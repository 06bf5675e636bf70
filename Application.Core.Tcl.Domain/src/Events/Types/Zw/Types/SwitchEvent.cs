/*
 * ZwEvent with the fixed name SWITCH that compares against a single Value. The node-id constructor
 * stores the id in Detail.
 */
using System;

namespace Application.Core.Tcl.Domain.Events.Types.Zw.Types
{
	public class SwitchEvent : ZwEvent, ITclEqualEvent
	{
        public override string Name { get { return "SWITCH"; } }

		public Int32 Value { get; set; }

		public SwitchEvent() { }

        public SwitchEvent(Int32 nodeId)
        {
            this.Detail = nodeId.ToString();
        }
	}
}
