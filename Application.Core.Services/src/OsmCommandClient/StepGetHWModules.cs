/*
 * Asks the panel for its hardware modules with one blocking command and returns what the success
 * callback parsed. An empty or malformed answer is logged and yields null, while an error answer
 * also sets the client's terminate flag so later steps stop.
 */
using System;
using Application.Core.Domain.Device;

namespace Application.Core.Services.OsmCommandClient
{
    /// <summary>
    /// Asks the panel for its installed hardware modules (GETHWMODULES). Returns null when the
    /// panel does not answer with a module list.
    /// </summary>
    public class StepGetHWModules : OsmCommandClientOperation
    {
        public DeviceModules Run(OsmCommandClientOperationInterface osmClient)
        {
            // Captured by the success callback; stays null unless parsing succeeds.
            DeviceModules modules = null;

            var command = osmClient.CommandBuilder.GetHWModules();
            osmClient.Log.Info("Query HW modules: " + command.ToXML());

            var actions = new OsmResponseActions
            {
                OnSuccess = (msg, data) =>
                {
                    osmClient.Log.Info("Got HW modules: " + msg.ToXML());
                    // An empty result means the panel sent no module list, so null is returned.
                    if (string.IsNullOrEmpty(msg.SendAnyCommandResult))
                    {
                        return;
                    }

                    try
                    {
                        modules = RemoteCommand_GetHWModules.GetResponse(msg);
                    }
                    catch (FormatException ex)
                    {
                        osmClient.Log.Error("Wrong HW modules answer: " + ex.Message);
                    }
                },
                OnError = (msg, data) =>
                {
                    osmClient.Log.Error("Error getting HW modules: " + msg.ErrorMessage);
                    // Terminating stops the later steps of the job; this method still returns
                    // null.
                    osmClient.SetTerminate();
                }
            };

            // The call blocks, so the callbacks have run and modules is final by the time it is
            // returned.
            osmClient.SendCommandBlocking(command, actions, false);

            return modules;
        }
    }
}
