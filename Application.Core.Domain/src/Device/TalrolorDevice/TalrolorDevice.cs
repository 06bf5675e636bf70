/*
 * Base for the Talrolor panel models. It holds the configurable items of a panel, starts them as
 * empty collections, and converts output ids into display names and numbers using the Counts that
 * each model's constructor sets.
 */
using System.Collections;
using System.Collections.Generic;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Users;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.SmartTag;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.Partitions;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.Resources;
using Application.Core.Tcl.Domain.Configuration;

namespace Application.Core.Domain.Device.TalrolorDevice
{
    public abstract class TalrolorDevice : Device, ITalrolorDevice, IOutputFormattingDevice
    {
        #region Device items

        public ICollection<WirelessInput> WirelessInputs { get; set; }

        public ICollection<SmartTag.SmartTag> SmartTags { get; set; }

        public ICollection<RemoteController.RemoteController> RemoteControllers { get; set; }

        public ICollection<WirelessOutput> WirelessOutputs { get; set; }

        public uint? SerialNumber { get; set; }

        public ICollection<SmartDevice> SmartDevices { get; set; }

        public ICollection<User> Users { get; set; }

        public ICollection<TalrolorPartition> Partitions { get; set; }

        public TalrolorMonitoringEvents MonitoringEvents { get; set; }

        public SmartHomeConfiguration SmartHomeConfiguration { get; set; }

        #endregion Device items

        /// <summary>
        /// The collections start empty, so model constructors only assign Counts and Properties.
        /// This runs before the derived constructor, so a model's own Supported value replaces the
        /// false set here.
        /// </summary>
        protected TalrolorDevice()
        {
            Supported = false;

            Users = new List<User>();
            Partitions = new List<TalrolorPartition>();

            SmartHomeConfiguration = new SmartHomeConfiguration();

            SmartTags = new List<SmartTag.SmartTag>();
            WirelessInputs = new List<WirelessInput>();
            RemoteControllers = new List<RemoteController.RemoteController>();
            WirelessOutputs = new List<WirelessOutput>();
            SmartDevices = new List<SmartDevice>();

            MonitoringEvents = new TalrolorMonitoringEvents();
        }

        public virtual string FormatOutputName(IOutput output)
        {
            // A null output is treated as id 0, giving OUT1; id 2 gives OUT3. The label fills the
            // first placeholder of the resource template.
            return string.Format(Resource.OutputDefaultNameTemplate, $"OUT{(output?.Id ?? 0) + 1}");
        }

        /// <summary>
        /// Translate zero-based WirelessOutput id to 1-based WirelessOutput number
        /// </summary>
        /// <param name="outputId">WirelessOutput id</param>
        /// <returns>1-based WirelessOutput number</returns>
        public int WirelessOutputIdToNumber(int outputId)
        {
            // Example with 3 wired and 3 wireless outputs: id 0 gives 4 and id 2 gives 6, while id
            // 3 or -1 gives 0. With no wireless outputs, every id gives 0.
            if (outputId < 0 || outputId >= Counts.WirelessOutputs)
                return 0;

            // Wired outputs come first
            return outputId + Counts.WiredOutputs + 1;
        }

        /// <summary>
        /// Translate 1-based WirelessOutput number to zero-based id
        /// </summary>
        /// <param name="outputNumber">1-based WirelessOutput number</param>
        /// <returns>WirelessOutput Id</returns>
        public int WirelessOutputNumberToId(int outputNumber)
        {
            // With 3 wired and 3 wireless outputs, numbers 4 to 6 give ids 0 to 2. The wired
            // numbers 1 to 3, and any number above 6, give 0.
            if (outputNumber <= Counts.WiredOutputs || outputNumber > Counts.WiredOutputs + Counts.WirelessOutputs)
                return 0;

            return outputNumber - Counts.WiredOutputs - 1;
        }
    }
}
