using System;

namespace VALNOTEC.Config.Two.Core.Attributes
{
	/// <summary>
	/// Attribute used to indicate that the viewModel is a Window.
	/// </summary>
	public class WindowAttribute : Attribute
	{
	}
}
