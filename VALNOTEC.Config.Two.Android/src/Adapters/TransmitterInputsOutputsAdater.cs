/*
 * Lists wired transmitter inputs and outputs in a RecyclerView with sticky group headers; they are
 * held as view models in a private collection. GetItemViewType maps WiredInputTransmitterViewModel
 * to 1 and WiredOutputTransmitterViewModel to 2. OnCreateViewHolder uses that number to pick both
 * the layout from GetItemLayoutId and the matching view holder. Every change to the collection is
 * followed by NotifyDataSetChanged. A tap on a row is turned back into a position, and its view
 * model is passed to SetContentCommand on the owning InputsOutputsTransmitterViewModel, while the
 * header methods read each item's group through IGroupedModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Application.Core.Interfaces;
using Application.Core.MvvmApp.ViewModels;
using CA.Ixmenix.Widget.Recyclerview.Decoration;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class TransmitterInputsOutputsAdater : RecyclerView.Adapter, IStickyHeaderAdapter
    {
        /// <summary>
        /// These two values are also used by TransmitterInputsOutputsObservableAdater, so changing
        /// them changes both adapters.
        /// </summary>
        public const int WiredInputIndex = 1;
        public const int WiredOutputIndex = 2;
        private readonly RecyclerView _recyclerView;
        private readonly InputsOutputsTransmitterViewModel _intpusOutputsViewModel;
        /// <summary>
        /// Starts empty so that Add and Clear work before any ChangeCollection. ChangeCollection
        /// replaces this reference with the caller's collection, so later Add and Clear calls
        /// modify that collection itself.
        /// </summary>
        private ICollection<BaseViewModel> _inputsOutputs = new List<BaseViewModel>();

        public TransmitterInputsOutputsAdater(InputsOutputsTransmitterViewModel intpusOutputsViewModel, RecyclerView recyclerView)
        {
            _intpusOutputsViewModel = intpusOutputsViewModel;
            _recyclerView = recyclerView;
        }

        public void Add(BaseViewModel item)
        {
            _inputsOutputs.Add(item);
            NotifyDataSetChanged();
        }

        public void Add(ICollection<BaseViewModel> items)
        {
            // A null batch is ignored. Otherwise items are appended one by one and a single
            // NotifyDataSetChanged follows.
            if (items == null)
                return;
            foreach (var item in items)
            {
                _inputsOutputs.Add(item);
            }
            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<BaseViewModel> items)
        {
            _inputsOutputs = items;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _inputsOutputs.Clear();
            NotifyDataSetChanged();
        }

        public BaseViewModel GetItem(int position)
        {
            // ElementAt uses the list indexer when the collection is an IList and otherwise walks
            // it from the start, so positions follow enumeration order.
            return _inputsOutputs.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            var viewModel = _inputsOutputs.ElementAt(position);
            switch (viewModel)
            {
                case WiredInputTransmitterViewModel _:
                    return WiredInputIndex;
                case WiredOutputTransmitterViewModel _:
                    return WiredOutputIndex;
                default:
                    return -1;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is IBindableViewHolder viewHolder)
            {
                var input = _inputsOutputs.ElementAt(position);
                viewHolder.OnBindListItem(input);
                // Unsubscribing first means a recycled row that is bound again still has only one
                // SelectEvent handler.
                holder.ItemView.Click -= SelectEvent;
                holder.ItemView.Click += SelectEvent;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var layoutId = GetItemLayoutId(viewType);
            var view = LayoutInflater.From(parent.Context).Inflate(layoutId, parent, false);
            RecyclerView.ViewHolder viewHolder = null;
            switch (viewType)
            {
                case WiredInputIndex:
                    viewHolder = new WiredInputTransmitterViewHolder(view);
                    break;
                case WiredOutputIndex:
                    viewHolder = new WiredOutputTransmitterViewHolder(view);
                    break;
            }

            return viewHolder;
        }

        int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case WiredInputIndex:
                    return Resource.Layout.item_wired_input_transmitter;
                case WiredOutputIndex:
                    return Resource.Layout.item_wired_output_transmitter;
                default:
                    return -1;
            }
        }

        public override int ItemCount => _inputsOutputs.Count;

        private void SelectEvent(object sender, EventArgs e)
        {
            var position = _recyclerView.GetChildAdapterPosition((View)sender);
            var viewModel = _inputsOutputs.ElementAt(position);
            // A false result from FastClickLock.CanClick drops the tap without calling the view
            // model.
            if (!FastClickLock.CanClick())
            {
                return;
            }

            _intpusOutputsViewModel.SetContentCommand(viewModel);
        }

        public long GetHeaderId(int position)
        {
            // The cast requires every item to implement IGroupedModel. The group's GroupId becomes
            // the header id.
            var model = (IGroupedModel)GetItem(position);
            return model.Group.GroupId;
        }

        public void OnBindHeaderViewHolder(Java.Lang.Object holder, int position)
        {
            if (!(holder is HeaderViewHolder item))
                return;
            var input = (IGroupedModel)GetItem(position);
            item.Header.Text = input.Group.GroupTitle;
        }

        /// <summary>
        /// Explicit interface implementation. Every header uses the header_zones_and_devices layout
        /// wrapped in a HeaderViewHolder, which OnBindHeaderViewHolder then fills with the group
        /// title.
        /// </summary>
        Java.Lang.Object IStickyHeaderAdapter.OnCreateHeaderViewHolder(ViewGroup parent)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.header_zones_and_devices, parent, false);
            return new HeaderViewHolder(view);
        }
    }
}
