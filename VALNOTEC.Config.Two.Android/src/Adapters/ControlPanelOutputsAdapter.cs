/*
 * Passes monitor output items from a SortedObservableCollection to a single-row-type RecyclerView.
 * ChangeCollection replaces the collection and subscribes the adapter's own notify methods to its
 * added, removed and edited events, so rows update one by one. Row taps that FastClickLock accepts
 * are reported through ItemClick with the tapped adapter position.
 */
using System;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewHolders.ControlPanelViewHolders;
using VALNOTEC.Config.Two.Core.Models;
using NLog;
using Application.Core.Models;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;

namespace VALNOTEC.Config.Two.Android.Adapters
{
	public class ControlPanelOutputsAdapter : RecyclerView.Adapter
	{
		/// <summary>
		/// The only view type; any other value gets layout -1 and no holder.
		/// </summary>
		public const int MonitorOutputItemIndex = 0x00000001;

		private readonly ILogger _logger;
		private readonly RecyclerView _recyclerView;
		
		public event EventHandler<int> ItemClick;

		private SortedObservableCollection<byte, MonitorOutputItem> _items;

		public ControlPanelOutputsAdapter(RecyclerView recyclerView)
		{
			_logger = LogManager.GetCurrentClassLogger();

			_items = new SortedObservableCollection<byte, MonitorOutputItem>();

			_recyclerView = recyclerView;
		}

		/// <summary>
		/// No notification is raised here. Unlike the devices adapter, edited indices go to
		/// NotifyItemChanged unshifted.
		/// </summary>
		public void ChangeCollection(SortedObservableCollection<byte, MonitorOutputItem> item)
		{
			_items = item;
			_items.DeviceAdded += NotifyItemInserted;
			_items.DeviceRemoved += NotifyItemRemoved;
			_items.DeviceEdited += NotifyItemChanged;
		}

		/// <summary>
		/// Every element is a MonitorOutputItem, so this returns MonitorOutputItemIndex.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			var item = _items.ElementAt(position);
			switch (item)
			{
				case MonitorOutputItem _:
					return MonitorOutputItemIndex;
			}

			return -1;
		}

		/// <summary>
		/// The handler is removed before it is added so a reused holder keeps exactly one
		/// subscription.
		/// </summary>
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
		/// Inflates list_item_output without attaching it; an unknown type is logged and yields
		/// null.
		/// </summary>
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var itemLayoutId = GetItemLayoutId(viewType);
			var view = LayoutInflater.From(parent.Context).Inflate(itemLayoutId, parent, false);

			RecyclerView.ViewHolder viewHolder = null;
			if (viewType == MonitorOutputItemIndex)
				viewHolder = new ControlPanelOutputViewHolder(view);
			else
				_logger.Warn($"Unknown viewType: {viewType}");

			return viewHolder;
		}

		private int GetItemLayoutId(int viewType)
		{
			if (viewType == MonitorOutputItemIndex)
				return Resource.Layout.list_item_output;

			return -1;
		}

		public override int ItemCount => _items.Count;

		/// <summary>
		/// Taps refused by FastClickLock.CanClick are dropped; the position is read from the tapped
		/// view at click time.
		/// </summary>
		private void SelectEvent(object sender, EventArgs e)
		{
			if (!FastClickLock.CanClick()) return;

			var index = _recyclerView.GetChildAdapterPosition((View)sender);
			ItemClick?.Invoke(this,index);
		}
	}
}
