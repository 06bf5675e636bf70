namespace Application.Core.Domain.MonitoringEvent
{
    //Typ wiadomości dla stanu centrali
    public enum MonitoringStateCategory
    {
        /// <summary>
        /// Category codes 0 to 2.
        /// </summary>
        General = 0,
        PSTN = 1,
        InHas = 2
    }
}
