/*
 * Variant whose DisplayedData hides the base one: the value is truncated to int (67.9 becomes 67),
 * passed to Functions.ValueToPercentString, and ValueInfo is appended.
 */
using Application.Core.MvvmApp.Services;
using Application.Core.Utils;

namespace VALNOTEC.Config.Two.Core.Models
{
    public class MonitorThreeStateValueSignal : MonitorThreeStateValue
    {
        public MonitorThreeStateValueSignal(IColorService colorService) : base(colorService)
        {
        }

        public string DisplayedData => Functions.ValueToPercentString((int)Value, false) + ValueInfo;
    }
}
