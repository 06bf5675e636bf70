/*
 * Process-wide static flags recording which summary sections are locked; any code can read or set
 * them.
 */
namespace VALNOTEC.Config.Two.Core.Utils
{
    public static class SummaryHelper
    {
        public static bool IsPremisesLocked { get; set; }

        public static bool IsDefaultsRestoralLocked { get; set; }
        public static bool IsCommunicationParametersLocked { get; set; }
        public static bool IsEmbeddedWWWServerLocked { get; set; }
    }
}
