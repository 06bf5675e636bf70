/*
 * Device group kinds; Description keys can differ from member names, e.g. WiredInput gives
 * WiredInputs.
 */
using System.ComponentModel;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
	public enum GroupType
	{
		[Description("DevicesWithZones")]
		DevicesWithZones,

		[Description("WiredInputs")]
		WiredInput,

		[Description("WiredOutputs")]
		WiredOutput,

		[Description("Outputs")]
		Output,

		[Description("SmartTagMarkers")]
		SmartTag,

		[Description("RemoteControllers")]
		Remote
	}
}
