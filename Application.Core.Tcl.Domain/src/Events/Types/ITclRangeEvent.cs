using Newtonsoft.Json;
using Application.Core.Utils.JsonConverters;

namespace Application.Core.Tcl.Domain.Events.Types
{
    /// <summary>
    /// Event that has rule trigger - range
    /// </summary>
   public interface ITclRangeEvent : ITclEvent
    {
        /// <summary>
        /// Both bounds are inclusive.
        /// </summary>
        long UpperValue { get; set; }
        long LowerValue { get; set; }
    }

}
