/*
 * Edits one wireless remote controller through a user combo box and one icon combo box per button.
 * Initialize builds the button rows from the controller's stored functions and the device's
 * available functions, then fills both groups. Change actions write selections back to the
 * observable controller. While _noActions is true, SetButtonFunctions returns without writing, so
 * rows can be rebuilt quietly. ViewAppearing refreshes the user list and keeps only the output
 * functions whose outputs exist. UpdateContext then writes the user and button functions into the
 * TALROLOR memory map and snap sections. Initialize must run before ViewAppearing, Search or
 * UpdateContext, because those read RemoteController and _buttons.
 */
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Factories;
using Application.Core.Interfaces;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross.Logging;
using MvvmCross.ViewModels;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Domain;
using Application.Core.Domain.RemoteController;
using Application.Core.Models;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Application.Core.Domain.Users;
using Application.Core.DataContext;
using Application.Core.Services;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /// <summary>
    ///     Represents a view model for wireless remote controller.
    /// </summary>
    public class RemoteControllerViewModel : BaseViewModel, IOrderedViewModel<uint>, IGroupedModel, IInitializableViewModel<RemoteControllerObservable>, ISearchViewModel, IContextUpdater
    {
        /// <summary>
        ///     Holds value of <see cref="GeneralOptionsGroup"/> property.
        /// </summary>
        private GroupListItemModel _generalOptionsGroup;
        /// <summary>
        ///     Holds value of <see cref="ButtonFunctionsGroup"/> property.
        /// </summary>
        private GroupListItemModel _buttonFunctionsGroup;
        /// <summary>
        ///     Holds value of <see cref="RemoteController"/> property.
        /// </summary>
        private RemoteControllerObservable _remoteController;
        /// <summary>
        ///     Holds value of <see cref="_user"/> property.
        /// </summary>
        private readonly ComboBoxListItemModel _user;

        /// <summary>
        ///     List of button functions.
        /// </summary>
        private ComboBoxWithIconItemModel[] _buttons;

        /// <summary>
        /// Supplies the current device properties (available button functions, output counts) and
        /// the observable users and outputs read when building and refreshing the combo boxes.
        /// </summary>
        private readonly IDataContext _context;
        /// <summary>
        /// Reads and writes the TALROLOR user and button parameters in device.Config during
        /// UpdateContext.
        /// </summary>
        private readonly IMemoryMapService _memoryMapService;
        /// <summary>
        /// Placeholder that is always the first entry of the user list and is selected when the
        /// controller's user matches none of the device users.
        /// </summary>
        private readonly IUser _unassignedUserObservable;

        /// <summary>
        ///     Holds value of <see cref="NoActions"/> property.
        /// </summary>
        private bool _noActions;

        /// <summary>s
        ///     General options list group which holds <see cref="GeneralOptionsGroup"/>.
        /// </summary>
        public GroupListItemModel GeneralOptionsGroup
        {
            get
            {
                return _generalOptionsGroup;
            }
            set
            {
                SetProperty(ref _generalOptionsGroup, value);
            }
        }

        /// <summary>
        ///     Button functions list group which holds <see cref="ButtonFunctionsGroup"/>.
        /// </summary>
        public GroupListItemModel ButtonFunctionsGroup
        {
            get
            {
                return _buttonFunctionsGroup;
            }
            set
            {
                SetProperty(ref _buttonFunctionsGroup, value);
            }
        }

        /// <summary>
        ///     Represents remote controller instance.
        /// </summary>
        public RemoteControllerObservable RemoteController
        {
            get
            {
                return _remoteController;
            }
            set
            {
                SetProperty(ref _remoteController, value);
            }
        }

        /// <summary>
        ///     Provides the remote controller's title => it's user's display name.
        /// </summary>
        public override string Title
        {
            get
            {
                // Yields null when the controller's user is not a UserObservable.
                return (RemoteController.User as UserObservable)?.DisplayName;
            }
        }

        /// <summary>
        ///     Provides a key for ordering the remote controller view model.
        /// </summary>
        public uint OrderKey => RemoteController.Id;

        /// <summary>
        ///     Holds model group this view model belongs within.
        /// </summary>
        public ModelGroup Group { get; set; }
        /// <summary>
        /// this action is called when view models need to be ordered again.
        /// </summary>
        public event Action Reorder;

        /// <summary>
        /// Presents search results for the current model.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="message"></param>
        /// <param name="searchedElementGroup"></param>
        /// <summary>
        /// Builds the user selection once; Initialize adds one button row per button of the remote
        /// controller and fills the groups.
        /// </summary>
        public RemoteControllerViewModel(IDataContext context, IMemoryMapService memoryMapService)
        {
            // Only stores dependencies and builds the user row and the two group headers; the
            // button rows wait for Initialize because their count comes from the controller.
            _context = context;
            _memoryMapService = memoryMapService;
            _unassignedUserObservable = UserFactory.GetUnassignedUser();
            _generalOptionsGroup = new GroupListItemModel { Text = Resource.Details };
            _buttonFunctionsGroup = new GroupListItemModel { Text = Resource.Button };
            _user = new ComboBoxListItemModel { Text = Resource.User };
            Group = new ModelGroup { GroupId = (long)GroupType.Remote, GroupTitle = Functions.EnumDescriptionToString(GroupType.Remote) };

            // Wires the user row's change action here, so it exists before Initialize assigns
            // RemoteController; that action reads RemoteController when it fires.
            AddActions();
        }

        /// <summary>
        /// Adds both groups and a serial-number element to the search results, each labelled as
        /// "remote controller (user display name)" so hits from different controllers can be told
        /// apart.
        /// </summary>
        public void Search(BaseViewModel sender, SearchMessage message, SearchedElementsGroup searchedElementGroup)
        {
            string facetInterfaceString = (RemoteController.User as UserObservable)?.DisplayName;
            SearchAssistant.AddGroup(sender, _generalOptionsGroup, searchedElementGroup, message.SearchText, $"{Resource.RemoteController} ({facetInterfaceString})", this);

            SearchAssistant.AddGroup(sender, _buttonFunctionsGroup, searchedElementGroup, message.SearchText, $"{Resource.RemoteController} ({facetInterfaceString})", this);

            SearchAssistant.AddSearchElement(sender, Resource.Details, $"{Resource.SerialNumber}: {RemoteController.WirelessDevice.SerialNumberReadable}", searchedElementGroup, message.SearchText, $"{Resource.RemoteController} ({facetInterfaceString})", this);
        }

        /// <summary>
        ///     Initializes UI items.
        /// </summary>
        /// <param name="remoteController"></param>
        public void Initialize(RemoteControllerObservable remoteController)
        {
            RemoteController = remoteController;
            // One row per stored button function, so the row count follows the controller and not
            // the TALROLOR limit.
            _buttons = new ComboBoxWithIconItemModel[remoteController.ButtonFunctions.Length];
            // This list may be shorter than the button count; the loop below covers that case.
            var imgNames = remoteController.ButtonImageNames;

            // A copy of the device's available functions; every row gets the same elements as its
            // combo box items.
            var functions = new List<UniversalValue>(_context.CurrentContext.Properties.RemoteControlButtonFunctionsAvailable);
            // While this is true, SetButtonFunctions returns at once, so selections set during the
            // loop cannot write back to the controller.
            _noActions = true;
            for (int i = 0; i < _buttons.Length; i++)
            {
                // Rows past the end of the image list fall back to "NoneImage". For example, with
                // 4 buttons and 2 image names, buttons 3 and 4 get it.
                var imgName = i < imgNames.Count ? imgNames[i] : "NoneImage";
                _buttons[i] = new ComboBoxWithIconItemModel()
                {
                    ComboBoxItems = functions.Cast<object>().ToList(),
                    IconResourceName = imgName,
                    IsSvgImage = true
                };
                // Starts each row at Nop; the stored function replaces this only when its Value is
                // among the available functions.
                _buttons[i].SelectedItem = ButtonFunction.Nop;
                var function = remoteController.ButtonFunctions[i];
                if (UniversalValuesList.ContainsValue(function.Value, functions))
                {
                    // Selects the element from the shared items list with the same Value, so the
                    // selection is one of the combo box's own items and not the controller's
                    // object.
                    var val = functions.FirstOrDefault(e => e.Value == function.Value);
                    if (val != null)
                    {
                        _buttons[i].SelectedItem = val;
                    }
                }

                // Attached after the initial selection, so later user edits of any row rewrite all
                // button functions.
                _buttons[i].ChangeStateAction = SetButtonFunctions;
            }
            _noActions = false;

            // Needs _buttons filled, because the button group is built from it.
            InitializeGroups();

            // Fills the user combo box now, because the constructor left its item source empty.
            UpdateSelectedUser();
        }

        /// <summary>
        /// set controller button functions
        /// </summary>
        private void SetButtonFunctions()
        {
            // Set by Initialize and UpdateButtonsFunctions while they reassign selections.
            if (_noActions)
            {
                return;
            }

            // Button positions below this count are the ones UpdateContext writes into the
            // TALROLOR button parameter.
            int maxWiredButtons = TalrolorRemoteControllerButtons.MaxButtons; // Number of buttons which will be written to the TALROLOR memory map
            // For example, if MaxButtons were 4 and the controller had 6 buttons, this would be 2;
            // with fewer buttons it goes negative and is clamped to 0 below.
            int extraButtonsCount = _buttons.Length - maxWiredButtons; // Number of buttons that are unknown to the TALROLOR

            if (extraButtonsCount < 0)
            {
                extraButtonsCount = 0;
            }

            // Set extra button functions

            UniversalValue[] extraButtonFunctions = new UniversalValue[extraButtonsCount];

            // Every extra slot starts at Nop, so a null row still leaves a defined function.
            for (int i = 0; i < extraButtonsCount; i++)
            {
                extraButtonFunctions[i] = ButtonFunction.Nop;
            }

            // Set wired buttons 

            for (int i = 0; i < _buttons.Length; i++)
            {
                if (_buttons[i] != null)
                {
                    // A row with no selection counts as Nop.
                    UniversalValue buttonFunction = _buttons[i].SelectedItemObservable != null ? ((UniversalValue)_buttons[i].SelectedItemObservable) : ButtonFunction.Nop;

                    // Every button's function is stored in ButtonFunctions; buttons beyond the
                    // TALROLOR count are also copied to the extras array.
                    if (i < maxWiredButtons)
                    {
                        RemoteController.ButtonFunctions[i] = buttonFunction;
                    }
                    else
                    {
                        RemoteController.ButtonFunctions[i] = buttonFunction;
                        // Shifts the index to the extras array. For example, with a limit of 4,
                        // button index 5 goes to extras slot 1.
                        extraButtonFunctions[i - maxWiredButtons] = buttonFunction;
                    }
                }
            }

            // Update controller wireless device extra button functions

            if (RemoteController.WirelessDevice as IRemoteWithExtraButtons != null)
            {
                ((IRemoteWithExtraButtons)RemoteController.WirelessDevice).ExtraButtonsFunctions = extraButtonFunctions;
            }
        }

        /// <summary>
        /// Refreshes on each appearance, because users and outputs may have been changed in other
        /// views since Initialize.
        /// </summary>
        public override void ViewAppearing()
        {
            UpdateSelectedUser();
            UpdateButtonsFunctions();
            
        }

        /// <summary>
        ///     Updates selected user item source.
        /// </summary>
        private void UpdateSelectedUser()
        {
            // Matches by object.Equals against the device's current users; null when the
            // controller's user is not among them.
            var selectedUser = _context.ObservableDevice.Users.SingleOrDefault(e => object.Equals(e, RemoteController.User));

            // The unassigned placeholder heads the list, ahead of the device users.
            var list = new List<object> { _unassignedUserObservable };
            var sourceObservable = list.Concat(_context.ObservableDevice.Users);

            _user.ComboBoxItems = sourceObservable.ToList();

            // Selects the instance from the new items list rather than the controller's user
            // object, so the combo box finds it among its items.
            _user.SelectedItem = selectedUser != null ? ((IList<object>)_user.ComboBoxItems).SingleOrDefault(e => object.Equals(e, selectedUser)) :
                                                      _unassignedUserObservable;
        }

        /// <summary>
        /// Update Button functions source
        /// </summary>
        private void UpdateButtonsFunctions()
        {
            var funcList = _context.CurrentContext.Properties.RemoteControlButtonFunctionsAvailable;
            // Builds the 1-based output numbers: wired outputs get Id + 1, and wireless outputs
            // are numbered after them as Id + wired count + 1. For example, with 4 wired outputs,
            // wired Id 0 is 1 and wireless Id 0 is 5.
            var woIdList = _context.ObservableDevice.WirelessOutputs.Select(wo => wo.Id + _context.CurrentContext.Counts.WiredOutputs + 1).Concat(_context.ObservableDevice.WiredOutputs.Select(wo => wo.Id + 1));

            var temp = new List<object>();
            for (var i = 0; i < funcList.Count; i++)
            {
                var func = funcList[i].Name;

                // Functions not named after an output are always offered.
                if (!func.StartsWith("Out"))
                {
                    temp.Add(funcList[i]);
                }
                else
                {
                    foreach (var id in woIdList)
                    {
                        // An output function is kept only if its name is OutNOn or OutNOff for an
                        // existing output number. For example, with 4 wired outputs and wireless
                        // output Id 0, Out5On and Out5Off stay.
                        if (func == string.Format("Out{0}On", id) || func == string.Format("Out{0}Off", id))
                        {
                            temp.Add(funcList[i]);
                        }
                    }
                }
            }
            // Suppresses SetButtonFunctions while every row's items and selection are replaced.
            _noActions = true;
            for (var i = 0; i < _buttons.Length; i++)
            {
                // Read before the items are swapped, so the previous choice can be restored.
                var selecteditem = (UniversalValue)_buttons[i].SelectedItemObservable;
                _buttons[i].ComboBoxItems = temp;
                // Keeps the previous function if the filtered list still contains it; otherwise
                // the row falls back to Nop.
                _buttons[i].SelectedItem = temp.Contains(selecteditem) ? selecteditem : ButtonFunction.Nop;
            }
            _noActions = false;
        }

        /// <summary>
        /// Re-selects the controller's user without rebuilding the item list; it falls back to the
        /// placeholder when the user is no longer present.
        /// </summary>
        public void UpdateUserInfo()
        {
            // Update controller user selection
            var user = _context.ObservableDevice.Users.SingleOrDefault(e => object.Equals(e, RemoteController.User));
            _user.SelectedItem = user ?? _unassignedUserObservable;
        }
      
        /// <summary>
        ///     Adds UI action functionality.
        /// </summary>
        private void AddActions()
        {
            // A selection that is not a UserObservable, such as the placeholder, stores a fresh
            // unassigned user on the controller.
            _user.ChangeStateAction = () =>
            {
                RemoteController.User = _user.SelectedItemObservable as UserObservable ?? UserFactory.GetUnassignedUser();
            };
        }

        /// <summary>
        ///     Initializes UI items groups.
        /// </summary>
        private void InitializeGroups()
        {
            // The general group holds only the user row.
            GeneralOptionsGroup.Items = new List<ListItemModel>
            {
                _user
            };

            // Rows are added in button order, so the displayed order matches the ButtonFunctions
            // indices.
            ButtonFunctionsGroup.Items = new List<ListItemModel>();
            foreach (ComboBoxWithIconItemModel button in _buttons)
            {
                ButtonFunctionsGroup.Items.Add(button);
            }
        }

        /// <summary>
        ///     Removes the current remote controller.
        /// </summary>
        public void Remove()
        {
            // Asks the handler of RemoveDeviceMessage to remove this controller, passing
            // CloseCommand as the callback that closes this view model.
            _messenger.Publish(new RemoveDeviceMessage(this, this, async () => await CloseCommand()));
        }

        /// <summary>
        /// Updates context with current data
        /// </summary>
        /// <param name="device"></param>
        /// <param name="validates"></param>
        public void UpdateContext(Application.Core.Domain.Device.IDevice device, bool validates = true)
        {
            // Only TALROLOR devices receive remote controllers; any other device leaves the
            // context untouched.
            var dev = device as Application.Core.Domain.Device.TalrolorDevice.ITalrolorDevice;
            if (dev == null)
            {
                return;
            }

            // The controller Id selects which controller's user and button parameters are read and
            // written in the memory map.
            var btnCount = (int)RemoteController.Id;

            // Sections are rebuilt from scratch on each call, so repeated updates do not pile up
            // stale entries.
            RemoteController.SnapLSections.Clear();

            RemoteController.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.SerialNumber,
                        Functions.WirelessDeviceSerialNumberToString(RemoteController.WirelessDevice.SerialNumber, true)));

            // A UserNumber section is written only when a user is assigned.
            if (RemoteController.User.Id != UserFactory.UnassignedUserId)
            {
                RemoteController.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.UserNumber,
                    RemoteController.User.Id));
            }

            //update TALROLOR remoteController user param in map config
            var userParam = _memoryMapService.GetParam<TalrolorRemoteControllerUserNumber>(device.Config, btnCount);
            // Falls back to RemoteControllerFactory.NotAssigned when the user is not a
            // UserObservable.
            userParam.Value = (RemoteController.User as UserObservable)?.Id ?? RemoteControllerFactory.NotAssigned;
            _memoryMapService.SetParam(device.Config, userParam);

            //update TALROLOR remoteController button functions param in map config
            var buttonParam = _memoryMapService.GetParam<TalrolorRemoteControllerButtons>(device.Config, btnCount);
            // Writes at most MaxButtons functions, each cast to a byte, into the parameter.
            for (var i = 0; i < _buttons.Length && i < TalrolorRemoteControllerButtons.MaxButtons; i++)
            {
                var function = RemoteController.ButtonFunctions[i];
                buttonParam.SetValue(i, (byte)function.Value);
            }

            // Pads unused slots with Nop when the controller has fewer buttons. For example, with
            // 2 buttons and a limit of 4, slots 2 and 3 become Nop.
            for (var i = _buttons.Length; i < TalrolorRemoteControllerButtons.MaxButtons; i++)
            {
                buttonParam.SetValue(i, (byte)ButtonFunction.Nop.Value);
            }
            _memoryMapService.SetParam(device.Config, buttonParam);

            //update TALROLOR remoteController button functions in snap
            RemoteController.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.RemoteFunctionsMasked,
                buttonParam.Value));

            // Unlike the memory map, the snap gets one RemoteFunction section per button, numbered
            // from 1, including buttons beyond the TALROLOR limit.
            for (var i = 0; i < RemoteController.ButtonFunctions.Length; i++)
            {
                RemoteController.SnapLSections.Add(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.RemoteFunction,
                    i + 1, RemoteController.ButtonFunctions[i].Value));
            }

            // The sync number is sent only when the KeeLoq counter has a nonzero sync and the
            // radio type is known.
            if (RemoteController.WirelessDevice.KeeloqCounter.Sync != 0 && RemoteController.WirelessDevice.RadioType != RadioType.Undefined)
            {
                RemoteController.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.SyncNumber,
                    RemoteController.WirelessDevice.KeeloqCounter.Sync));
            }

            // The domain controller built from the observable shares the freshly built section
            // list before it is added to the device.
            var rem = RemoteControllerFactory.GetRemoteController(RemoteController);
            rem.SnapLSections = RemoteController.SnapLSections;

            dev.RemoteControllers.Add(rem);
        }
    }
}
