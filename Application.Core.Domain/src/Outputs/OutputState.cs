/*
 * Two output states; Off is 0 and therefore the default.
 */
using System.ComponentModel;

namespace Application.Core.Domain.Outputs
{
    public enum OutputState
    {
        [Description("Off")]
        Off,
        [Description("On")]
        On
    };
}
