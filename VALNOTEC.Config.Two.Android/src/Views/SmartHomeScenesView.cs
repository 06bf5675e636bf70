/*
 * Lists smart-home scenes as a fragment in MainViewModel's main content frame. OnCreateView fills
 * the localized texts, then builds a RecyclerView whose adapter receives the view model. The
 * adapter reloads whenever SmartHomeSceneViewModels is replaced, and the selection-mode buttons
 * are wired so that remove awaits RemoveElementsCommand. OnResume redraws all rows, and OnDestroy
 * detaches the change handler and the button handlers.
 */
using System;
using Android.OS;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Core.ViewModels;
using VALNOTEC.Config.Two.Android.Utils;
using Android.Views;
using VALNOTEC.Config.Two.Android.Adapters.SmartHome.Scene;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Decorators;
using Application.Core.Resources;
using Android.Widget;
using System.Collections.Generic;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using System.ComponentModel;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame)]
    public class SmartHomeScenesView : BaseFragment<SmartHomeScenesViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_smart_home_scenes;

        /// <summary>
        /// Pairs returned by the selection-button helper, handed back to it in OnDestroy.
        /// </summary>
        private ICollection<(View View, EventHandler OnClickEvent)> _scenesGroupEvents;
        private View _sceneSelectingButtonsLayout;
        private View _sceneStandardButtons;
        private RecyclerView _sceneGroup;
        private SmartHomeSceneAdapter _sceneAdapter;

        private PropertyChangedEventHandler _sceneChangedEventHandler;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            InitLocale(view);
            InitGroups(view);
            return view;
        }

        private void InitGroups(View view)
        {
            var dividerItemDecoration = new Decorators.DividerItemDecoration(Activity);

            // These layouts are searched across the whole fragment view, not inside a button
            // container.
            _sceneSelectingButtonsLayout = view.FindViewById(Resource.Id.selecting_buttons_layout);
            _sceneStandardButtons = view.FindViewById(Resource.Id.standard_buttons);
            _sceneGroup = view.FindViewById<RecyclerView>(Resource.Id.scene_group);

            // Long-press callback: enters selection mode by swapping which button bar is visible.
            void InitSceneLongClickAction(RecyclerView recyclerView)
            {
                _sceneSelectingButtonsLayout.Visibility = ViewStates.Visible;
                _sceneStandardButtons.Visibility = ViewStates.Gone;
            }

            // This adapter also receives the view model, besides the list view and the long-press
            // callback.
            _sceneAdapter = new SmartHomeSceneAdapter(ViewModel, _sceneGroup, InitSceneLongClickAction);
            _sceneAdapter.ChangeCollection(ViewModel.SmartHomeSceneViewModels);

            _sceneGroup.AddItemDecoration(dividerItemDecoration);
            _sceneGroup.SetAdapter(_sceneAdapter);

            var layoutManager = new LinearLayoutManager(Activity);
            _sceneGroup.SetLayoutManager(layoutManager);

            // Reloads only when the whole SmartHomeSceneViewModels property is replaced.
            _sceneChangedEventHandler = (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.SmartHomeSceneViewModels))
                {
                    _sceneAdapter.ChangeCollection(ViewModel.SmartHomeSceneViewModels);
                }
            };

            ViewModel.PropertyChanged += _sceneChangedEventHandler;

            // The remove callback awaits RemoveElementsCommand with the items selected in the
            // adapter.
            _scenesGroupEvents = Functions.InitBasicGroupSelectingButtons(_sceneAdapter, view, async items =>
            {
                await ViewModel.RemoveElementsCommand(items);
            });
        }

        private void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.empty_list).Text = Application.Core.Resources.Resource.EmptyList;
            
            // The tooltip for the add control comes from the shared resource strings.
            Functions.ChangeTooltipText(view.FindViewById(Resource.Id.input_add_smart_home_scene),
                Application.Core.Resources.Resource.Add);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Detached here so the view model stops holding this fragment's handler after
            // destruction.
            ViewModel.PropertyChanged -= _sceneChangedEventHandler;

            Functions.OnDestroyBasicGroupSelectingButtons(_scenesGroupEvents);
        }

        public override void OnResume()
        {
            base.OnResume();

            // Redraws every row on each resume, so scene data changed while the fragment was not
            // in front is shown. The adapter exists by now because OnCreateView runs earlier in
            // the fragment lifecycle.
            _sceneAdapter.NotifyDataSetChanged();
        }
    }
}
