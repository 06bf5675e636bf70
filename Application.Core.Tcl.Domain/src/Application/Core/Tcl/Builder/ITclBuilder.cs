/*
 * Fluent contract for assembling a Tcl script: every method except the two Build overloads returns
 * the builder so calls chain, and Build returns the accumulated text.
 */
using Application.Core.Tcl.Domain.Events;
using JetBrains.Annotations;
using System.Collections.Generic;

namespace Application.Core.Tcl.Builder
{
    public interface ITclBuilder
    {
        ITclBuilder ReactOnEvent(string zoneEvent, string tclContent);
        ITclBuilder ReactOnEvents(ICollection<Event> zoneEvents, string tclContent);
        ITclBuilder TurnOnWallplug(int node);
        ITclBuilder TurnOffWallplug(int node);
        ITclBuilder Print(string content);
        ITclBuilder GetDeviceBatteryState(int node);
        ITclBuilder WrapToCommand();
        ITclBuilder GetDeviceTemperature(int node);
        ITclBuilder SetThermostat(int node, int value);
        ITclBuilder GetThermostat(int node);
        ITclBuilder TurnOffDimmer(byte node);
        /// <summary>
        /// levelPercent may be null; the shown implementation then sends ON instead of a level.
        /// </summary>
        ITclBuilder TurnOnDimmer(byte node, [CanBeNull] int? levelPercent);
        ITclBuilder AddRawTcl(string content);
        ITclBuilder AddScene(string name, string actions);
        string Build();
        string Build(string returnValue);
    }
}
