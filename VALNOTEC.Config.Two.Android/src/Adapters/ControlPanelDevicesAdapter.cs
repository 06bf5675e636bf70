/*
 * Passes monitor device items from a SortedObservableCollection to a RecyclerView that has one row
 * type. ChangeCollection swaps in a collection and turns its added, removed and edited events into
 * per-item RecyclerView notifications instead of a full refresh. FastClickLock limits how often
 * row taps count, and each tap it accepts is reported through ItemClick with the tapped adapter
 * position.
 */
using System;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.ViewHolders.ControlPanelViewHolders;
using VALNOTEC.Config.Two.Core.Models;
using NLog;
using Application.Core.Models;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class ControlPanelDevicesAdapter : RecyclerView.Adapter
	{
		/// <summary>
		/// The only view type; any other value gets layout -1 and no holder.
		/// </summary>
		public const int MonitorDeviceItemIndex = 0x00000001;

		private readonly ILogger _logger;
		private readonly RecyclerView _recyclerView;

		/// <summary>
		/// Raised with the adapter position of the tapped row.
		/// </summary>
		public event EventHandler<int> ItemClick;

		private SortedObservableCollection<byte, MonitorDeviceItem> _items;

		public ControlPanelDevicesAdapter(RecyclerView recyclerView)
		{
			_logger = LogManager.GetCurrentClassLogger();

			_items = new SortedObservableCollection<byte, MonitorDeviceItem>();

			_recyclerView = recyclerView;
		}

		/// <summary>
		/// Raises no notification itself; the RecyclerView learns of later changes only through the
		/// three events wired here.
		/// </summary>
		public void ChangeCollection(SortedObservableCollection<byte, MonitorDeviceItem> monitorDeviceItems)
		{
			_items = monitorDeviceItems;
			// Indices from added and removed events are passed on unchanged; only edited indices
			// are shifted.
			_items.DeviceAdded += (i => NotifyItemInserted(i));
			_items.DeviceRemoved += (i => NotifyItemRemoved(i));
			_items.DeviceEdited += (i => NotifyItemChanged(i-1)); //i - номер элемента в коллекции,начиная с 1, а номера вставлены в той части списка, который под заголовком, который за 1 пункт в списке. Поэтому -1.
		}

		/// <summary>
		/// Every element of the collection is a MonitorDeviceItem, so this returns
		/// MonitorDeviceItemIndex.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			var item = _items.ElementAt(position);
			switch (item)
			{
				case MonitorDeviceItem _:
					return MonitorDeviceItemIndex;
			}

			return -1;
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			if (holder is IBindableViewHolder bindableViewHolder)
			{
				var item = _items.ElementAt(position);
				bindableViewHolder.OnBindListItem(item);

				holder.ItemView.Click -= SelectEvent;
				holder.ItemView.Click += SelectEvent;
			}
		}

		/// <summary>
		/// Inflates list_item_device without attaching it and wraps it in a
		/// ControlPanelDeviceViewHolder; an unknown type is logged and yields null.
		/// </summary>
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var itemLayoutId = GetItemLayoutId(viewType);
			var view = LayoutInflater.From(parent.Context).Inflate(itemLayoutId, parent, false);

			RecyclerView.ViewHolder viewHolder = null;
			if (viewType == MonitorDeviceItemIndex)
				viewHolder = new ControlPanelDeviceViewHolder(view);
			else
				_logger.Warn($"Unknown viewType: {viewType}");

			return viewHolder;
		}

		private int GetItemLayoutId(int viewType)
		{
			if (viewType == MonitorDeviceItemIndex)
				return Resource.Layout.list_item_device;

			return -1;
		}

		public override int ItemCount => _items.Count;

		/// <summary>
		/// Taps refused by FastClickLock.CanClick are dropped. The position is read from the view
		/// at click time, so it accounts for inserts and removals made since binding.
		/// </summary>
		private void SelectEvent(object sender, EventArgs e)
		{
			if (!FastClickLock.CanClick()) return;
			var index = _recyclerView.GetChildAdapterPosition((View)sender);
			ItemClick?.Invoke(this, index);
		}
	}
}
