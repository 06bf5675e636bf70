using System.ComponentModel;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    /// <summary>
    /// Każdy typ strefy powoduje, że używany jest inny typ <see cref="Inputs.InputMode"/>
    /// </summary>
    public enum ZoneStatusZoneMode
    {
        /// <summary>
        /// Implicit order 0 to 9 differs from InputMode codes, so convert by member and never by
        /// number.
        /// </summary>
        [Description("NC")]  NC,
        [Description("NO")]  NO,
        [Description("EOL_NC")] EOL_NC,
        [Description("EOL_NO")] EOL_NO,
        [Description("DEOL_NC")] DEOL_NC,
        [Description("DEOL_NO")] DEOL_NO,
        /// <summary>
        /// TEOL_A and TEOL_B share one Description, so a description alone cannot tell them apart.
        /// </summary>
        [Description("TEOL")] TEOL_A,
        [Description("TEOL")] TEOL_B,
        [Description("Wireless")] Wireless, // Model punktu pomiarowego. Występuje w sytuacji, gdy system
                                // nie zna modelu czujnika - wtedy nie może określić długości charakterystyki
                                // strefy. Pojawia się to w zapytaniach z softu OSM dla systemu AG.
        [Description("Unused2")] Unused, // Punkt pomiarowy nie będący strefą (jeżeli wystąpi
                                 // problem techniczny uniemożliwiający wyznaczenie typu strefy).
        [Description("TwoWireSmoke")] TwoWireSmoke,
        [Description("OneWireSmoke")] OneWireSmoke,
        [Description("WaterFlow")] WaterFlow,
        [Description("EOL_1K")] EOL_1K,
        [Description("EOL_2K")] EOL_2K,
        [Description("EOL_4K7")] EOL_4K7,
        [Description("BlindSpotIR")] BlindSpotIR,
        [Description("Transmitter")] Transmitter,
    }
}
