/*
 * Observable model of a dimmer smart device. It copies basic state, dimmer level and dimmer time
 * from the domain object and builds two UI triggers for the device. Both triggers share one
 * MultiswitchEvent created for the device node. The on/off checkbox writes into the event's Value,
 * and the range slider writes into its LowerValue and UpperValue whenever their ChangeStateAction
 * runs. The text delegates read the list items at call time, so the displayed detail follows later
 * changes. Clone rebuilds from BaseDevice and then overwrites the three values with the current
 * ones.
 */
using System.Collections.Generic;
using Application.Core.Domain.SmartDevices;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.ListModels.Wrappers;
using Application.Core.Resources;
using Application.Core.Tcl.Domain.Events.Types.Zw.Types;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class SmartDeviceDimmerObservable : SmartDeviceObservable, ISmartDeviceBasic
    {
        #region Properties

        #region Private fields

        private int _basicState;

        private int _dimmerLevel;

        private int _dimmerTime;

        #endregion

        #region Public properties

        public int BasicState
        {
            get => _basicState;
            set => SetProperty(ref _basicState, value);
        }

        public int DimmerLevel
        {
            get => _dimmerLevel;
            set => SetProperty(ref _dimmerLevel, value);
        }

        public int DimmerTime
        {
            get => _dimmerTime;
            set => SetProperty(ref _dimmerTime, value);
        }

        #endregion

        #endregion

        #region Constructors

        public SmartDeviceDimmerObservable(SmartDeviceDimmer device) : base(device)
        {
            BasicState = device.BasicState;
            DimmerLevel = device.DimmerLevel;
            DimmerTime = device.DimmerTime;
            // A single event instance backs both triggers, so a change made through either control
            // is visible through the other trigger's ZwEvent.
            var multiswitchEvent = new MultiswitchEvent(device.Node);
            // The slider is limited to 1..100 and shows a percent suffix; its label is a fixed
            // literal rather than a Resource entry.
            var multiswitchListItemModel = new RangeSliderListItemModel()
            {
                Min = 1,
                Max = 100,
                Text = "Poziom jasności",
                Sufix = "%"
            };
            // For example, a slider set to 20..80 gives LowerValue 20 and UpperValue 80.
            multiswitchListItemModel.ChangeStateAction = () =>
            {
                multiswitchEvent.LowerValue = multiswitchListItemModel.LowerValue;
                multiswitchEvent.UpperValue = multiswitchListItemModel.Value;
            };
            var switchListItemModel = new CheckableListItemModel()
            {
                Text = Resource.Active
            };
            switchListItemModel.ChangeStateAction = () =>
            {
                // Checked maps to 255 and unchecked to 0.
                multiswitchEvent.Value = (int)(switchListItemModel.Checked ? 255 : 0);
            };
            Triggers = new List<SmartDeviceTriggerObservable>()
            {
                new SmartDeviceTriggerObservable()
                {
                    // The title is the device's full display name, and the detail shows the On or
                    // Off resource for the checkbox state.
                    ListItemModel = new CheckableListItemWrapper(switchListItemModel),
                    ZwEvent = multiswitchEvent,
                    TextFunc = () => DisplayNameFull ?? "",
                    DetailTextFunc = () => (switchListItemModel.Checked ? Resource.On3 : Resource.Off2) ?? ""
                },
                new SmartDeviceTriggerObservable()
                {
                    ListItemModel = new CheckableListItemWrapper(multiswitchListItemModel),
                    ZwEvent = multiswitchEvent,
                    TextFunc = () => DisplayNameFull ?? "",
                    DetailTextFunc = () => $"Poziom jasności od {multiswitchListItemModel.LowerValue}% do {multiswitchListItemModel.Value}%"
                },
            };
        }

        #endregion
        public override object Clone()
        {
            // The constructor reads the values again from the base device, then the initializer
            // overwrites them with this instance's values, so unsaved edits survive the copy. The
            // triggers are built fresh, so the checkbox and slider states are not carried over.
            return new SmartDeviceDimmerObservable(BaseDevice as SmartDeviceDimmer)
            {
                DimmerTime = DimmerTime,
                DimmerLevel = DimmerLevel,
                BasicState = BasicState,
            };
        }
    }
}
