/*
 * Read-only app-wide values: the app name, the hidden width of the left menu, and the default
 * codes for two device kinds.
 */
namespace VALNOTEC.Config.Two.Core.Utils
{
    public static class Constants
    {
        public static readonly string AppName = "VALNOTEC Config 2.0";

        public static readonly double LeftMenuHiddenWidth = 38;

        public static readonly string DefaultTalrolorCode = "0000";

        public static readonly string DefaultTransmitterCode = "1111";
    }
}
