/*
 * Device-specific wireless keypad observable that adds nothing and only passes the wireless input
 * to its base.
 */
using Application.Core.Domain.Inputs;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels.Devices.Keypads
{
	public class KP3WObservable : WirelessKeypadObservable
	{
		public KP3WObservable(WirelessInput input)
			: base(input)
		{
		}
	}
}
