namespace VALNOTEC.Config.Two.Core.ViewModels
{
	/// <summary>
	/// The events history dialog; the platform registers its implementation, based on EventsHistoryViewModelBase.
	/// </summary>
	public interface IEventsHistoryViewModel
	{
	}
}
