/*
 * Lists smart home scene view models in a RecyclerView, one SmartHomeSceneViewHolder per row, and
 * hands a tapped scene to SmartHomeScenesViewModel when the list is not in selecting mode. Add,
 * ChangeCollection and Clear change Items and redraw every row with NotifyDataSetChanged.
 * OnBindViewHolder passes the bind to the base and to SelectionHolder, binds the item and attaches
 * the click and long-click handlers; OnViewRecycled informs the same two. A tap is turned into a
 * position through the RecyclerView. It then either toggles selection or, if FastClickLock allows
 * it, marks the row and calls SetContentCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.SmartHome.Scene.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;

namespace VALNOTEC.Config.Two.Android.Adapters.SmartHome.Scene
{
    public class SmartHomeSceneAdapter : GroupSelectingAdapter<SmartHomeSceneViewModel>
    {
        /// <summary>
        /// The only view type this adapter produces; any other value gets layout -1 and a null
        /// holder.
        /// </summary>
        public const int SceneIndex = 1;

        SelectionHolder _selectionHolder;
        readonly SmartHomeScenesViewModel _smartHomeScenesViewModel;

        public SmartHomeSceneAdapter(SmartHomeScenesViewModel smartHomeScenesViewModel, RecyclerView recyclerView, System.Action<RecyclerView> startSelecting) :
            base(recyclerView, startSelecting)
        {
            _smartHomeScenesViewModel = smartHomeScenesViewModel;
            _recyclerView = recyclerView;
            _selectionHolder = new SelectionHolder();
        }

        public void Add(SmartHomeSceneViewModel smartHomeScene)
        {
            Items.Add(smartHomeScene);
            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<SmartHomeSceneViewModel> smartHomeScenes)
        {
            // Swaps in a new item set and redraws every row.
            Items = smartHomeScenes;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        public SmartHomeSceneViewModel GetItem(int position)
        {
            // Throws ArgumentOutOfRangeException when position is outside the list.
            return Items.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            switch (Items.ElementAt(position))
            {
                // A null entry skips this case and yields -1.
                case SmartHomeSceneViewModel _:
                    return SceneIndex;
                default:
                    return -1;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            // SelectionHolder is informed before the holder type check, so it sees every bound
            // row.
            _selectionHolder.OnBindViewHolder(holder, position);

            if (!(holder is IBindableViewHolder bindableViewHolder))
            {
                return;
            }

            var item = Items.ElementAt(position);
            bindableViewHolder.OnBindListItem(item);

            // Removing before adding keeps one EditEvent and one StartSelectingEvent on each view
            // across repeated binds.
            holder.ItemView.Click -= EditEvent;
            holder.ItemView.Click += EditEvent;
            holder.ItemView.LongClick -= StartSelectingEvent;
            holder.ItemView.LongClick += StartSelectingEvent;
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            base.OnViewRecycled(holder);
            _selectionHolder.OnViewRecycled(holder);
        }

        public override RecyclerView.ViewHolder CreateViewHolder(View view, int viewType)
        {
            RecyclerView.ViewHolder viewHolder = null;

            if (viewType == SceneIndex)
            {
                viewHolder = new SmartHomeSceneViewHolder(view);
            }

            return viewHolder;
        }

        public override int GetItemLayoutId(int viewType)
        {
            return viewType switch
            {
                SceneIndex => Resource.Layout.x_smart_home_scene,
                _ => -1
            };
        }

        public override int ItemCount => Items.Count;

        private void EditEvent(object sender, EventArgs e)
        {
            int position = _recyclerView.GetChildAdapterPosition((View)sender);
            var item = Items.ElementAt(position);

            if (IsSelectingMode())
            {
                // In selecting mode the tap only toggles selection and returns before
                // FastClickLock is checked.
                Select(position, (View)sender);
                return;
            }

            // When FastClickLock.CanClick returns false, the tap is dropped before anything is
            // marked or handed on.
            if (!FastClickLock.CanClick())
            {
                return;
            }

            _selectionHolder.Select(sender, position);
            // Runs after SelectionHolder has marked the row.
            _smartHomeScenesViewModel.SetContentCommand(item);
        }
    }
}
