/*
 * Device-specific wireless input observable with no members of its own, built from a wireless
 * input.
 */
using Application.Core.Domain.Inputs;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels.Devices
{
	public class Pir30Observable : WirelessInputObservable
	{
		public Pir30Observable(WirelessInput input) : base(input)
		{
		}
	}
}
