namespace VALNOTEC.Config.Two.Core.ViewModels
{
	/// <summary>
	/// Marks a view whose opening makes the main view check the current context first (new, open, save, read, write).
	/// </summary>
	public interface IContextChecker
	{
	}
}
