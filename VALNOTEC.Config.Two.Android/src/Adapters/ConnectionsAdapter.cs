/*
 * Shows OsmConnection and MiniProgConnection entries as a grouped RecyclerView list, built on
 * GroupSelectingAdapter, which wraps each row in a checkbox frame and keeps multi-selection flags.
 * GetItemViewType picks a view type from the item's class, GetItemLayoutId maps that type to a row
 * layout, and CreateViewHolder builds the matching holder, which the base OnCreateViewHolder nests
 * inside a GroupSelectingViewHolder. After binding, a tap either toggles selection in selecting
 * mode or passes the connection to the view model's select command. A long press enters selecting
 * mode, and the edit button passes the connection to the edit command. Sticky headers take their
 * id and title from each item's group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CA.Ixmenix.Widget.Recyclerview.Decoration;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices.ViewHolders;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewModels;
using FFImageLoading.Views;
using Application.Core.Interfaces;
using Application.Core.Models;
using Application.Core.MvvmApp.Services;
using MvvmCross;

namespace VALNOTEC.Config.Two.Android.Adapters
{
	public class ConnectionsAdapter : GroupSelectingAdapter<ConnectionBase>, IStickyHeaderAdapter
	{
		/// <summary>
		/// View type ids used by GetItemViewType, CreateViewHolder and GetItemLayoutId; they must
		/// stay distinct from each other and from -1, which those methods use for an unknown item.
		/// </summary>
		public const int OsmIndex = 0x00000001;
		public const int MiniProgIndex = 0x00000002;

		private readonly ConnectionSettingsAndroidViewModel _connectionSettingsAndroidViewModel;

		public ConnectionsAdapter(
			ConnectionSettingsAndroidViewModel connectionSettingsAndroidViewModel,
			RecyclerView recyclerView,
			Action<RecyclerView> startSelecting)
		: base(recyclerView, startSelecting)
		{
			_connectionSettingsAndroidViewModel = connectionSettingsAndroidViewModel;

			// The click handlers use this recycler view to map a tapped row back to its adapter
			// position.
			_recyclerView = recyclerView;
		}

		/// <summary>
		/// Every mutation calls NotifyDataSetChanged, so the whole list rebinds; a change in item
		/// count also makes the base class reset all selection flags to false on its next check.
		/// </summary>
		public void Add(ConnectionBase connection)
		{
			Items.Add(connection);
			NotifyDataSetChanged();
		}

        public void Add(ICollection<ConnectionBase> connections)
        {
	        foreach (var c in connections)
	        {
		        Items.Add(c);
	        }

            NotifyDataSetChanged();
        }

		/// <summary>
		/// Stores the passed collection itself, not a copy; if its count equals the old one, the
		/// existing selection flags stay attached to the new items by position.
		/// </summary>
		public void ChangeCollection(ICollection<ConnectionBase> connections)
		{
			Items = connections;
			NotifyDataSetChanged();
		}

		public void Clear()
		{
			Items.Clear();
			NotifyDataSetChanged();
		}

		public ConnectionBase GetItem(int position)
		{
			return Items.ElementAt(position);
		}

		/// <summary>
		/// Ids are positions, so an item's id shifts when items before it are added or removed.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}

		/// <summary>
		/// Any other ConnectionBase subclass gets -1, for which GetItemLayoutId also gives -1 and
		/// CreateViewHolder gives null.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			var item = Items.ElementAt(position);
			switch (item)
			{
				case OsmConnection _:
					return OsmIndex;
				case MiniProgConnection _:
					return MiniProgIndex;
			}

			return -1;
		}

		public override RecyclerView.ViewHolder CreateViewHolder(View view, int viewType)
		{
			RecyclerView.ViewHolder viewHolder = null;
			switch (viewType)
			{
				case OsmIndex:
					viewHolder = new OsmConnectionViewHolder(view);
					break;
				case MiniProgIndex:
					viewHolder = new MiniProgConnectionViewHolder(view);
					break;
			}

			return viewHolder;
		}

		public override int GetItemLayoutId(int viewType)
		{
			switch (viewType)
			{
				case OsmIndex:
					return Resource.Layout.list_item_connection_osm;
				case MiniProgIndex:
					return Resource.Layout.list_item_connection_mini_prog;
			}

			return -1;
		}

		/// <summary>
		/// The base call shows or hides the checkbox for the current mode and restores its checked
		/// state before the row content is bound. Handlers are removed before they are added
		/// because holders are reused; without the -= each rebind would stack another handler, and
		/// one tap would fire several times.
		/// </summary>
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			base.OnBindViewHolder(holder, position);

			var item = Items.ElementAt(position);
			if (holder is IBindableViewHolder bindableViewHolder)
			{
				bindableViewHolder.OnBindListItem(item);

				holder.ItemView.Click -= SelectEvent;
				holder.ItemView.Click += SelectEvent;
				holder.ItemView.LongClick -= StartSelectingEvent;
				holder.ItemView.LongClick += StartSelectingEvent;

				// The wrapper from the base OnCreateViewHolder holds the connection holder, which
				// owns the edit button.
				if (holder is GroupSelectingViewHolder groupHolder)
				{
					if (groupHolder.SubViewHolder is ConnectionViewHolder connHolder)
					{
						connHolder.EditButton.Click -= EditEvent;
						connHolder.EditButton.Click += EditEvent;
						// EditEvent reads the position back from Tag; it is rewritten on every
						// bind so a recycled holder reports its current position.
						connHolder.EditButton.Tag = position;
					}
				}
			}
		}

		#region IStickyHeaderAdapter

		/// <summary>
		/// Items whose groups share a GroupId share one header id.
		/// </summary>
		public long GetHeaderId(int position)
		{
			return ((IGroupedModel)GetItem(position)).Group.GroupId;
		}

		public void OnBindHeaderViewHolder(Java.Lang.Object holder, int position)
		{
			if (!(holder is HeaderViewHolder headerHolder)) return;

			// This assignment compiles without a cast, so ConnectionBase implements IGroupedModel,
			// and the cast in GetHeaderId holds for every item.
			IGroupedModel item = GetItem(position);
			headerHolder.Header.Text = item.Group.GroupTitle;
		}

		Java.Lang.Object IStickyHeaderAdapter.OnCreateHeaderViewHolder(ViewGroup parent)
		{
			// attachToRoot is false, so the parent's layout params apply but the header is not
			// added to the parent.
			return new HeaderViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_header_group, parent, false));
		}
		#endregion

		public override int ItemCount => Items.Count;

		/// <summary>
		/// The position comes from the tapped view at click time, not from bind time. In selecting
		/// mode the tap only toggles that row's flag and checkbox.
		/// </summary>
		private void SelectEvent(object sender, EventArgs e)
		{
			var index = _recyclerView.GetChildAdapterPosition((View)sender);
			var conn = Items.ElementAt(index);
			
			if (IsSelectingMode())
			{
				Select(index, (View)sender);
				return;
			}

			_connectionSettingsAndroidViewModel.SelectConnectionCommand(conn);
		}

		/// <summary>
		/// Taps refused by FastClickLock.CanClick are ignored; the index is the position stored in
		/// the button's Tag at bind time.
		/// </summary>
		private void EditEvent(object sender, EventArgs e)
		{
			if (!FastClickLock.CanClick()) return;

			var index = (int)((View)sender).Tag;
			var conn = Items.ElementAt(index);
			
			_connectionSettingsAndroidViewModel.EditConnectionCommand(conn);
		}

	}
	/// <summary>
	/// Shared base for both connection row holders; it looks up the radio button and edit icon
	/// found in both layouts. With a null view both stay null.
	/// </summary>
	public abstract class ConnectionViewHolder : RecyclerView.ViewHolder
	{
		public ImageViewAsync EditButton { get; private set; }
		public RadioButton RadioButton { get; private set; }

		protected ConnectionViewHolder(View view) : base(view)
		{
			if (view == null)
				return;

			RadioButton = view.FindViewById<RadioButton>(Resource.Id.radio_button);
			EditButton = view.FindViewById<ImageViewAsync>(Resource.Id.imageView_edit);
		}
	}
	/// <summary>
	/// The color service is resolved from the MvvmCross IoC container when the holder is built. A
	/// bind sets the radio state from IsSelected and shows the name and the Bluetooth device info
	/// name.
	/// </summary>
	public class MiniProgConnectionViewHolder : ConnectionViewHolder, IBindableViewHolder
	{
		private readonly IColorService _colorService;
		public TextView Name { get; private set; }
		public TextView Port { get; private set; }

		private bool _isFirstBinding;

		public MiniProgConnectionViewHolder(View view) : base(view)
		{
			if (view == null)
				return;
			
			_colorService = Mvx.IoCProvider.Resolve<IColorService>();

			Name = view.FindViewById<TextView>(Resource.Id.conn_name);
			Port = view.FindViewById<TextView>(Resource.Id.conn_port);

			_isFirstBinding = true;
		}

		public void OnBindListItem(object listItem)
		{
			// Items of another class are ignored, and the row keeps whatever it showed before.
			if (!(listItem is MiniProgConnection conn)) return;

			// The "Pencil" SVG is drawn again on every bind, using the color string for the
			// appBackground theme attribute.
			Functions.AddSvgImage(EditButton, "Pencil", _colorService.GetColorString(Resource.Attribute.appBackground), 50);

			RadioButton.Checked = conn.IsSelected;
			Name.Text = conn.Name;
			Port.Text = conn.BluetoothDeviceInfo.Name;
		}
	}
	/// <summary>
	/// Works like MiniProgConnectionViewHolder, but the second text shows the connection's
	/// ToString() instead of a device name.
	/// </summary>
	public class OsmConnectionViewHolder : ConnectionViewHolder, IBindableViewHolder
	{
		private IColorService _colorService;
		public TextView Name { get; private set; }
		public TextView Info { get; private set; }
		private bool _isFirstBinding;

		public OsmConnectionViewHolder(View view) : base(view)
		{
			if (view == null)
				return;

			_colorService = Mvx.IoCProvider.Resolve<IColorService>();

			Name = view.FindViewById<TextView>(Resource.Id.conn_name);
			Info = view.FindViewById<TextView>(Resource.Id.conn_info);

			_isFirstBinding = true;
		}

		public void OnBindListItem(object listItem)
		{
			if (!(listItem is OsmConnection conn)) return;

			Functions.AddSvgImage(EditButton, "Pencil", _colorService.GetColorString(Resource.Attribute.appBackground), 50);

			RadioButton.Checked = conn.IsSelected;
			Name.Text = conn.Name;
			Info.Text = conn.ToString();
		}
	}
}
