namespace VALNOTEC.Config.Two.Core.ViewModels
{
	/// <summary>
	/// A ViewModel that implements this interface, has it's own connected devices and must navigate to the device view when an element is selected
	/// </summary>
	public interface IHasConnectedDevicesViewModel
	{
		/// <summary>
		/// Called when the groups of connected devices change, so lists can rebuild.
		/// </summary>
		void ConnectedDevicesGroupsChanged();
		/// <summary>
		/// Receives the selected list element and navigates to that device's page.
		/// </summary>
		void NavigateConnectedDeviceCommand(object element);
	}
}
