/*
 * Modem model codes; 5 to 7 have no member, so casting them gives an unnamed value, not Unknown.
 */
namespace Application.Core.Domain.Device
{
    public enum DeviceModem
    {
        Unknown = 0,
        SIMCOM_SIM300C = 1, // cellular
        SIEMENS_MC55I = 2, // cellular
        WAVECOM_Q2686 = 3, // cellular
        TIBBO_EM203A = 4, // cellular
        ESPRESSIF_MODEM = 8, // wifi
    }
}
