/*
 * Input response types with codes from -1 to 31. Each member has a Description that matches its
 * trailing comment; ArmingDisarming differs from its text. Four members also carry the Delayed
 * attribute from Application.Core.Utils.Attributes, which marks them so reflection can find them
 * without a fixed list.
 */
using Application.Core.Utils.Attributes;
using System.ComponentModel;

namespace Application.Core.Domain.Inputs
{
    /// <summary>
    /// Locked is -1, so a zero-initialised field reads as Instant, not Locked.
    /// </summary>
    public enum InputResponseType
    {
        [Description("Locked")]
        Locked = -1, // "Locked"
        [Description("Instant")]
        Instant = 0, // "Instant"
        /// <summary>
        /// Delayed, InteriorDelayed, NightWithPrealarm and Entry are the four members marked
        /// [Delayed]; adding the attribute to another member puts it in that set.
        /// </summary>
        [Description("Delayed")]
        [Delayed]
        Delayed = 1, // "Delayed"
        [Description("Burglary24h")]
        Burglary24h = 2, // "Burglary24h"
        /// <summary>
        /// The member name ArmingDisarming differs from its Description text
        /// ArmingDisarmingByViolation, so Enum.Parse on that text fails, because it matches member
        /// names only.
        /// </summary>
        [Description("ArmingDisarmingByViolation")]
        ArmingDisarming = 3, // "ArmingDisarmingByViolation"
        [Description("Tamper24h")]
        Tamper24h = 4, // "Tamper24h"
        [Description("InteriorDelayed")]
        [Delayed]
        InteriorDelayed = 5, // "InteriorDelayed"
        [Description("BurglarySilent24h")]
        BurglarySilent24h = 6, // "BurglarySilent24h"
        [Description("Fire24h")]
        Fire24h = 7, // "Fire24h"
        [Description("Perimeter")]
        Perimeter = 8, // "Perimeter"
        [Description("PerimeterExit")]
        PerimeterExit = 9, // "PerimeterExit"
        [Description("Gas24h")]
        Gas24h = 10, // "Gas24h"
        [Description("WaterLeakage24h")]
        WaterLeakage24h = 11, // "WaterLeakage24h"
        [Description("Night")]
        Night = 12, // "Night"
        [Description("NightWithPrealarm")]
        [Delayed]
        NightWithPrealarm = 13, // "NightWithPrealarm"
        [Description("ArmingDisarmingByStateChange")]
        ArmingDisarmingByStateChange = 14, // "ArmingDisarmingByStateChange"
        [Description("AccessSecurityArming")]
        AccessSecurityArming = 15, // "AccessSecurityArming"
        [Description("AuxFastResponse")]
        AuxFastResponse = 16, // "AuxFastResponse"
        [Description("Auxiliary")]
        Auxiliary = 17, // "Auxiliary"
        [Description("Chime")]
        Chime = 18, // "Chime"
        [Description("Default")]
        Default = 19, // "Default"
        [Description("Emergency")]
        Emergency = 20, // "Emergency"
        [Description("Entry")]
        [Delayed]
        Entry = 21, // "Entry"
        [Description("Exit")]
        Exit = 22, // "Exit"
        [Description("ExitFault")]
        ExitFault = 23, // "ExitFault"
        [Description("InAlwaysFollower")]
        InAlwaysFollower = 24, // "InAlwaysFollower"
        [Description("InAway")]
        InAway = 25, // "InAway"
        [Description("InStay")]
        InStay = 26, // "InStay"
        [Description("PanelTamper")]
        PanelTamper = 27, // "PanelTamper"
        [Description("RecoveryAmbulance")]
        RecoveryAmbulance = 28, // "RecoveryAmbulance"
        [Description("RecoveryFire")]
        RecoveryFire = 29, // "RecoveryFire"
        [Description("RecoveryPolice")]
        RecoveryPolice = 30, // "RecoveryPolice"
        [Description("Soft")]
        Soft = 31, // "Soft"
    }
}
