namespace VALNOTEC.Config.Two.Core.ViewModels
{
	/// <summary>
	/// The application settings dialog; the platform registers its implementation.
	/// </summary>
	public interface IApplicationSettingsViewModel
	{
	}
}
