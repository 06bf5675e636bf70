/*
 * Theme choices; each Description attribute repeats its member name, which serves as display text.
 */
using System.ComponentModel;

namespace VALNOTEC.Config.Two.Core.Models
{
	public enum ThemeColor
	{
		[Description("Light")]
		Light,

		[Description("Dark")]
		Dark,

		[Description("Contrast")]
		Contrast,

		[Description("Custom")]
		Custom
	}
}
