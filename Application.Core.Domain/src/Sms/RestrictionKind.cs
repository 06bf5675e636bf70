/*
 * Choices for whose incoming SMS are accepted: anyone, nobody, selected numbers or the installer,
 * numbered 0 to 3.
 */
using System.ComponentModel;

namespace Application.Core.Domain.Sms
{
    public enum RestrictionKind
    {
        [Description("FromAnyone")]
        FromAnyone = 0,

        [Description("DoNotAccept")]
        DoNotAccept = 1,

        [Description("FromSelectedNumbers")]
        FromSelectedNumbers = 2,
        [Description("Installer")]
        Installer = 3,
    }
}
