/*
 * Defines preparing the logger and reporting whether it logs to a file and which file path it
 * uses.
 */
namespace Application.Core.Services
{
    public interface ILoggerService
    {
        void Prepare();
        string GetLoggerFilePath();
        bool IsLoggingToFile();
    }
}
