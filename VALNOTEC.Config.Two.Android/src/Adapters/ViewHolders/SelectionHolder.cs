/*
 * Tracks a single selected position and the view holders currently bound, so selection can be
 * cleared on every visible row and restored when rows are rebound.
 */
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using System.Collections.Generic;
using Object = Java.Lang.Object;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders
{
	public class SelectionHolder
	{
		/// <summary>
		/// -1 means no position is selected.
		/// </summary>
		int _selectedItem = -1;
		HashSet<RecyclerView.ViewHolder> _boundHolders = new HashSet<RecyclerView.ViewHolder>();

		public SelectionHolder()
		{
			_selectedItem = -1;
			_boundHolders = new HashSet<RecyclerView.ViewHolder>();
		}

		public void Unselect()
		{
			foreach (var boundHolder in _boundHolders)
			{
				boundHolder.ItemView.Selected = false;
			}
		}

		public void Select(object sender, int position)
		{
			Unselect();
			_selectedItem = position;
			((global::Android.Views.View)sender).Selected = true;
		}

		public void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			if (holder is IBindableViewHolder)
			{
				_boundHolders.Add(holder);
				// Only bindable holders are tracked; a recycled view gets its selected state
				// recomputed from the stored position.
				holder.ItemView.Selected = position == _selectedItem;
			}
		}

		public void OnViewRecycled(Object holder)
		{
			if (holder is RecyclerView.ViewHolder viewHolder)
			{
				_boundHolders.Remove(viewHolder);
			}
		}
	}
}
