/*
 * Keeps the list of scene editors and keeps it in step with the data context's scene collection. A
 * NewConfigurationMessage disposes the current editors and builds a SmartHomeSceneViewModel for
 * each configured scene. Adding checks a shared limit of rules plus scenes against the available
 * sectors. Each removal drops the scene from the context and from the list, then moves the
 * selection to a neighbouring scene. Opening a scene sets the selection and navigates to its view
 * model. UpdateContext clears the device's scenes and has each editor append its own, in list
 * order.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Factories;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Tcl.Domain.Actions;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using VALNOTEC.Config.Two.Core.Messages.SmartHome;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.Utils;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class SmartHomeScenesViewModel : BaseViewModel, IAddRemoveModel, IListItemSelector, IContextUpdater
    {
        #region PropertyChanging

        private ObservableCollection<SmartHomeSceneViewModel> _smartHomeSceneViewModels;
        private int _selectedIndex;
        private SmartHomeSceneViewModel _selectedScene;
        private readonly IDataContext _context;

        public ObservableCollection<SmartHomeSceneViewModel> SmartHomeSceneViewModels { get => _smartHomeSceneViewModels; set => SetProperty(ref _smartHomeSceneViewModels, value); }

        /// <summary>
        /// Every assignment also copies the value into SavedIndex, even when it is unchanged.
        /// </summary>
        public int SelectedIndex { get => _selectedIndex; set { SavedIndex = value; SetProperty(ref _selectedIndex, value); } }

        public SmartHomeSceneViewModel SelectedScene { get => _selectedScene; set => SetProperty(ref _selectedScene, value); }

        public override string Title => Resource.Scenes.ToUpper();

        /// <summary>
        /// Rules and scenes share one budget; for example 3 rules and 2 scene editors give 5.
        /// </summary>
        private int _automationsCount => _context.TalrolorObservableDevice.SmartHomeConfiguration.Rules.Count + SmartHomeSceneViewModels.Count;

        /// <summary>
        /// With 5 used and 8 available sectors the counter part reads "(… 5/8)", the Automation
        /// resource coming before the numbers.
        /// </summary>
        public string HeaderText => $"{Resource.Scenes} ({Resource.Automation} {_automationsCount}/{_context.CurrentContext.Counts.SmartHomeAvailableSectors})";

        #endregion

        public bool AddedItem { get; set; }

        public bool RemovedItem { get; set; }

        public int SavedIndex { get; set; }

        public bool IsMultiList { get; set; }

        public SmartHomeScenesViewModel(IDataContext context)
        {
            _context = context;

            CreateCollections();

            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<RemoveSmartHomeSceneMessage>(RemoveScene, MvxReference.Strong));
            // This class also receives its own AutomationCollectionChangedMessage, which re-raises
            // HeaderText once more.
            _subscriptionTokens.Add(_messenger.Subscribe<AutomationCollectionChangedMessage>(RefreshContext, MvxReference.Strong));
        }

        private void RefreshContext(AutomationCollectionChangedMessage obj)
        {
            RaisePropertyChanged(() => HeaderText);
        }

        private void Initialize(NewConfigurationMessage message)
        {
            // Clear disposes the old editors and resets the selection to -1 before the rebuild.
            Clear();

            foreach (var scene in _context.TalrolorObservableDevice.SmartHomeConfiguration.Scenes)
            {
                var sceneViewModel = Mvx.IoCProvider.IoCConstruct<SmartHomeSceneViewModel>();
                // Every configured scene must be a SmartHomeSceneObservable, or the cast throws
                // InvalidCastException.
                sceneViewModel.Initialize((SmartHomeSceneObservable)scene);
                // The add is sent to the GUI thread because its collection change drives bound
                // views.
                WindowHelper.ExecuteOnGuiThread(() =>
                {
                    SmartHomeSceneViewModels.Add(sceneViewModel);
                });
            }

            // Runs the auto-selection of the first scene once the list is rebuilt.
            ViewAppearing();
        }

        private async void RemoveScene(RemoveSmartHomeSceneMessage message)
        {
            await RemoveScene(message.SmartHomeSceneViewModel);
        }

        private void Clear()
        {
            foreach (var sceneViewModel in SmartHomeSceneViewModels)
            {
                sceneViewModel.Dispose();
            }

            // A new collection is created rather than cleared, so the change handler is attached
            // to the new instance.
            CreateCollections();

            SelectedIndex = -1;
            SelectedScene = null;
        }

        private void CreateCollections()
        {
            SmartHomeSceneViewModels = new ObservableCollection<SmartHomeSceneViewModel>();
            SmartHomeSceneViewModels.CollectionChanged += SmartHomeSceneViewModels_CollectionChanged;
        }

        private void SmartHomeSceneViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any list change refreshes the header and tells other view models the automation
            // count moved.
            RaisePropertyChanged(() => SmartHomeSceneViewModels);
            RaisePropertyChanged(() => HeaderText);
            _messenger.Publish(new AutomationCollectionChangedMessage(this));
        }

        public override void ViewAppearing()
        {
            RemovedItem = true;

            // The first scene is selected only when nothing is selected, so an existing selection
            // survives the view reappearing.
            if (SmartHomeSceneViewModels.Count > 0 && SelectedIndex == -1)
            {
                SelectedIndex = 0;
                SelectedScene = SmartHomeSceneViewModels[0];
            }
        }

        public void AddSceneCommand()
        {
            // For example, with 8 sectors, 5 rules and 3 scenes, the count 8 reaches the limit, so
            // a snackbar is shown and nothing is added.
            if (_automationsCount >= _context.CurrentContext.Counts.SmartHomeAvailableSectors)
            {
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.ElementsLimitOfThisTypeHasBeenReached)));
                return;
            }

            var sceneViewModel = Mvx.IoCProvider.IoCConstruct<SmartHomeSceneViewModel>();
            // The new editor's empty scene goes into the context before the list add, so the
            // header recount already sees both.
            _context.TalrolorObservableDevice.SmartHomeConfiguration.Scenes.Add(sceneViewModel.Scene);
            SmartHomeSceneViewModels.Add(sceneViewModel);

            AddedItem = true;
            // The freshly added scene, which is last, becomes selected.
            SelectedIndex = SmartHomeSceneViewModels.Count - 1;
        }

        public async Task RemoveElementsCommand(object selectedItem)
        {
            // One dialog confirms the whole batch with its count, then each removal skips its own
            // dialog.
            var modelsCollection = ((System.Collections.IEnumerable)selectedItem).Cast<SmartHomeSceneViewModel>().ToArray();

            if (!modelsCollection.Any())
            {
                return;
            }

            var removeDialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
            if (!await _navigationService.Navigate<int, bool>(removeDialogViewModel, modelsCollection.Length))
            {
                return;
            }

            foreach (var model in modelsCollection)
            {
                await RemoveScene(model, false);
            }
        }

        private async Task<bool> RemoveScene(SmartHomeSceneViewModel smartHomeSceneViewModel, bool showRemoveDialog = true)
        {
            if (showRemoveDialog)
            {
                var removeDialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
                if (!await _navigationService.Navigate<int, bool>(removeDialogViewModel, 1))
                {
                    return false;
                }
            }
            // The index is read before removal so the selection can move to the neighbouring
            // scene.
            var index = SmartHomeSceneViewModels.IndexOf(smartHomeSceneViewModel);

            _context.TalrolorObservableDevice.SmartHomeConfiguration.Scenes.Remove(smartHomeSceneViewModel.Scene);
            SmartHomeSceneViewModels.Remove(smartHomeSceneViewModel);
            smartHomeSceneViewModel.Dispose();

            if (SmartHomeSceneViewModels.Count > 0)
            {
                // For example, removing index 2 of 3 leaves a count of 2, which equals the index,
                // so index 1 is selected. Removing index 0 keeps index 0, the scene that followed.
                if (SmartHomeSceneViewModels.Count == index)
                {
                    index -= 1;
                }

                SelectedIndex = index;
            }
            else
            {
                SelectedIndex = -1;
            }

            return true;
        }

        /// <summary>
        /// A single editor goes to the typed overload. A list with several items clears
        /// SelectedScene. A list with one item navigates without changing SelectedIndex. An empty
        /// list clears SelectedScene. Any other non-null type fails the IList cast.
        /// </summary>
        public async void SetContentCommand(object selectedItems)
        {
            if (selectedItems == null)
            {
                return;
            }

            if (selectedItems is SmartHomeSceneViewModel oneElement)
            {
                SetContentCommand(oneElement);
                return;
            }

            // Cast is lazy, so Any, Count and ElementAt each enumerate the list again.
            var viewModels = ((System.Collections.IList)selectedItems).Cast<BaseViewModel>();

            if (viewModels.Any())
            {
                if (viewModels.Count() > 1)
                {
                    SelectedScene = null;
                }
                else
                {
                    if (viewModels.ElementAt(0) is SmartHomeSceneViewModel viewModel)
                    {
                        viewModel.ViewAppearing();
                        await _navigationService.Navigate(viewModel);
                    }
                }
            }
            else
            {
                SelectedScene = null;
            }
        }

        public async void SetContentCommand(SmartHomeSceneViewModel smartHomeSceneViewModel)
        {
            // IndexOf gives -1 when the editor is not in this list.
            SelectedIndex = SmartHomeSceneViewModels.IndexOf(smartHomeSceneViewModel);
            SelectedScene = smartHomeSceneViewModel;
            smartHomeSceneViewModel.ViewAppearing();
            await _navigationService.Navigate(smartHomeSceneViewModel);
        }

        public void SelectListItem(object item)
        {
            if (item is SmartHomeSceneViewModel smartHomeScene)
            {
                SetContentCommand(smartHomeScene);
            }
        }

        public void ChangeSelectedItem(BaseViewModel viewModel)
        {
            if (viewModel is SmartHomeSceneViewModel smartHomeScene)
            {
                var index = SmartHomeSceneViewModels.IndexOf(smartHomeScene);
                SelectedIndex = index;
            }
        }

        public void UpdateContext(IDevice device, bool validates = true)
        {
            var talrolorDevice = device as ITalrolorDevice;
            if (talrolorDevice == null)
            {
                return;
            }

            // Clearing first and letting each editor append makes the device's scene list match
            // this list in order.
            talrolorDevice.SmartHomeConfiguration.Scenes.Clear();
            foreach (var sceneViewModel in _smartHomeSceneViewModels)
            {
                sceneViewModel.UpdateContext(device, validates);
            }
        }
    }
}
