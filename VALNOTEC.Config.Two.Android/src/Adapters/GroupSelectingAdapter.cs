/*
 * Base adapter that adds checkbox multi-selection to a RecyclerView list. Each row is
 * list_item_group with the subclass's layout inflated into its content_frame, and the subclass's
 * holder is wrapped in a GroupSelectingViewHolder. _selectedItems holds one flag per item by
 * position; CheckSelectedItems rebuilds it as all false when its length stops matching Items, and
 * each public entry point calls it first. Bound holders are tracked so mode changes and select-all
 * can update visible rows without a rebind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;

namespace VALNOTEC.Config.Two.Android.Adapters
{
	public abstract class GroupSelectingAdapter<TListItemType> : RecyclerView.Adapter, IGroupSelectingAdapter<TListItemType>
	{
		/// <summary>
		/// Subclasses read and replace this; _selectedItems is indexed by the same positions.
		/// </summary>
		protected ICollection<TListItemType> Items;

		private IList<bool> _selectedItems;
		private bool _isSelectinMode;

		protected RecyclerView _recyclerView;
		/// <summary>
		/// Holders are added on bind and removed on recycle.
		/// </summary>
		private IList<RecyclerView.ViewHolder> _viewHolders;
		/// <summary>
		/// Called with the recycler view when selecting mode starts; when it is null,
		/// StartSelecting does nothing.
		/// </summary>
		private Action<RecyclerView> _startSelecting;

		public GroupSelectingAdapter(
			RecyclerView recyclerView,
			Action<RecyclerView> startSelecting)
		{
			_isSelectinMode = false;

			_recyclerView = recyclerView;
			_startSelecting = startSelecting;

			_selectedItems = new List<bool>();
			_viewHolders = new List<RecyclerView.ViewHolder>();

			Items = new List<TListItemType>();
		}


		public abstract RecyclerView.ViewHolder CreateViewHolder(View view, int viewType);

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_group, parent, false);

			var contentFrame = view.FindViewById<FrameLayout>(Resource.Id.content_frame);

			var layoutResId = GetItemLayoutId(viewType);
			// Because a root is passed, the layout is attached to contentFrame and the call
			// returns contentFrame, so the sub holder receives the frame and finds its views
			// beneath it.
			var contentView = View.Inflate(parent.Context, layoutResId, contentFrame);

			RecyclerView.ViewHolder subViewHolder = CreateViewHolder(contentView, viewType);

			return new GroupSelectingViewHolder(view, subViewHolder);
		}

		/// <summary>
		/// Subclasses call this before their own binding; the cast throws InvalidCastException for
		/// a holder not made by OnCreateViewHolder.
		/// </summary>
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			CheckSelectedItems();

			var viewHolder = (GroupSelectingViewHolder)holder;
			if (_isSelectinMode)
				viewHolder.Show();
			else
				viewHolder.Hide();
			
			_viewHolders.Add(holder);

			// Restores the checkbox from this position's flag, since a recycled holder may still
			// show another row's state.
			viewHolder.CheckBox.Checked = _selectedItems[position];
		}

		public override void OnViewRecycled(Java.Lang.Object holder)
		{
			if (!(holder is RecyclerView.ViewHolder viewHolder)) return;

			_viewHolders.Remove(viewHolder);
		}


		/// <summary>
		/// Leaves the selection flags as they are; only the mode and checkbox visibility change.
		/// </summary>
		public void EndSelecting()
		{
			CheckSelectedItems();

			_isSelectinMode = false;
			for (var i = 0; i < _viewHolders.Count; i++)
			{
				if (!(_viewHolders[i] is GroupSelectingViewHolder holder)) return;

				holder.Hide();
			}
		}

		/// <summary>
		/// The selection is cleared before the mode turns on, so a long press starts from an empty
		/// selection and StartSelectingEvent then selects only the pressed row.
		/// </summary>
		public void StartSelecting()
		{
			if (_startSelecting == null) return;

			CheckSelectedItems();
			UnselectAll();

			_startSelecting.Invoke(_recyclerView);

			_isSelectinMode = true;
			for (var i = 0; i < _viewHolders.Count; i++)
			{
				if (!(_viewHolders[i] is GroupSelectingViewHolder holder)) return;

				holder.Show();
			}
		}

		/// <summary>
		/// Every flag is set, but only tracked holders change on screen; other rows pick up the
		/// flag when they are bound.
		/// </summary>
		public void SelectAll()
		{
			CheckSelectedItems();

			for (var i = 0; i < _selectedItems.Count; i++)
			{
				_selectedItems[i] = true;
			}

			for (var i = 0; i < _viewHolders.Count; i++)
			{
				if (!(_viewHolders[i] is GroupSelectingViewHolder holder)) return;

				holder.CheckBox.Checked = true;
			}
		}

		public void UnselectAll()
		{
			CheckSelectedItems();

			for (var i = 0; i < _selectedItems.Count; i++)
			{
				_selectedItems[i] = false;
			}

			for (var i = 0; i < _viewHolders.Count; i++)
			{
				if (!(_viewHolders[i] is GroupSelectingViewHolder holder)) return;

				holder.CheckBox.Checked = false;
			}
		}

		/// <summary>
		/// Toggles rather than sets, so two calls for the same row leave it as it was; the checkbox
		/// is flipped from its own state, not copied from the flag.
		/// </summary>
		public void Select(int index, View view)
		{
			CheckSelectedItems();

			_selectedItems[index] = !_selectedItems[index];
			if (!(_recyclerView.GetChildViewHolder(view) is GroupSelectingViewHolder holder)) return;

			holder.CheckBox.Checked = !holder.CheckBox.Checked;
		}

		public bool IsSelectingMode()
		{
			return _isSelectinMode;
		}

		/// <summary>
		/// Keeps the items whose flags are true, in order; for items A, B, C with flags false,
		/// true, true the result is B, C.
		/// </summary>
		public ICollection<TListItemType> GetAllSelectedItems()
		{
			CheckSelectedItems();

			ICollection<TListItemType> selectedItems = new List<TListItemType>();
			for (int i = 0; i < Items.Count; i++)
			{
				if (_selectedItems[i])
					selectedItems.Add(Items.ElementAt(i));
			}

			return selectedItems;
		}
		
		protected void StartSelectingEvent(object sender, View.LongClickEventArgs e)
		{
			var index = _recyclerView.GetChildAdapterPosition((View)sender);

			StartSelecting();
			Select(index, (View)sender);
		}

		public abstract int GetItemLayoutId(int viewType);

		/// <summary>
		/// Only the counts are compared: a same-size swap of Items keeps the old flags, while any
		/// size change clears them all; for example, adding one item to three with the second
		/// selected gives four false flags.
		/// </summary>
		private void CheckSelectedItems()
		{
			if (Items.Count != _selectedItems.Count)
			{
				_selectedItems = new List<bool>(Items.Count);
				for (int i = 0; i < Items.Count; i++)
				{
					_selectedItems.Add(false);
				}
			}
		}
	}
}
