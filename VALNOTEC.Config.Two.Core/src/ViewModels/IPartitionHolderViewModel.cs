/*
 * View model holding a partitions group and navigating to a selected partition.
 */
using Application.Core.MvvmApp.Models.ListModels;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
	public interface IPartitionHolderViewModel
	{
		GroupListItemModel PartitionsGroup { get; set; }

		void NavigateConnectedPartitionCommand(object element);
	}
}
