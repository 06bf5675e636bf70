/*
 * ZwEvent with the fixed name TEMPERATURE and lower and upper bounds. The node-id constructor
 * stores the id as decimal text in Detail, for example "12".
 */
using System;

namespace Application.Core.Tcl.Domain.Events.Types.Zw.Types
{
    public class TemperatureEvent : ZwEvent, ITclRangeEvent
    {
        public override string Name { get { return "TEMPERATURE"; } }
        public long UpperValue { get; set; }
        public long LowerValue { get; set; }
        public TemperatureEvent() { }
        public TemperatureEvent(Int32 nodeId)
        {
            Detail = nodeId.ToString();
        }
    }
}
