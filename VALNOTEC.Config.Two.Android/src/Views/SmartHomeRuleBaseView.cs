/*
 * Builds the rule-editing UI that SmartHomeRuleView and SmartHomeRuleLandView both host. A caller
 * creates it with a SmartHomeRuleViewModel, calls InitLocale and InitGroups on an inflated view,
 * and calls OnDestroy when the host goes away. InitGroups sets up the general options group, then
 * a triggers list and an actions list. Each list has an adapter that is refilled when the view
 * model raises PropertyChanged for Triggers or Actions. Selecting items in a list swaps that
 * list's standard buttons for its selection buttons, and the selection buttons pass the chosen
 * items to a remove command.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using Application.Core.MvvmApp.Services;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.SmartHome.Action;
using VALNOTEC.Config.Two.Android.Adapters.SmartHome.Trigger;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using Activity = Android.App.Activity;
using DividerItemDecoration = VALNOTEC.Config.Two.Android.Decorators.DividerItemDecoration;

namespace VALNOTEC.Config.Two.Android.Views
{
    /// <summary>
    /// This is not an Android view; it only keeps references to views found in the layout that the
    /// host supplies.
    /// </summary>
    public class SmartHomeRuleBaseView
    {
        private readonly SmartHomeRuleViewModel _ruleViewModel;
        
        #region Actions

        /// <summary>
        /// View and handler pairs from the actions selection wiring, released in OnDestroy.
        /// </summary>
        private ICollection<(global::Android.Views.View, EventHandler)> _actionGroupEvents;
        private global::Android.Views.View _actionSelectingButtonsLayout;
        private global::Android.Views.View _actionStandardButtons;
        private RecyclerView _actionGroup;
        private SmartHomeActionAdapter _actionAdapter;
        private PropertyChangedEventHandler _actionChangedEventHandler;
        
        #endregion

        #region Triggers

        /// <summary>
        /// View and handler pairs from the triggers selection wiring, released in OnDestroy.
        /// </summary>
        private ICollection<(global::Android.Views.View, EventHandler)> _triggersGroupEvents;
        private global::Android.Views.View _triggersSelectingButtonsLayout;
        private global::Android.Views.View _triggersStandardButtons;
        private RecyclerView _triggersGroup;
        private SmartHomeTriggerAdapter _triggersAdapter;
        private PropertyChangedEventHandler _triggersChangedEventHandler;
        
        #endregion

        private readonly IColorService _colorService;
        
        public SmartHomeRuleBaseView(SmartHomeRuleViewModel smartHomeRuleViewModel)
        {
            // The service is resolved at construction, so IColorService must already be registered
            // in the MvvmCross container when a host creates this object.
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            _ruleViewModel = smartHomeRuleViewModel;
        }
        
        public void InitGroups(Activity activity, global::Android.Views.View view)
        {
            // The general options group is bound through the shared helper using its layout id.
            Functions.InitGroup(
                activity, 
                view, 
                _ruleViewModel.GeneralOptionsGroup, 
                Resource.Id.generalOptionsGroup);
            
            // Triggers are set up before actions; each call creates its own divider decoration.
            InitTriggersGroup(activity, view);
            
            InitActionsGroup(activity, view);
        }

        private void InitTriggersGroup(Activity activity, global::Android.Views.View view)
        {
            var dividerItemDecoration = new DividerItemDecoration(activity);

            // The selection and standard button bars are searched inside the trigger container.
            // The same ids also exist in the action container, so searching from the root view
            // could return the wrong bar.
            var triggersGroup = view.FindViewById(Resource.Id.triggerGroup);
            _triggersSelectingButtonsLayout = triggersGroup.FindViewById(Resource.Id.selectingButtons);
            _triggersStandardButtons = triggersGroup.FindViewById(Resource.Id.standardButtons);

            // The list itself is looked up from the root view by its own id, not from inside the
            // container.
            _triggersGroup = view.FindViewById<RecyclerView>(Resource.Id.triggerListGroup);
            Action<RecyclerView> selectAction = (recyclerView) =>
            {
                // Selecting shows the selection bar and removes the standard bar from the layout
                // with Gone, so the two bars take turns.
                _triggersSelectingButtonsLayout.Visibility = ViewStates.Visible;
                _triggersStandardButtons.Visibility = ViewStates.Gone;
            };
            
            _triggersAdapter = new SmartHomeTriggerAdapter(_triggersGroup, selectAction);
            
            // The explicit cast requires Triggers to be an ObservableCollection<object> at run
            // time; any other type throws InvalidCastException here and again in the handler
            // below.
            _triggersAdapter.ChangeCollection((ObservableCollection<object>) _ruleViewModel.Triggers);
            _triggersGroup.AddItemDecoration(dividerItemDecoration);
            _triggersGroup.SetAdapter(_triggersAdapter);

            var layoutManager = new LinearLayoutManager(activity, LinearLayoutManager.Vertical, false);
            
            _triggersGroup.SetLayoutManager(layoutManager);
            _triggersChangedEventHandler = (sender, args) =>
            {
                // Only a notification that names Triggers refills the adapter with the collection
                // currently held by the view model.
                if (args.PropertyName ==  nameof(_ruleViewModel.Triggers))
                {
                    _triggersAdapter.ChangeCollection((ObservableCollection<object>) _ruleViewModel.Triggers);
                }
            };
            _ruleViewModel.PropertyChanged += _triggersChangedEventHandler;
            // The item type is object, matching the cast above, and the chosen triggers go to
            // RemoveTriggersCommand without being awaited.
            _triggersGroupEvents = Functions.InitBasicGroupSelectingButtons<object>(_triggersAdapter, triggersGroup, async items =>
            {
                _ruleViewModel.RemoveTriggersCommand(items);
            });
        }
        
        private void InitActionsGroup(Activity activity, global::Android.Views.View view)
        {
            var dividerItemDecoration = new DividerItemDecoration(activity);

            // Same pattern as the triggers group: the button bars come from inside the action
            // container, and the list comes from the root view.
            var actionGroup = view.FindViewById(Resource.Id.actionGroup);
            _actionSelectingButtonsLayout = actionGroup.FindViewById(Resource.Id.selectingButtons);
            _actionStandardButtons = actionGroup.FindViewById(Resource.Id.standardButtons);

            _actionGroup = view.FindViewById<RecyclerView>(Resource.Id.actionsListGroup);
            Action<RecyclerView> selectAction = (recyclerView) =>
            {
                _actionSelectingButtonsLayout.Visibility = ViewStates.Visible;
                _actionStandardButtons.Visibility = ViewStates.Gone;
            };
            
            _actionAdapter = new SmartHomeActionAdapter(_actionGroup, selectAction);
            
            // Actions is passed without a cast, unlike Triggers.
            _actionAdapter.ChangeCollection(_ruleViewModel.Actions);
            _actionGroup.AddItemDecoration(dividerItemDecoration);
            _actionGroup.SetAdapter(_actionAdapter);

            var layoutManager = new LinearLayoutManager(activity, LinearLayoutManager.Vertical, false);
            
            _actionGroup.SetLayoutManager(layoutManager);
            _actionChangedEventHandler = (sender, args) =>
            {
                if (args.PropertyName == nameof(_ruleViewModel.Actions))
                {
                    _actionAdapter.ChangeCollection(_ruleViewModel.Actions);
                }
            };
            _ruleViewModel.PropertyChanged += _actionChangedEventHandler;
            // Chosen items are typed as SmartHomeActionObservable and forwarded to
            // RemoveActionsCommand.
            _actionGroupEvents = Functions.InitBasicGroupSelectingButtons<SmartHomeActionObservable>(_actionAdapter, actionGroup, async items =>
            {
                _ruleViewModel.RemoveActionsCommand(items);
            });
        }
        
        public void InitLocale(global::Android.Views.View view)
        {
            view.FindViewById<TextView>(Resource.Id.actionText).Text = 
                Application.Core.Resources.Resource.ActionsExecution;
            
            view.FindViewById<TextView>(Resource.Id.emptyActions).Text = Application.Core.Resources.Resource.EmptyList;
            view.FindViewById<TextView>(Resource.Id.emptyTriggers).Text = Application.Core.Resources.Resource.EmptyList;
            
            view.FindViewById<TextView>(Resource.Id.triggerText).Text = 
                Application.Core.Resources.Resource.Triggers;
        }
        
        /// <summary>
        /// Releases both sets of selection-button events and detaches both PropertyChanged handlers
        /// that InitGroups stored in the fields.
        /// </summary>
        public void OnDestroy()
        {
            Functions.OnDestroyBasicGroupSelectingButtons(_actionGroupEvents);
            Functions.OnDestroyBasicGroupSelectingButtons(_triggersGroupEvents);
            _ruleViewModel.PropertyChanged -= _actionChangedEventHandler;
            _ruleViewModel.PropertyChanged -= _triggersChangedEventHandler;
        }
    }
}
