/*
 * Exposes a settable, mutable list of partition list items for display.
 */
using System.Collections.Generic;
using VALNOTEC.Config.Two.Core.Models.ListModels;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
	public interface IPartitionDisplayer
	{
		IList<ListItemPartitionModel> PartitionInfo { get; set; }
	}
}
