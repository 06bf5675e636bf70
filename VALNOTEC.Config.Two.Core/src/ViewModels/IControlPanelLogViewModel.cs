using System;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
	/// <summary>
	/// The host assigns this action to show log errors to the user.
	/// </summary>
	public interface IControlPanelLogViewModel
	{
		/// <summary>
		/// Displays the error
		/// </summary>
		Action<string> ActionDisplayError { get; set; }
	}
}
