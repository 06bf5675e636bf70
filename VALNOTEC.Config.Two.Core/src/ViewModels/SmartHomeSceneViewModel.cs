/*
 * Edits one smart-home scene through a name field and an observable list of action wrappers.
 * Initialize copies a scene's name and actions in, giving each action display text from the
 * smart-home service and, for Z-Wave actions, the device whose node matches. New actions arrive by
 * AddSmartActionMessage, accepted only from the add-action view model this instance opened.
 * RunSceneCommand sends the current actions to the connection service for a test run.
 * UpdateContext writes the scene back into a device's configuration as a new domain scene.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Tcl.Domain.Actions;
using Application.Core.Tcl.Domain.Actions.Types.ZWaveAction;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class SmartHomeSceneViewModel : BaseViewModel, IContextUpdater
    {
        private GroupListItemModel _generalOptionsGroup = new GroupListItemModel { Text = Resource.Details };
        private ObservableCollection<SmartHomeActionObservable> _actions;
        private readonly TextListItemModel _name;
        private SmartHomeSceneObservable _scene;
        private int _selectedActionIndex;
        private readonly IConnectionService _connectionService;
        private readonly ISmartHomeService _smartHomeService;
        private SmartHomeAddActionViewModel _smartHomeAddActionViewModel;
        private readonly Application.Core.DataContext.IDataContext _context;

        public GroupListItemModel GeneralOptionsGroup { get => _generalOptionsGroup; set => SetProperty(ref _generalOptionsGroup, value); }

        public ObservableCollection<SmartHomeActionObservable> Actions
        {
            get => _actions;
            set => SetProperty(ref _actions, value);
        }

        public SmartHomeSceneObservable Scene { get => _scene; set => SetProperty(ref _scene, value); }

        public int SelectedActionIndex { get => _selectedActionIndex; set => SetProperty(ref _selectedActionIndex, value); }

        public string ActionHeader => Resource.Actions;

        public override string Title => Scene.Name;

        public SmartHomeSceneViewModel(
            IConnectionService connectionService,
            ISmartHomeService smartHomeService,
            Application.Core.DataContext.IDataContext context)
        {
            // The name entry is limited to 31 characters; its edits reach Scene.Name through the
            // callback set in AddActions.
            _name = new TextListItemModel(maxLength: 31) { Text = Resource.Name, Hint = Resource.EnterName };
            _connectionService = connectionService;
            _smartHomeService = smartHomeService;
            _context = context;

            // AddActions can run before Scene is assigned because the callback reads Scene only
            // when it is invoked.
            InitializeGroups();
            AddActions();

            Scene = new SmartHomeSceneObservable();
            Actions = new ObservableCollection<SmartHomeActionObservable>();
            // Every add or remove re-raises the Actions and ActionHeader notifications.
            Actions.CollectionChanged += Actions_CollectionChanged;

            // Every open scene view model receives every AddSmartActionMessage, so AddAction
            // filters by sender.
            _subscriptionTokens.Add(_messenger.Subscribe<AddSmartActionMessage>(AddAction, MvxReference.Strong));
        }

        public void Remove()
        {
            // The message carries this instance and a callback that closes the view; the
            // subscriber decides whether to remove and close.
            base._messenger.Publish(new RemoveSmartHomeSceneMessage(this, new System.Action(async () => { await CloseCommand(); })));
        }

        private void Actions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(() => Actions);
            RaisePropertyChanged(() => ActionHeader);
        }

        public async void AddActionCommand()
        {
            // Kept so AddAction can match incoming messages to the dialog this instance opened, by
            // reference.
            _smartHomeAddActionViewModel = Mvx.IoCProvider.IoCConstruct<SmartHomeAddActionViewModel>();
            await _navigationService.Navigate<int>(_smartHomeAddActionViewModel);
        }

        private void AddAction(AddSmartActionMessage message)
        {
            // Messages from another scene's add-action dialog are ignored, so actions never land
            // in the wrong scene.
            if (message.Sender != _smartHomeAddActionViewModel)
            {
                return;
            }

            foreach (var action in message.Actions)
            {
                Actions.Add(action);
            }
        }

        /// <summary>
        /// Actions are appended without clearing, so this is meant to run once on a freshly
        /// constructed instance.
        /// </summary>
        public void Initialize(SmartHomeSceneObservable scene)
        {
            Scene = scene;
            _name.Value = scene.Name;
            InitializeActions(scene);
        }

        private void InitializeActions(SmartHomeSceneObservable scene)
        {
            // A scene without an action list leaves Actions empty.
            if (scene.Actions == null)
            {
                return;
            }

            foreach (var action in scene.Actions)
            {
                SmartHomeActionObservable smartHomeActionObservable = new SmartHomeActionObservable
                {
                    Name = _smartHomeService.GetActionText(action),
                    Action = action,
                };
                if (action is ZWaveAction zWaveAction)
                {
                    // The device is null when there is no observable device or no device has the
                    // node; SingleOrDefault throws if two devices share it.
                    smartHomeActionObservable.SmartDevice = _context.TalrolorObservableDevice?.SmartDevices.SingleOrDefault(e => e.Node == zWaveAction.Node);
                }
                Actions.Add(smartHomeActionObservable);
            }
        }

        public void RemoveActionsCommand(object selectedItems)
        {
            // ToArray snapshots the selection first, so the loop does not enumerate it while
            // removals may alter it.
            foreach (var action in ((System.Collections.IEnumerable)selectedItems).Cast<SmartHomeActionObservable>().ToArray())
            {
                Actions.Remove(action);
            }
        }

        private void AddActions()
        {
            _name.ChangeStateAction = () =>
            {
                Scene.Name = _name.Value;
            };
        }

        private void InitializeGroups()
        {
            GeneralOptionsGroup.Items = new System.Collections.Generic.List<ListItemModel>
            {
                _name,
            };
        }

        public void RunSceneCommand()
        {
            try
            {
                // Select is deferred, so the actions are read when the connection service
                // enumerates them.
                var actions = Actions.Select(a => a.Action);
                _connectionService.TestSmartHomeScene(Scene.Name, actions);
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so the command never throws to the view.
                _logger.Error($"Cannot run scene {e}");
            }
        }

        public void UpdateContext(IDevice device, bool validates = true)
        {
            // Devices that are not ITalrolorDevice are left untouched.
            var talrolorDevice = device as ITalrolorDevice;
            if (talrolorDevice == null)
            {
                return;
            }

            // The Select stays lazy over the live Actions collection, so later edits show in the
            // stored scene when it is enumerated.
            var newScene = new Application.Core.Tcl.Domain.Scenes.Scene
            {
                Name = Scene.Name,
                Actions = Actions.Select(a => a.Action),
            };
            // The scene is appended, not replaced; the caller clears the device's scene list
            // first, as SmartHomeScenesViewModel.UpdateContext does.
            talrolorDevice.SmartHomeConfiguration.Scenes.Add(newScene);
        }
    }
}
