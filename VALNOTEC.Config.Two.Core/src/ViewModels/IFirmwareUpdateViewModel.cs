namespace VALNOTEC.Config.Two.Core.ViewModels
{
	/// <summary>
	/// The firmware update dialog; the platform registers its implementation, based on FirmwareUpdateBaseViewModel.
	/// </summary>
	public interface IFirmwareUpdateViewModel
	{
	}
}
