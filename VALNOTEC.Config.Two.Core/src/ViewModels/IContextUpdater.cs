/*
 * Refreshes a view model from a device; validation is on by default.
 */
using Application.Core.Domain.Device;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
	public interface IContextUpdater
	{
		void UpdateContext(IDevice device, bool validates = true);
	}
}
