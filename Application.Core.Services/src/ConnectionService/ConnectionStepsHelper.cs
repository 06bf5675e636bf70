/*
 * Builds the ordered list of progress steps for a connection task, chosen by task type and by
 * channel (Snap or OSM), with some steps kept or dropped by what the device supports.
 * GetConnectionSteps switches on the task type, and each case calls the local AddStep once per
 * step in display order. AddStep first checks a static condition fixed by channel or device. It
 * then checks an optional per-device predicate, which it also stores on the item as its Visible
 * test. A task type with no case returns an empty ConnectionSteps.
 */
using System;
using Application.Core.Domain.Device;
using Application.Core.Models;
using Application.Core.Utils;


namespace Application.Core.Services.ConnectionService 
{
    public static class ConnectionStepsHelper
    {
        /// <summary>
        /// Transport the steps are built for; several steps exist only when this is Snap.
        /// </summary>
        public enum ConnectionChannel
        {
            Snap,
            OSM
        }

        public static ConnectionSteps GetConnectionSteps(ConnectionChannel channel, ConnectionTaskType taskType, IDevice device)
        {
            var steps = new ConnectionSteps();

            // A false static condition always drops the step. A dynamic predicate is kept on the
            // item as Visible, but it only decides inclusion when a device is passed; with a null
            // device the step is added anyway. Example: ReadingUsers for a device without Users
            // support is left out, while with device null it is added and keeps the predicate.
            Action<UniversalValue, bool, Func<IDevice, bool>> AddStep = (step, conditionStatic, conditionDynamic) =>
            {
                var stepItem = new ConnectionStepItem(step);
                if (conditionStatic)
                {
                    var add = true;
                    if (conditionDynamic != null)
                    {
                        stepItem.Visible = conditionDynamic;
                        if (device != null)
                        {
                            add = conditionDynamic(device);
                        }
                    }
                    if(add)
                        steps.Add(stepItem);
                }
            };

            switch (taskType)
            {
                case ConnectionTaskType.ReadConfig:
                    AddStep(ConnectionStep.Connecting, true, null);
                    AddStep(ConnectionStep.ReadingConfiguration, true, null);
                    // Reading devices is listed only for devices that support wireless devices.
                    AddStep(ConnectionStep.ReadingDevices, true, d => d.Properties.Support.AnyWirelessDevices);
                    AddStep(ConnectionStep.ReadingUsers, true, d => d.Properties.Support.Users);
                    // Needs both the Snap channel and device support for smart home configuration.
                    AddStep(ConnectionStep.ReadingSmartHomeConfiguration, channel == ConnectionChannel.Snap, d => d.Properties.Support.SmartHomeConfiguration);
                    break;

                case ConnectionTaskType.WriteConfig:
                    AddStep(ConnectionStep.Connecting, true, null);
                    // Setting the date and time is a Snap-only step.
                    AddStep(ConnectionStep.WritingDateTime, channel == ConnectionChannel.Snap, null);
                    AddStep(ConnectionStep.ReadingConfiguration, true, null);
                    // Unlike ReadConfig, this case dereferences device directly, so WriteConfig
                    // requires a non-null device. The step label is taken from the device.
                    AddStep(ConnectionStep.WritingDevices.Label((ConnectionStep.GetStepWriteDevicesName(device))), device.Properties.Support.AnyWirelessDevices, null);
                    // User-related writing needs the Snap channel and device support for users.
                    AddStep(ConnectionStep.WritingUserRelated.Label(ConnectionStep.GetStepWriteUserRelatedName(device)), (channel == ConnectionChannel.Snap) && device.Properties.Support.Users, null);
                    AddStep(ConnectionStep.WritingSmartHomeConfiguration, channel == ConnectionChannel.Snap, null);
                    AddStep(ConnectionStep.WritingConfiguration, true, null);
                    break;

                case ConnectionTaskType.UpdateFirmware:
                    AddStep(ConnectionStep.Connecting, true, null);
                    AddStep(ConnectionStep.SendingFirmware, true, null);
                    // Over OSM a firmware update lists only connecting and sending.
                    AddStep(ConnectionStep.SwappingFirmware, channel == ConnectionChannel.Snap, null);
                    break;

                case ConnectionTaskType.EventHistory:
                    AddStep(ConnectionStep.Connecting, true, null);
                    AddStep(ConnectionStep.ReadingEventHistory, true, null);
                    break;

                case ConnectionTaskType.DetectDevice:
                    // DetectDevice and RestoreDefault yield an empty list over OSM, because every
                    // step is Snap-only.
                    AddStep(ConnectionStep.Connecting, channel == ConnectionChannel.Snap, null);
                    AddStep(ConnectionStep.DetectingDevice, channel == ConnectionChannel.Snap, null);
                    break;

                case ConnectionTaskType.RestoreDefault:
                    AddStep(ConnectionStep.Connecting, channel == ConnectionChannel.Snap, null);
                    AddStep(ConnectionStep.WritingConfiguration, channel == ConnectionChannel.Snap, null);
                    break;

                case ConnectionTaskType.ReadSingleSmart:
                    AddStep(ConnectionStep.Connecting, true, null);
                    AddStep(ConnectionStep.ReadingSmartDevice, true, null);
                    break;

                case ConnectionTaskType.WriteSingleSmart:
                    AddStep(ConnectionStep.Connecting, true, null);
                    AddStep(ConnectionStep.WritingSmartDevice, true, null);
                    break;

                case ConnectionTaskType.PairUnpairSmart:
                    AddStep(ConnectionStep.Connecting, true, null);
                    AddStep(ConnectionStep.SwitchingPanelMode, true, null);
                    AddStep(ConnectionStep.DetectingDevice, true, null);
                    break;

                case ConnectionTaskType.RemoveDevices:
                    AddStep(ConnectionStep.Connecting, true, null);
                    AddStep(ConnectionStep.RemovingDevices, true, null);
                    break;

                case ConnectionTaskType.RefreshSmart:
                    AddStep(ConnectionStep.Connecting, true, null);
                    AddStep(ConnectionStep.ReadingDevices, true, null);
                    break;
            }
            // Steps keep the order in which AddStep was called.
            return steps;
        }
    }
}
