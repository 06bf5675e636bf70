namespace VALNOTEC.Config.Two.Core.ViewModels
{
	/// <summary>
	/// The theme editor dialog; the platform registers its implementation.
	/// </summary>
	public interface IThemeEditorViewModel
	{
	}
}
