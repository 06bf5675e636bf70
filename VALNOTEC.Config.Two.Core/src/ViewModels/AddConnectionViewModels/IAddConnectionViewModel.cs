namespace VALNOTEC.Config.Two.Core.ViewModels.AddConnectionViewModels
{
	/// <summary>
	/// The dialog that adds a connection; the platform registers its implementation, based on AddConnectionBaseViewModel.
	/// </summary>
	public interface IAddConnectionViewModel
	{
	}
}
