/*
 * Lists the functions an output can be given. Each has an explicit integer value, and most carry a
 * Description attribute with a text key. Values run without gaps from -1 to 20. Casting a stored
 * number outside that range gives an unnamed enum value rather than an error.
 */
using System.ComponentModel;

namespace Application.Core.Domain.Outputs
{
    public enum OutputType
    {
        /// <summary>
        /// Remote is the only negative member, and its description text differs from its member
        /// name.
        /// </summary>
        [Description("Remote2")]
        Remote = -1,
        [Description("Unused")]
        Unused = 0,
        [Description("Alarm")]
        Alarm = 1,
        [Description("ArmedStatus")]
        ArmedStatus = 2,
        [Description("PowerSupplyFault")]
        PowerSupplyFault = 3,
        [Description("CommunicationLoss")]
        CommunicationLoss = 4,
        [Description("GsmJammingIndicator")]
        GsmJammingIndicator = 5,
        [Description("Chirp")]
        Chirp = 6,
        [Description("AlarmAndChirp")]
        AlarmAndChirp = 7,
        /// <summary>
        /// PulseMode, StatusMode and FaultMode are the only members without a Description
        /// attribute.
        /// </summary>
        PulseMode = 8,
        StatusMode = 9,
        FaultMode = 10,
        [Description("Disarm")]
        Disarm = 11,
        [Description("Fault")]
        Fault = 12,
        [Description("Fire")]
        Fire = 13,
        [Description("Suspend")]
        Suspend = 14,
        [Description("Thermostat")]
        Thermostat = 15,
        [Description("Alert")]
        Alert = 16,
        [Description("Warning")]
        Warning = 17,
        [Description("Evacuate")]
        Evacuate = 18,
        [Description("MultipleEvacuate")]
        MultipleEvacuate = 19,
        [Description("DryContact")]
        DryContact = 20,
    }
}
