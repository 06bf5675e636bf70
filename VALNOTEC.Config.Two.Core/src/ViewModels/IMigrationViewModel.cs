namespace VALNOTEC.Config.Two.Core.ViewModels
{
	/// <summary>
	/// The dialog that migrates a configuration to another device type; the platform registers its implementation, based on MigrationBaseViewModel.
	/// </summary>
	public interface IMigrationViewModel
	{
	}
}
