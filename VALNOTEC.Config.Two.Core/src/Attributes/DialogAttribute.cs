using System;

namespace VALNOTEC.Config.Two.Core.Attributes
{
	/// <summary>
	/// Attribute used to indicate that the viewModel is a Dialog
	/// </summary>
	public class DialogAttribute : Attribute
	{
	}
}
