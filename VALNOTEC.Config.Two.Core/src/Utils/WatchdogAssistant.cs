/*
 * Copies watchdog settings into three list controls and back. SetWatchdogControls fills the
 * controls without triggering the timeout control's change handler. GetWatchdogParams builds a new
 * settings object from the controls. A stored timeout of 0 means the watchdog is off, and both
 * directions keep that rule, so values round-trip.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.MemoryMap.Params.ParamTypes.CustomParams;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.Utils;
using System;

namespace VALNOTEC.Config.Two.Core.Utils
{
    public static class WatchdogAssistant
    {
        public static void SetWatchdogControls<TTimeoutParam, TOptionsParam>(this CheckableListItemModel watchdogActiveControl, ComboBoxTimeItemModel watchdogTimeoutControl, CheckableListItemModel watchdogResetDeviceControl, 
            WatchdogSettingsParam<TTimeoutParam,TOptionsParam> watchdogSettings)
            where TTimeoutParam : DwordParam
            where TOptionsParam : WatchdogOptionsParam
        {
            // Detaches the change handler while the value is loaded and restores it at the end, so
            // this programmatic load does not act as a user edit. If LoadValueFrom throws, the
            // handler stays detached.
            var handler = watchdogTimeoutControl.ChangeStateAction;
            watchdogTimeoutControl.ChangeStateAction = null;
            var timeoutMs = watchdogSettings.Timeout.Value;
            watchdogActiveControl.Checked = timeoutMs != 0;
            // A disabled watchdog shows the default timeout, so switching it on starts from a
            // usable value instead of zero.
            if (timeoutMs == 0)
            {
                timeoutMs = watchdogSettings.DefaultTimeout;
            }
            watchdogTimeoutControl.LoadValueFrom(timeoutMs.TenMilisecondsToMinutes(), true);
            watchdogResetDeviceControl.Checked = watchdogSettings.Options.IsDeviceReset;
            watchdogTimeoutControl.ChangeStateAction = handler;
        }

        public static WatchdogSettingsParam<TTimeoutParam, TOptionsParam> GetWatchdogParams<TWatchdogSettingsParam, TTimeoutParam, TOptionsParam>(WatchdogType watchdogType, CheckableListItemModel watchdogActiveControl, ComboBoxTimeItemModel watchdogTimeoutControl, CheckableListItemModel watchdogResetDeviceControl) 
            where TWatchdogSettingsParam : WatchdogSettingsParam<TTimeoutParam, TOptionsParam>
            where TTimeoutParam : DwordParam
            where TOptionsParam : WatchdogOptionsParam
        {
            // TWatchdogSettingsParam needs a public constructor that takes a WatchdogType;
            // otherwise Activator throws MissingMethodException at run time.
            var result = (TWatchdogSettingsParam)Activator.CreateInstance(typeof(TWatchdogSettingsParam), watchdogType);
            var timeoutValueInMinutes = watchdogTimeoutControl.SelectedValueInCustomValueType.Value;
            // An unchecked active control writes 0, which SetWatchdogControls reads back as
            // disabled.
            var timeoutMs = watchdogActiveControl.Checked ? timeoutValueInMinutes.MinutesToTenMiliseconds() : 0;
            result.Timeout.Value = (uint)timeoutMs;
            // The submodule-reset and device-reset flags are always set to opposite values, both
            // taken from CheckedObservable rather than Checked.
            result.Options.IsSubmoduleReset = !watchdogResetDeviceControl.CheckedObservable;
            result.Options.IsDeviceReset = watchdogResetDeviceControl.CheckedObservable;

            return result;
        }
    }
}
