namespace VALNOTEC.Config.Two.Core.Models
{
	/// <summary>
	/// Lets list rows name their icon without depending on view code.
	/// </summary>
	public interface IListItem
	{
		/// <summary>
		/// The icon resource name
		/// </summary>
		string IconResourceName { get; }
	}
}
