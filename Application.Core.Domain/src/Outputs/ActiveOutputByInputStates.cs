/*
 * Conditions for switching an output on, coded 0 to 6. Only the first four have Description text,
 * and Unused is 0, so it is the default.
 */
using System.ComponentModel;

namespace Application.Core.Domain.Outputs
{
    public enum ActiveOutputByInputStates
    {
        [Description("Unused")]
        Unused = 0,

        [Description("Always")]
        Always = 1,

        [Description("WhenNoNetwork")]
        WhenNoNetwork = 2,

        [Description("WhenNetworkAvailable")]
        WhenNetworkAvailable = 3,
        ActiveOutput = 4,
        ActiveOnOutput = 5,
        ActiveOffOutput = 6,
    }
}
