/*
 * Queries every attribute of a DeviceAttributesSet built for the given mode. It sends one
 * asynchronous GetAttribute command per attribute and fills the set from the callbacks. Both
 * callbacks share the set, the error list and the response counter, and each answered attribute,
 * whether read or defaulted, advances the progress. A failed attribute without a default stops the
 * run, while one with a default gets a formatted default value. After WaitForAllProcessed, any
 * attribute still empty makes the step throw OsmClientException with the collected errors.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Utils;

namespace Application.Core.Services.OsmCommandClient
{
    public class StepGetAttributes : OsmCommandClientOperation
    {
        public DeviceAttributesSet Run(OsmCommandClientOperationInterface osmClient, OsmClientWorkingMode mode)
        {
            var attributesSet = new DeviceAttributesSet(mode);
            var errorMessages = new List<string>();
            // Each attribute counts once toward progress, so the progress total is the size of the
            // set.
            var maxResponses = attributesSet.Count;
            var responsesGot = 0;
            
            // History mode leaves the progress display untouched, and every progress call below
            // checks this flag.
            var isChangeProgressValue = mode != OsmClientWorkingMode.History;
            if (isChangeProgressValue)
            {
                osmClient.Actions.ChangeProgressValue(0);
            }
            
            osmClient.ClearCommandAnswerWaitingPool();
            
            foreach(var attribute in attributesSet.attributes)
            {
                // Once a required attribute has failed and set the terminate flag, the remaining
                // attributes are not queued.
                if (osmClient.IsTerminated())
                {
                    break;
                }
                
                var command = osmClient.CommandBuilder.GetAttribute(attribute);

                var cmdActions = new OsmResponseActions
                {
                    OnSuccess = (msg, data) =>
                    {
                        // Failures while logging or storing the value are swallowed, and the
                        // response still counts toward progress.
                        try
                        {
                            osmClient.Log.Info($"Got attribute {attribute.Name}: {msg.ToXML()}");
                            attributesSet.Set(attribute.Name, msg.SendAnyCommandResult);
                        }
                        catch { }
                        
                        ++responsesGot;
                        if (isChangeProgressValue)
                        {
                            osmClient.Actions.ChangeProgressValue(Functions.ChangeAsPercent(responsesGot, maxResponses));
                        }
                    },
                    OnError = (msg, data) =>
                    {
                        osmClient.Log.Error($"Error getting attribute {attribute.Name}: {msg.ErrorMessage}");

                        // An attribute with no default is required, so its failure ends the step.
                        // Its message is recorded only if the client is not yet terminated, so
                        // failures after that add nothing.
                        if (attribute.Default == null)
                        {
                            if (!osmClient.IsTerminated())
                            {
                                errorMessages.Add(msg.ErrorMessage);
                            }
                            osmClient.SetTerminate();
                            return;
                        }

                        // The default is stored in an ATTRIBUTE= text form; for example, a default
                        // of 5 is stored as ATTRIBUTE=5.
                        const string sendAnyResult = "ATTRIBUTE={0}";
                        string result;
                        try
                        {
                            result = string.Format(sendAnyResult, attribute.Default);
                            osmClient.Log.Error($"Attribute not required, setting default {attribute.Name}: {result}");
                            attributesSet.Set(attribute.Name, result);
                        }
                        catch { }

                        ++responsesGot;
                        if (isChangeProgressValue)
                        {
                            osmClient.Actions.ChangeProgressValue(Functions.ChangeAsPercent(responsesGot, maxResponses));
                        }
                    }
                };

                osmClient.Log.Info($"Query attribute {attribute.Name}: {command.ToXML()}");
                osmClient.SendCommandAsync(command, cmdActions);
            }

            osmClient.WaitForAllProcessed();

            // Any empty attribute fails the step even when no error message was collected, so
            // errorMessages may be empty here.
            if (!attributesSet.AllHaveValues())
            {
                throw new OsmClientException("StepGetDeviceAttributes", errorMessages);
            }

            return attributesSet;
        }
    }
}
