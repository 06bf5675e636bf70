/*
 * Actions on an output, coded 0 to 3; DoNothing is 0 and therefore the default.
 */
using System.ComponentModel;

namespace Application.Core.Domain.Outputs
{
    public enum AdvancedOutputControlAction
    {
        [Description("DoNothing")]
        DoNothing = 0,
        [Description("TurnOffOutput")]
        TurnOffOutput = 1,
        [Description("TurnOnOutput")]
        TurnOnOutput = 2,
        [Description("TurnOnOutputTemporarily")]
        TurnOnOutputTemporarily = 3,
    }
}
