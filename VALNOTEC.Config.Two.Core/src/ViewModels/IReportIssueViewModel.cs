namespace VALNOTEC.Config.Two.Core.ViewModels
{
	/// <summary>
	/// The dialog that sends an issue report.
	/// </summary>
	public interface IReportIssueViewModel
	{
	}
}
