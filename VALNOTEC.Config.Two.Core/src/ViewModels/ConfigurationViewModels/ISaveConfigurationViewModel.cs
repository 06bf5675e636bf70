namespace VALNOTEC.Config.Two.Core.ViewModels.ConfigurationViewModels
{
	/// <summary>
	/// The dialog that saves the configuration to a file; the platform registers its implementation.
	/// </summary>
	public interface ISaveConfigurationViewModel
	{
	}
}
