/*
 * Abstract base for device view models that let the user pick which partitions a device belongs
 * to. Subclasses supply the Partitions dictionary of partition id to membership and a
 * PartitionsInfo summary. RefreshPartitions rebuilds the checkable partition list from the
 * device's current partitions, fills in missing dictionary entries and wires each item so toggling
 * it writes back to the dictionary. Every change, whether a refresh or a toggle, ends by
 * recomputing PartitionsInfo.
 */
using System.Collections.Generic;
using System.Linq;

using MvvmCross.Navigation;
using MvvmCross.IoC;

using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Models.ListModels;
using VALNOTEC.Config.Two.Core.Utils;

using Application.Core.DataContext;
using Application.Core.Resources;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
	public abstract class DeviceWithPartitionsViewModel : BaseViewModel, IPartitionHolderViewModel
	{
		protected readonly IDataContext _context;

		protected GroupListItemModel _partitionsGroup;

		protected bool _partitionGroupIsVisible;

		public abstract IDictionary<short, bool> Partitions { get; }

		public abstract IList<ListItemPartitionModel> PartitionsInfo { get; set; }

		public GroupListItemModel PartitionsGroup
		{
			get { return _partitionsGroup; }
			set { SetProperty(ref _partitionsGroup, value); }
		}

		public bool PartitionGroupIsVisible
		{
			get { return _partitionGroupIsVisible; }
			set { SetProperty(ref _partitionGroupIsVisible, value); }
		}

		protected virtual void PartitionsChanged(PartitionsChangedMessage obj)
		{
			this.RefreshPartitions();
		}

		public DeviceWithPartitionsViewModel(IDataContext context)
		{

			// The group starts with no items. Partition rows appear only after RefreshPartitions
			// runs, for example when a PartitionsChangedMessage arrives.
			_partitionsGroup = new GroupListItemModel { Text = Resource.Partitions };
			_context = context;
			_partitionGroupIsVisible = true;

			InitializePartitions();
		}

		protected void InitializePartitions()
		{
			PartitionsGroup.Items = new List<ListItemModel>();
		}

		protected void RefreshPartitions()
		{

			// Drops items whose partition no longer exists on the device and rebuilds the rest
			// with current names and partition objects. Checked comes from the dictionary or
			// false, and IsVisible is kept. Single throws if two device partitions share an Id.
			PartitionsGroup.Items = PartitionsGroup.Items
				.Where(e => _context.ObservableDevice.Partitions.Count(x => x.Id == e.Id) > 0)
				.Select(e => new MovableCheckableListItemModel
				{
					Checked = (Partitions.ContainsKey((short)e.Id)) ? Partitions[(short)e.Id] : false,
					Id = e.Id,
					IsVisible = e.IsVisible,
					Text = _context.ObservableDevice.Partitions.Single(x => x.Id == e.Id).DisplayNameFull,
					ExtraData = _context.ObservableDevice.Partitions.Single(x => x.Id == e.Id)
				})
				.ToList<ListItemModel>();

			foreach (var partition in _context.ObservableDevice.Partitions)
			{
				if (PartitionsGroup.Items.Count(x => x.Id == partition.Id) <= 0)
				{
					int i = 0;
					bool inserted = false;
					// Finds the first item with a larger Id to keep ascending order. With item ids
					// 0, 2, 5 and a new partition 3, i stops at 2 and the new row lands before 5.
					// If none is larger, it is appended.
					while (!inserted && i < PartitionsGroup.Items.Count())
					{
						if (PartitionsGroup.Items[i].Id > partition.Id)
						{
							inserted = true;
						}
						else
						{
							i++;
						}
					}
					PartitionsGroup.Items.Insert(i, new MovableCheckableListItemModel
					{
						IsVisible = true,
						Text = partition.DisplayNameFull,
						Id = partition.Id,
						Checked = (Partitions.ContainsKey(partition.Id)) ? Partitions[partition.Id] : partition.IsDefault,
						ExtraData = partition
					});
				}
			}

			foreach (var item in PartitionsGroup.Items)
			{
				CheckableListItemModel checkableListItem = item as CheckableListItemModel;

				if (checkableListItem != null)
				{
					item.ChangeStateAction = () => this.SetPartition(checkableListItem);
										
					// Existing entries are never overwritten here, so the dictionary stays
					// authoritative and only gains ids it lacked.
					if (!Partitions.ContainsKey((short)checkableListItem.Id))
					{
						Partitions.Add((short)checkableListItem.Id, checkableListItem.Checked);
					}
				}
			}

			this.UpdatePartitionDisplay();
		}

		private void UpdatePartitionDisplay()
		{
			PartitionsInfo = PartitionHelper.CreatePartitionInfo(PartitionsGroup.Items.Cast<CheckableListItemModel>().ToList());
		}

		private void SetPartition(CheckableListItemModel partitionItem)
		{
			// Ids absent from the dictionary are ignored, but the summary is still recomputed.
			if (Partitions.ContainsKey((short)partitionItem.Id))
			{
				Partitions[(short)partitionItem.Id] = partitionItem.Checked;
			}

			this.UpdatePartitionDisplay();
		}

		public void NavigateConnectedPartitionCommand(object element)
		{
			// A null element publishes nothing. Otherwise the left menu is asked to switch to the
			// Partitions section with the element as its argument.
			if (element == null) return;

			_messenger.Publish(new LeftMenuSelectMessage(this, Application.Core.MvvmApp.Models.MenuModels.MenuItemType.Partitions, element));
		}
	}

}
