/*
 * Lists the transmitter's inputs and outputs in a vertical RecyclerView with sticky headers and
 * dividers, inside the main_frame container of MainViewModel. OnCreateView sets the localized
 * title and empty-list texts, then builds the adapter from the view model. OnResume asks that same
 * adapter to rebind every row whenever the fragment comes back.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Application.Core.Resources;
using AndroidX.RecyclerView.Widget;
using CA.Ixmenix.Widget.Recyclerview.Decoration;
using VALNOTEC.Config.Two.Android.Adapters;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Decorators;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Navigation;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.main_frame)]
    public class InputsOutputsTransmitterView : BaseFragment<InputsOutputsTransmitterViewModel>
    {
        /// <summary>
        /// Created in InitGroups and kept so OnResume can refresh it, so it holds a value only
        /// after OnCreateView has run.
        /// </summary>
        private TransmitterInputsOutputsAdater _adapter;
        protected override int FragmentId => Resource.Layout.fragment_inputs_outputs_transmitter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            InitLocale(view);
            InitGroups(view);

            return view;
        }
        
        private void InitGroups(View view)
        {
            var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.inputs_outputs);
            _adapter = new TransmitterInputsOutputsAdater(ViewModel, recyclerView);
            // The items are loaded before SetAdapter, so the first layout pass already has rows to
            // show.
            _adapter.ChangeCollection(ViewModel.InputsOutputsViewModels);
            recyclerView.SetAdapter(_adapter);

            var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            // Lets the RecyclerView measure itself from the laid-out items, so its size follows
            // how many rows there are.
            layoutManager.AutoMeasureEnabled = true;
            recyclerView.SetLayoutManager(layoutManager);

            var headersDecor = new StickyHeaderDecoration(_adapter);
            recyclerView.AddItemDecoration(headersDecor);
            
            // Added after the header decoration, so RecyclerView applies the two decorations in
            // that order.
            var dividerDecor = new Decorators.DividerItemDecoration(Activity);
            recyclerView.AddItemDecoration(dividerDecor);
        }

        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.devices_title).Text = Application.Core.Resources.Resource.Devices;
            view.FindViewById<TextView>(Resource.Id.empty_list_label).Text = Application.Core.Resources.Resource.EmptyList;
        }

        public override void OnResume()
        {
            base.OnResume();
            _adapter.NotifyDataSetChanged();
        }
    }

}
