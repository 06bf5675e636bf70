/*
 * Fragment that lists partitions inside the main view's content frame and lets the user select
 * several of them and remove them. OnCreateView inflates the layout through the base class, grabs
 * the two button bars, localizes texts and builds the list from a PartitionsAdapter fed from
 * PartitionViewModels, with a divider and a linear layout manager. The adapter's callback swaps
 * the standard buttons for the selection buttons. Those buttons are wired by
 * Functions.InitBasicGroupSelectingButtons and send the chosen items to RemovePartitionsCommand. A
 * property-changed handler refills the adapter when PartitionViewModels is replaced, and OnDestroy
 * detaches both the handler and the button events.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Partitions;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using DividerItemDecoration = VALNOTEC.Config.Two.Android.Decorators.DividerItemDecoration;
using CoreResource = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, false)]
    public class PartitionsView : BaseFragment<PartitionsViewModel>
    {
        private RecyclerView _partitionsGroup;
        /// <summary>
        /// Pairs of view and handler returned when the selection buttons are wired, kept so that
        /// OnDestroy can hand them back for detaching.
        /// </summary>
        private ICollection<(View View, System.EventHandler EventHandler)> _partitionsGroupEvents;
        private View _selectingButtonsLayout;
        private View _standardButtons;
        private PropertyChangedEventHandler _viewModelChangedEventHandler;
        private PartitionsAdapter _adapter;

        protected override int FragmentId => Resource.Layout.fragment_partitions;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Both bars are looked up before InitGroups because the adapter callback created there
            // toggles their visibility.
            _selectingButtonsLayout = view.FindViewById(Resource.Id.selecting_buttons_layout);
            _standardButtons = view.FindViewById(Resource.Id.standard_buttons_layout);

            InitLocale(view);
            
            InitGroups(view);
            return view;
        }

        private void InitGroups(View view)
        {
            var dividerItemDecoration = new DividerItemDecoration(Activity);

            _partitionsGroup = view.FindViewById<RecyclerView>(Resource.Id.fragment_partitions_list);

            // Local function given to the adapter. It ignores its RecyclerView argument and only
            // shows the selection bar and hides the standard bar.
            void Action(RecyclerView recyclerView)
            {
                _selectingButtonsLayout.Visibility = ViewStates.Visible;
                _standardButtons.Visibility = ViewStates.Gone;
            }

            _adapter = new PartitionsAdapter(ViewModel, _partitionsGroup, Action);
            // The first items are added before the adapter is attached; later replacements go
            // through ChangeCollection in the handler below.
            _adapter.Add(ViewModel.PartitionViewModels);

            _partitionsGroup.AddItemDecoration(dividerItemDecoration);
            _partitionsGroup.SetAdapter(_adapter);

            var partitionsItemsLayout = new LinearLayoutManager(Activity);
            _partitionsGroup.SetLayoutManager(partitionsItemsLayout);

            _viewModelChangedEventHandler = (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.PartitionViewModels))
                {
                    _adapter.ChangeCollection(ViewModel.PartitionViewModels);
                }
            };

            ViewModel.PropertyChanged += _viewModelChangedEventHandler;

            // This runs after _adapter exists because the buttons are built on it. The callback
            // receives the selected partition view models and passes them on for removal.
            _partitionsGroupEvents = Functions.InitBasicGroupSelectingButtons<PartitionViewModel>(_adapter, view, items =>
            {
                ViewModel.RemovePartitionsCommand(items);
            });
        }

        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.fragment_partitions_none).Text = CoreResource.EmptyList;
            view.FindViewById(Resource.Id.more).ChangeTooltipText(CoreResource.Add);
        }
        
        public override void OnDestroy()
        {
            base.OnDestroy();
            // This removes the same handler instance that InitGroups added.
            ViewModel.PropertyChanged -= _viewModelChangedEventHandler;
            Functions.OnDestroyBasicGroupSelectingButtons(_partitionsGroupEvents);
        }

        public override void OnResume()
        {
            base.OnResume();
            // All rows are rebound on resume, so they show the current view-model values when the
            // fragment comes back to the front.
            _adapter.NotifyDataSetChanged();
        }
    }
}
