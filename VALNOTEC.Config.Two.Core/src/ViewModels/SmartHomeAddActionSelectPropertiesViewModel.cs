/*
 * Lets the user pick options of one smart device and turns that choice into a single action, which
 * is returned to the dialog that opened it. Prepare wraps the device's ordinary and advanced
 * parameter items in checkable wrappers that the view binds to. AddCommand then reads the checked
 * wrappers and closes with a new action observable tied to the device. Prepare must run before
 * AddCommand, because AddCommand reads the device and both lists that Prepare sets.
 */
namespace VALNOTEC.Config.Two.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using Application.Core.MvvmApp.Models.ListModels;
    using Application.Core.MvvmApp.Models.ListModels.Wrappers;
    using Application.Core.MvvmApp.ViewModels;
    using Application.Core.Services;
    using Application.Core.Tcl.Domain.Actions;
    using Application.Core.Utils.Attributes;
    using Application.Core.Resources;
    using MvvmCross.Core;
    using MvvmCross.Localization;
    using ObservableDevice.ObservableModels;
    using System.Linq;
    using Action = Application.Core.Tcl.Domain.Actions.Action;

    public class SmartHomeAddActionSelectPropertiesViewModel : BaseDialogViewModel<SmartDeviceViewModel, SmartHomeActionObservable>
    {
        #region Fildes

        private string _addButtonText;
        private IList<CheckableListItemWrapper> _parametersGroup;
        private IList<CheckableListItemWrapper> _advancedParametersGroup;
        private SmartDeviceViewModel _smartDeviceViewModel;
        private readonly ISmartHomeService _smartHomeService;

        #endregion

        #region Properties

        public string AddButtonText
        {
            get => _addButtonText;
            set => SetProperty(ref _addButtonText, value);
        }

        public IList<CheckableListItemWrapper> ParametersGroup
        {
            get => _parametersGroup;
            set => SetProperty(ref _parametersGroup, value);
        }

        public IList<CheckableListItemWrapper> AdvancedParametersGroup
        {
            get => _advancedParametersGroup;
            set => SetProperty(ref _advancedParametersGroup, value);
        }

        /// <summary>
        /// Before Prepare the device field is null, so the null-conditional yields null and the
        /// title ends with the separator alone.
        /// </summary>
        public override string Title => Resource.AddingActions + " - " + _smartDeviceViewModel?.SmartDevice.DisplayNameFull;
        #endregion
        #region Constructors

        public SmartHomeAddActionSelectPropertiesViewModel(ISmartHomeService smartHomeService)
        {
            _smartHomeService = smartHomeService;
            AddButtonText = Resource.Add;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Replaces both lists with new ones, so a repeated call drops earlier wrappers along with
        /// their checked state.
        /// </summary>
        public override void Prepare(SmartDeviceViewModel smartDevice)
        {
            _smartDeviceViewModel = smartDevice;

            ParametersGroup = new List<CheckableListItemWrapper>();
            foreach (var item in smartDevice.ParametersGroup.Items)
            {
                var checkableListItemWrapper = new CheckableListItemWrapper(item);
                ParametersGroup.Add(checkableListItemWrapper);
            }

            AdvancedParametersGroup = new List<CheckableListItemWrapper>();
            foreach (var item in smartDevice.AdvancedOptionsGroup.Items)
            {
                var checkableListItemWrapper = new CheckableListItemWrapper(item);
                AdvancedParametersGroup.Add(checkableListItemWrapper);
            }
        }

        public async void AddCommand()
        {
            var newAction = new SmartHomeActionObservable()
            {
                SmartDevice = _smartDeviceViewModel.SmartDevice
            };

            // Ordinary parameters come before advanced ones, and each checked item with an action
            // overwrites Name and Action. When several are checked, the last one in this order
            // wins. With none checked, only SmartDevice is assigned.
            foreach (var item in ParametersGroup.Concat(AdvancedParametersGroup))
            {
                SetProperties(item, newAction);
            }

            // The new action is the dialog's result and goes back to the caller awaiting this
            // dialog.
            await CloseCommand(newAction);
        }

        /// <summary>
        /// Skips unchecked items and items whose ExtraData holds no action. Otherwise it copies the
        /// action, and the service's text for it, onto the result.
        /// </summary>
        private void SetProperties(CheckableListItemWrapper listItem, SmartHomeActionObservable actionObservable)
        {
            if (!listItem.IsSelected)
                return;

            var action = (Action) listItem.ListItem.ExtraData;
            if (action == null)
                return;

            actionObservable.Name = _smartHomeService.GetActionText(action);
            actionObservable.Action = action;
        }
        #endregion
    }
}
