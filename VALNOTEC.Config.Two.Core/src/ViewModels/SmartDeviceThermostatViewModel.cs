/*
 * Shows a thermostat as a setpoint slider in the parameters group and a current-temperature label
 * in the status group. The constructor builds both items, but only the slider is placed there.
 * Initialize replaces the slider's range with the device's limits and loads the values. It then
 * attaches a ThermostatAction that the slider's change callback keeps updated. Each refresh adds
 * or removes the status label depending on the current reading, and SaveParameters writes the
 * setpoint back to the domain device.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Application.Core.DataContext;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Tcl.Domain.Actions.Types.ZWaveAction.Actions;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;


namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class SmartDeviceThermostatViewModel: SmartDeviceViewModel
    {
        private readonly SliderListItemModel _temperatureSet;
        private readonly LabelInlineListItemModel _temperatureCurrent;

        public SmartDeviceThermostatViewModel(IDataContext context, ISmartDeviceService smartDeviceService, IAppConfigurationService appConfigurationService)
            : base(context, smartDeviceService, appConfigurationService)
        {
            _temperatureSet = new SliderListItemModel {Text = Resource.TemperatureSet, Min = 0, Max = 40, SmallChange = 1, LargeChange = 5 };
            _temperatureCurrent = new LabelInlineListItemModel {Header = Resource.TemperatureCurrent, Text = "0"};
            
            InitializeGroups();
            AddActions();
        }

        private void AddActions()
        {

        }

        private void InitializeGroups()
        {
            ParametersGroup.Items.Add(_temperatureSet);
        }

        public override void Initialize(SmartDeviceObservable smartDevice)
        {
            base.Initialize(smartDevice);

            // The device's own limits replace the constructor's 0–40 range before the setpoint is
            // loaded.
            _temperatureSet.Min = ((long) (SmartDevice.BaseDevice as Application.Core.Domain.SmartDevices.SmartDeviceThermostat).TemparatureMin);
            _temperatureSet.Max = ((long) (SmartDevice.BaseDevice as Application.Core.Domain.SmartDevices.SmartDeviceThermostat).TemperatureMax);
            UpdateViewWith(smartDevice);

            // The action carries the setpoint in tenths, so a slider value of 21 gives Temperature
            // 210. It is built after UpdateViewWith, so it starts from the loaded setpoint.
            _temperatureSet.ExtraData = new ThermostatAction
            {
                Node = (byte) smartDevice.Node,
                Temperature = (int)_temperatureSet.ObservableValue * 10
            };
            // Keeps the action's Temperature in step with the slider on every state change, using
            // the same times-ten scale; the node stays as set here.
            _temperatureSet.ChangeStateAction = () => ((ThermostatAction) _temperatureSet.ExtraData).Temperature = (int)_temperatureSet.ObservableValue*10;
        }

        protected override void UpdateViewWith(SmartDeviceObservable smartDevice)
        {
            base.UpdateViewWith(smartDevice);

#pragma warning disable 0184
            if (!(smartDevice is SmartDeviceThermostatObservable smartDeviceThermostat))
                return;
#pragma warning restore 0184

            _temperatureSet.Value = (long)smartDeviceThermostat.TemperatureSet;
            // The en-US culture makes the decimal separator a point, so 21.5 shows as 21.50.
            _temperatureCurrent.Text = smartDeviceThermostat.TemperatureCurrent.ToString("F2", new CultureInfo("en-US"));

            // A negative reading hides the status row, while zero or above shows it. The Contains
            // check stops repeated refreshes from adding the row twice.
            if (smartDeviceThermostat.TemperatureCurrent >= 0)
            {
                if (!StatusOptionsGroup.Items.Contains(_temperatureCurrent))
                    StatusOptionsGroup.Items.Add(_temperatureCurrent);
            }
            else
                StatusOptionsGroup.Items.Remove(_temperatureCurrent);
        }

        protected override void SaveParameters()
        {
            base.SaveParameters();

            if (!(SmartDevice.BaseDevice is Application.Core.Domain.SmartDevices.SmartDeviceThermostat device))
                return;

            // Only the setpoint is written back; the current temperature is for display only.
            device.TemperatureSet = _temperatureSet.Value;
        }
    }
}
