namespace VALNOTEC.Config.Two.Core.ViewModels.ConfigurationViewModels
{
	/// <summary>
	/// The view that opens a configuration file; the platform registers its implementation.
	/// </summary>
	public interface IOpenConfigurationViewModel
	{
	}
}
