/*
 * Bundles settable callbacks that connection code can invoke while it runs. The Action members
 * only push values out, such as a progress integer, a step value, a device or warning strings. The
 * Func members return tasks, so the caller can await a string, a bool or an OsmDataModel from
 * whoever set them. A member left unset is null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Application.Core.Domain.Device;
using Application.Core.Utils;

namespace Application.Core.Models
{
    public class ConnectionFeedbackModel
    {
        public Action ReceivedMessageFromDevice { get; set; }

        public Action<int> ChangeProgressValue { get; set; }

        public Action<bool> IsWritingConfiguration { get; set; }

        public Action<UniversalValue> UpdateStepNumber { get; set; }

        public Action<IDevice> UpdateDeviceSteps { get; set; }

        public Func<uint, Task<string>> GetSnapCode { get; set; }

        public Func<Exception, Task<OsmDataModel>> GetOsmData { get; set; }

        public Func<Task<string>> GetOsmPassword { get; set; }

        public Func<Task<string>> GetFirmwareUpdatePassword { get; set; }

        public Func<string, IDevice, Task<bool>> CheckFirmwareVersion { get; set; }

        public Action<ICollection<string>> AddWarrnings { get; set; }
    }
}
