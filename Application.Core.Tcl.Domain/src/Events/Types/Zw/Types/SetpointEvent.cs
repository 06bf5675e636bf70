/*
 * ZwEvent with the fixed name SETPOINT and bounds, built only from a node id. ToTcl joins Source,
 * Name and Detail, so node 5 gives "ZW SETPOINT 5".
 */
using Newtonsoft.Json;
using System;

namespace Application.Core.Tcl.Domain.Events.Types.Zw.Types
{
	public class SetpointEvent : ZwEvent, ITclRangeEvent
	{
        public override string Name { get { return "SETPOINT"; } }

		public long UpperValue { get; set; }
		public long LowerValue { get; set; }

		public SetpointEvent(Int32 nodeId)
		{
			Detail = nodeId.ToString();
		}

		public string ToTcl()
		{
			return $"{Source} {Name} {Detail}";
		}
	}
}
