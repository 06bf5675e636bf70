/*
 * Holds the scene-editing UI logic shared by the portrait activity and the landscape fragment,
 * bound to the SmartHomeSceneViewModel passed to its constructor. The host calls InitLocale and
 * InitGroups with its inflated root view. These fill the labels, build the general-options group
 * and set up the actions list with selection-mode buttons. The host calls OnDestroy when it is
 * torn down. The actions adapter is reloaded whenever the view model reports that its Actions
 * property was replaced.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using VALNOTEC.Config.Two.Android.Adapters.SmartHome.Action;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using AndroidX.RecyclerView.Widget;
using Application.Core.Resources;
using Android.Widget;
using Application.Core.MvvmApp.Services;
using MvvmCross;
using System.ComponentModel;

namespace VALNOTEC.Config.Two.Android.Views
{
    public class SmartHomeSceneBaseView
    {
        private readonly SmartHomeSceneViewModel _smartHomeSceneViewModel;

        /// <summary>
        /// View/handler pairs returned by the selection-button helper, kept so OnDestroy can hand
        /// them back for cleanup.
        /// </summary>
        private ICollection<(View View, EventHandler OnClickEvent)> _actionGroupEvents;
        private View _actionSelectingButtonsLayout;
        private View _actionStandardButtons;
        private RecyclerView _actionGroup;
        private SmartHomeActionAdapter _actionAdapter;

        private PropertyChangedEventHandler _actionChangedEventHandler;

        public SmartHomeSceneBaseView(SmartHomeSceneViewModel smartHomeSceneViewModel)
        {
            _smartHomeSceneViewModel = smartHomeSceneViewModel;
        }

        public void InitGroups(Activity activity, View view)
        {
            Functions.InitGroup(activity, view, _smartHomeSceneViewModel.GeneralOptionsGroup, Resource.Id.GeneralOptionsGroup);

            InitActionsGroup(activity, view);
        }

        private void InitActionsGroup(Activity activity, View view)
        {
            var dividerItemDecoration = new Decorators.DividerItemDecoration(activity);

            // The selecting and standard button layouts are looked up inside action_buttons, so
            // only that container's buttons are toggled.
            var actionButtonsView = view.FindViewById(Resource.Id.action_buttons);
            _actionSelectingButtonsLayout = actionButtonsView.FindViewById(Resource.Id.selecting_buttons_layout);
            _actionStandardButtons = actionButtonsView.FindViewById(Resource.Id.standard_buttons);

            _actionGroup = view.FindViewById<RecyclerView>(Resource.Id.action_group);

            // Long-press callback for the adapter. It shows the selection buttons and hides the
            // standard ones.
            void InitActionLongClickAction(RecyclerView recyclerView)
            {
                _actionSelectingButtonsLayout.Visibility = ViewStates.Visible;
                _actionStandardButtons.Visibility = ViewStates.Gone;
            }

            _actionAdapter = new SmartHomeActionAdapter(_actionGroup, InitActionLongClickAction);
            _actionAdapter.ChangeCollection(_smartHomeSceneViewModel.Actions);

            _actionGroup.AddItemDecoration(dividerItemDecoration);
            _actionGroup.SetAdapter(_actionAdapter);

            var layoutManager = new LinearLayoutManager(activity);
            _actionGroup.SetLayoutManager(layoutManager);

            // Reloads only when the Actions property itself is replaced.
            _actionChangedEventHandler = (sender, args) =>
            {
                if (args.PropertyName == nameof(SmartHomeSceneViewModel.Actions))
                {
                    _actionAdapter.ChangeCollection(_smartHomeSceneViewModel.Actions);
                }
            };

            _smartHomeSceneViewModel.PropertyChanged += _actionChangedEventHandler;

            // Wires the selection buttons to the adapter. The remove callback receives the chosen
            // items and passes them to RemoveActionsCommand.
            _actionGroupEvents = Functions.InitBasicGroupSelectingButtons(_actionAdapter, actionButtonsView,
                async items =>
                {
                    _smartHomeSceneViewModel.RemoveActionsCommand(items);
                });
        }

        public void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.executering_actions).Text = Application.Core.Resources.Resource.ActionsExecution;
            view.FindViewById<TextView>(Resource.Id.empty_actions).Text = Application.Core.Resources.Resource.EmptyList;
            view.FindViewById<TextView>(Resource.Id.run).Text = Application.Core.Resources.Resource.Run;
        }
        /// <summary>
        /// Releases the button handlers saved in InitActionsGroup, so it has to be called after
        /// InitGroups.
        /// </summary>
        public void OnDestroy()
        {
           Functions.OnDestroyBasicGroupSelectingButtons(_actionGroupEvents);
        }
    }
}
