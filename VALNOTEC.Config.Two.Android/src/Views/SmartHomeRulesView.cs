/*
 * Fragment listing smart home rules in MainViewModel's navigation container. OnCreateView finds
 * the two button bars, sets the localized texts, and then builds the rules list with a
 * SmartHomeRuleAdapter filled from SmartHomeRuleViewModels. Selecting rules shows the selection
 * bar and hides the standard bar. The selection buttons remove the chosen rules through
 * RemoveElementsCommand, which is awaited. The adapter is refilled when PropertyChanged names
 * SmartHomeRuleViewModels, and all rows are redrawn on every resume.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.SmartHome.Rule;
using System.ComponentModel;
using System.Collections.Generic;
using VALNOTEC.Config.Two.Android.Decorators;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using DividerItemDecoration = VALNOTEC.Config.Two.Android.Decorators.DividerItemDecoration;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(
        typeof(MainViewModel),
        Resource.Id.fragment_navigation,
        addToBackStack: false)]
    public class SmartHomeRulesView : BaseFragment<SmartHomeRulesViewModel>
    {
        private RecyclerView _rulesGroup;
        /// <summary>
        /// View and handler pairs from the selection wiring, released in OnDestroy.
        /// </summary>
        private ICollection<(View, EventHandler)> _rulesGroupEvents;
        private View _selectingButtonsLayout;
        private View _standardButtons;
        private PropertyChangedEventHandler _viewModelChangedEventHandler;
        private SmartHomeRuleAdapter _adapter;

        protected override int FragmentId => Resource.Layout.smarthome_rules_view;
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            // Both button bars are looked up before InitGroups, because the select callback built
            // there changes their visibility.
            _selectingButtonsLayout = view.FindViewById(Resource.Id.selectingButtons);
            _standardButtons = view.FindViewById(Resource.Id.standardButtons);
            
            InitLocale(view);
            InitGroups(view);
            return view;
        }

        private void InitGroups(View view)
        {
            var dividerItemDecoration = new DividerItemDecoration(Activity);

            _rulesGroup = view.FindViewById<RecyclerView>(Resource.Id.ruleList);
            Action<RecyclerView> selectAction = (recyclerView) =>
            {
                _selectingButtonsLayout.Visibility = ViewStates.Visible;
                _standardButtons.Visibility = ViewStates.Gone;
            };
            
            // Unlike the action and trigger adapters, this adapter is also given the view model
            // itself.
            _adapter = new SmartHomeRuleAdapter(ViewModel, _rulesGroup, selectAction);
            
            _adapter.ChangeCollection(ViewModel.SmartHomeRuleViewModels);
            _rulesGroup.AddItemDecoration(dividerItemDecoration);
            _rulesGroup.SetAdapter(_adapter);
            
            var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            
            _rulesGroup.SetLayoutManager(layoutManager);
            _viewModelChangedEventHandler = (sender, args) =>
            {
                // Only a notification that names SmartHomeRuleViewModels refills the adapter.
                if (args.PropertyName == nameof(ViewModel.SmartHomeRuleViewModels))
                {
                    _adapter.ChangeCollection(ViewModel.SmartHomeRuleViewModels);
                }
            };
            ViewModel.PropertyChanged += _viewModelChangedEventHandler;
            // The whole fragment view is passed in for the selection wiring, and the removal of
            // the chosen rules is awaited inside the callback.
            _rulesGroupEvents = Functions.InitBasicGroupSelectingButtons<SmartHomeRuleViewModel>(_adapter, view, async items =>
            {
                await ViewModel.RemoveElementsCommand(items);
            });
        }

        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.emptyActions).Text = 
                Application.Core.Resources.Resource.EmptyList;
            
            var addButton = view.FindViewById(Resource.Id.addButton);

            // The add button shows its localized label as a tooltip rather than as text.
            Functions.ChangeTooltipText(addButton, Application.Core.Resources.Resource.Add);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The handler is removed through the same stored delegate that was added in
            // InitGroups.
            ViewModel.PropertyChanged -= _viewModelChangedEventHandler;
            Functions.OnDestroyBasicGroupSelectingButtons(_rulesGroupEvents);
        }

        public override void OnResume()
        {
            base.OnResume();
            
            // Redraws every row on resume, so rows show changes to existing rule objects even when
            // the collection itself was not replaced; _adapter is already set because OnCreateView
            // runs before OnResume.
            _adapter.NotifyDataSetChanged();
        }
    }
}
