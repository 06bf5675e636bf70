/*
 * Wraps a wall plug smart device with its basic state and two triggers: an on/off switch and a
 * power-draw range. Each trigger's ChangeStateAction copies the editor's value into its event on
 * the device's node, and DetailTextFunc formats that value for the list.
 */
using Application.Core.Domain.SmartDevices;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.ListModels.Wrappers;
using Application.Core.Resources;
using Application.Core.Tcl.Domain.Events.Types.Zw.Types;
using System.Collections.Generic;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class SmartDeviceWallplugObservable : SmartDeviceObservable, ISmartDeviceBasic
    {
        public int BasicState
        {
            get { return _basicState; }
            set { SetProperty(ref _basicState, value); }
        }

        public SmartDeviceWallplugObservable(SmartDeviceWallplug device) : base(device)
        {
            BasicState = device.BasicState;

            var activeListItemModel = new CheckableListItemModel
            {
                Text = Resource.Active
            };

            var activeEvent = new SwitchEvent(device.Node);

            // Checked maps to 0xFF and unchecked to 0x00 in the switch event.
            activeListItemModel.ChangeStateAction = () => { activeEvent.Value = activeListItemModel.Checked ? 0xFF : 0x00; };

            var powerListItemModel = new RangeSliderListItemModel
            {
                Min = 0,
                Max = 1000,
                Text = "Pobór mocy",
                Sufix = "[dW]"
            };
            var powerEvent = new PowerLevelEvent(device.Node);

            // The lower handle and the value become the event's lower and upper bounds, e.g. 100
            // and 500 for a 100–500 setting.
            powerListItemModel.ChangeStateAction = () => { powerEvent.LowerValue = powerListItemModel.LowerValue; powerEvent.UpperValue = powerListItemModel.Value; };

            Triggers = new List<SmartDeviceTriggerObservable> {
                new SmartDeviceTriggerObservable {ListItemModel = new CheckableListItemWrapper(activeListItemModel), ZwEvent = activeEvent, TextFunc = () => DisplayNameFull ?? "",
                    DetailTextFunc = () => $"{ (activeListItemModel.Checked ? Resource.On3 : Resource.Off2) }" ?? ""},
                new SmartDeviceTriggerObservable {ListItemModel = new CheckableListItemWrapper(powerListItemModel), ZwEvent = powerEvent, TextFunc = () => DisplayNameFull ?? "",
                    DetailTextFunc = () => { return $"Pobór mocy od {powerListItemModel.LowerValue}dW do {powerListItemModel.Value}dW"; }},
            };
        }

        /// <summary>
        /// Only BasicState is copied; the trigger models are rebuilt fresh by the constructor.
        /// </summary>
        public override object Clone()
        {
            return new SmartDeviceWallplugObservable(BaseDevice as SmartDeviceWallplug)
            {
                BasicState = BasicState
            };
        }


        private int _basicState;
    }
}
