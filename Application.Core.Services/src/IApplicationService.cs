/*
 * Contract for host application details plus event pumping and a report window.
 */
namespace Application.Core.Services
{
    public interface IApplicationService
    {
        string GetVerion();
        string GetBuildDate();
        string GetApplicationName();
        string GetBaseDirectory();
        void DoEvents();
        void ShowReportWindow();
    }
}
