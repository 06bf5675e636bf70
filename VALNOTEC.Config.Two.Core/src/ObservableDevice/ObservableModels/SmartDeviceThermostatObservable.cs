/*
 * Wraps a thermostat smart device with its current and set temperatures and builds four triggers
 * for it. Each trigger pairs an editor model (a range slider or a combo box) with an event on the
 * device's node. The model's ChangeStateAction copies the edited values into that event, and
 * DetailTextFunc renders them for display. The closures capture local models and events, so each
 * instance owns an independent set.
 */
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.ListModels.Wrappers;
using Application.Core.Resources;
using Application.Core.Tcl.Domain.Events.Types.Zw.Types;
using Application.Core.Domain.SmartDevices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class SmartDeviceThermostatObservable : SmartDeviceObservable
    {
        public double TemperatureCurrent
        {
            get { return _temperatureCurrent; }
            set { SetProperty(ref _temperatureCurrent, value); }
        }

        public double TemperatureSet
        {
            get { return _temperatureSet; }
            set { SetProperty(ref _temperatureSet, value); }
        }

        public SmartDeviceThermostatObservable(SmartDeviceThermostat device) : base(device)
        {
            TemperatureCurrent = device.TemperatureCurrent;
            TemperatureSet = device.TemperatureSet;

            // The slider's LowerValue becomes the event's LowerValue and its Value the UpperValue,
            // so the trigger covers a range rather than one point.
            var setpointListItemModel = new RangeSliderListItemModel
            {
                Min = -100,
                Max = 1000,
                Text = "Zmieniła się ustawiona temperatura na termostacie",
                Sufix = "[°C]"
            };
            var setpointEvent = new SetpointEvent(device.Node);

            // LowerValue is cast to long here and in the temperature trigger, while the battery
            // trigger assigns it without a cast.
            setpointListItemModel.ChangeStateAction = () => { setpointEvent.LowerValue = (long)setpointListItemModel.LowerValue; setpointEvent.UpperValue = setpointListItemModel.Value; };

            var temperatureListItemModel = new RangeSliderListItemModel
            {
                Min = -100,
                Max = 1000,
                Text = "Zmieniła się temperatura w czujniku temperatury (np. w termostacie)",
                Sufix = "[°C]"
            };
            var temperatureEvent = new TemperatureEvent(device.Node);

            temperatureListItemModel.ChangeStateAction = () => { temperatureEvent.LowerValue = (long)temperatureListItemModel.LowerValue; temperatureEvent.UpperValue = temperatureListItemModel.Value; };

            var batteryLevelListItemModel = new RangeSliderListItemModel
            {
                Min = 0,
                Max = 100,
                Text = "Stan baterii",
                Sufix = "[%]"
            };
            var batteryLevelEvent = new BatteryLevelEvent(device.Node);

            batteryLevelListItemModel.ChangeStateAction = () => { batteryLevelEvent.LowerValue = batteryLevelListItemModel.LowerValue; batteryLevelEvent.UpperValue = batteryLevelListItemModel.Value; };

            // The items are the boxed ThermostatModeEvent.Mode values in declaration order, so
            // SelectedItem is one of them.
            var thermostatModeListItemModel = new ComboBoxListItemModel
            {
                Text = Resource.Mode,
                ComboBoxItems = Enum.GetValues(typeof(ThermostatModeEvent.Mode)).OfType<object>().ToList()
            };
            var thermostatModeEvent = new ThermostatModeEvent(device.Node);

            // Unboxes the selected enum value to int; a selection must exist before this runs,
            // because a null SelectedItem cannot be cast.
            thermostatModeListItemModel.ChangeStateAction = () => { thermostatModeEvent.Value = (int)thermostatModeListItemModel.SelectedItem; };

            // Triggers are ordered battery, mode, temperature, then setpoint. The text functions
            // are evaluated when called, so they show the name and the editor values current at
            // that time. The setpoint trigger appends a space to the name instead of substituting
            // an empty string, which gives a single space when the name is null.
            Triggers = new List<SmartDeviceTriggerObservable> {
                new SmartDeviceTriggerObservable {ListItemModel = new CheckableListItemWrapper(batteryLevelListItemModel), ZwEvent = batteryLevelEvent, TextFunc = () => DisplayNameFull ?? "",
                    DetailTextFunc = () => { return $"Stan baterii od {batteryLevelListItemModel.LowerValue}% do {batteryLevelListItemModel.Value}%"; }},
                new SmartDeviceTriggerObservable {ListItemModel = new CheckableListItemWrapper(thermostatModeListItemModel), ZwEvent = thermostatModeEvent, TextFunc = () => DisplayNameFull ?? "",
                    DetailTextFunc = () => { return $"{Application.Core.Resources.Resource.Mode} - {thermostatModeListItemModel.SelectedItem}"; }},
                new SmartDeviceTriggerObservable {ListItemModel = new CheckableListItemWrapper(temperatureListItemModel), ZwEvent = temperatureEvent, TextFunc = () => DisplayNameFull ?? "",
                    DetailTextFunc = () => { return $"Zmieniła się temperatura w czujniku temperatury {temperatureListItemModel.LowerValue}°C do {temperatureListItemModel.Value}°C"; }},
                new SmartDeviceTriggerObservable {ListItemModel = new CheckableListItemWrapper(setpointListItemModel), ZwEvent = setpointEvent, TextFunc = () => DisplayNameFull + " ", 
                    DetailTextFunc = () => { return $"Zmieniła się ustawiona temperatura na termostacie {setpointListItemModel.LowerValue}°C do {setpointListItemModel.Value}°C"; } },
            };
        }

        /// <summary>
        /// Rebuilds from the wrapped device, so the clone gets fresh trigger models from the
        /// constructor. Only the two temperatures are carried over from this instance, replacing
        /// the values read from the device.
        /// </summary>
        public override object Clone()
        {
            return new SmartDeviceThermostatObservable(BaseDevice as SmartDeviceThermostat)
            {
                TemperatureSet = TemperatureSet,
                TemperatureCurrent = TemperatureCurrent
            };
        }


        private double _temperatureCurrent;

        private double _temperatureSet;
    }
}
