/*
 * Shows devices in a RecyclerView and reports taps. ChangeCollection and Clear replace or empty
 * the held list and refresh the whole view. Binding attaches OpenEvent to each row. OpenEvent maps
 * the tapped view back to its adapter position, runs the supplied action on a worker thread and
 * marks the row through the shared SelectionHolder. That SelectionHolder also receives the bind
 * and recycle calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.Domain.Device;
using VALNOTEC.Config.Two.Android.Utils;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Device
{
    public class DeviceAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// View type returned for every non-null device; OnCreateViewHolder and GetItemLayoutId key
        /// on it.
        /// </summary>
        public const int DeviceIndex = 1;

        private readonly RecyclerView _recyclerView;
        /// <summary>
        /// Made visible when a tap is accepted; this class only ever sets it visible.
        /// </summary>
        private readonly LinearLayout _loadingLayout;

        private readonly Action<IDevice> _clickAction;

        private SelectionHolder _selectionHolder;

        private ICollection<IDevice> _devices = 
            new List<IDevice>();

        public DeviceAdapter(Action<IDevice> clickAction, RecyclerView recyclerView, LinearLayout loadingLayout)
        {
            _clickAction = clickAction;
            _recyclerView = recyclerView;
            _loadingLayout = loadingLayout;
            _selectionHolder = new SelectionHolder();
        }

        public void ChangeCollection(IEnumerable<IDevice> devices)
        {
            if (devices == null)
            {
                return;
            }

            // Copies the sequence, so later changes to the caller's collection do not reach this
            // list; a null argument returns early and keeps the current list.
            _devices = new List<IDevice>(devices);
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _devices.Clear();
            NotifyDataSetChanged();
        }

        public IDevice GetItem(int position)
        {
            return _devices.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            // A null entry yields -1, which matches no case in OnCreateViewHolder or
            // GetItemLayoutId.
            if (_devices.ElementAt(position) != null)
                return DeviceIndex;
            else
                return -1;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            _selectionHolder?.OnBindViewHolder(holder, position);
            if (holder is IBindableViewHolder bindableViewHolder)
            {
                var device = _devices.ElementAt(position);
                bindableViewHolder.OnBindListItem(device);
                // Removing first keeps one handler per item view across rebinds; otherwise each
                // rebind adds another handler and one tap fires OpenEvent several times.
                holder.ItemView.Click -= OpenEvent;
                holder.ItemView.Click += OpenEvent;
            }
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            base.OnViewRecycled(holder);
            _selectionHolder?.OnViewRecycled(holder);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            int itemLayoutId = GetItemLayoutId(viewType);
            View view = LayoutInflater.From(parent.Context).Inflate(itemLayoutId, parent, false);
            RecyclerView.ViewHolder holder = null;

            if (viewType == DeviceIndex)
            {
                holder = new DeviceViewHolder(view);
            }
            return holder;
        }

        private int GetItemLayoutId(int viewType)
        {
            if (viewType == DeviceIndex)
            {
                return Resource.Layout.listDevice;
            }
            else
                return -1;
        }

        public override int ItemCount => _devices.Count;

        private void OpenEvent(object sender, EventArgs e)
        {
            if (!FastClickLock.CanClick() || _clickAction == null)
                return;

            if(_loadingLayout != null)
                _loadingLayout.Visibility = ViewStates.Visible;

            var view = (View)sender;
            // The position is read at tap time rather than captured at bind time, so it follows
            // rows that moved since binding.
            int itemPosition = _recyclerView.GetChildAdapterPosition(sender as View);
            var device = _devices.ElementAt(itemPosition);
            // The action runs on a thread-pool thread and the handler does not wait for it, so the
            // selection below happens at once, possibly before the action finishes.
            Task.Run(() => _clickAction.Invoke(device)).
                ContinueWith(task => {});
            _selectionHolder?.Select(view, itemPosition);
        }
    }
}
