/*
 * Leaves logging unconfigured. Prepare does nothing, the log file path is empty and logging to a
 * file is reported as off.
 */
using Application.Core.Services;

namespace VALNOTEC.Config.Two.Android.Services
{
    public class LoggerAndroidService : ILoggerService
    {
        public void Prepare()
        {
        }

        public string GetLoggerFilePath()
        {
            return string.Empty;
        }

        public bool IsLoggingToFile()
        {
            return false;
        }        
    }
}
