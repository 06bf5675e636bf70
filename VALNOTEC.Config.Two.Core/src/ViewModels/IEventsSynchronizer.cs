namespace VALNOTEC.Config.Two.Core.ViewModels
{
	/// <summary>
	/// Every viewModel that need to synchronize
	/// its events with navigation events.
	/// </summary>
	public interface IEventsSynchronizer
	{
		/// <summary>
		/// Called when navigation events are synchronized.
		/// </summary>
		void SynchronizeEvents();

		/// <summary>
		/// Lower or higher values set the order in which synchronizers run relative to each other.
		/// </summary>
		int SynchronizeOrder { get; }
	}
}
