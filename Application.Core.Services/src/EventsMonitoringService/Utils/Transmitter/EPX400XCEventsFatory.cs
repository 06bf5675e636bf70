/*
 * Reuses EPX400EventsFactory as is, overriding only the reported device type so it identifies as
 * EPX400XC.
 */
using System;
using Application.Core.Domain.Device;

namespace Application.Core.Services.EventsMonitoringService.Utils.Transmitter
{
    public class EPX400XCEventsFatory : EPX400EventsFactory
    {
        public EPX400XCEventsFatory()
        {
        }

        public override DeviceType Type => DeviceType.EPX400XC;
    }
}
