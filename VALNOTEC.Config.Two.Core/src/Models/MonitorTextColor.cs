namespace VALNOTEC.Config.Two.Core.Models
{
	/// <summary>
	/// Monitor text color types
	/// </summary>
	public enum MonitorTextColor
	{
		/// <summary>
		/// The colours a monitor text can take; Unknown marks an unmapped colour.
		/// </summary>
		Red,
		Green,
		Orange,
		OrangeRed,
		Gray,
		Blue,
		Yellow,
		Black,
		White,
		Unknown
	}
}
