/*
 * For a Talrolor device, a blocking delete-all goes out first, then one asynchronous add per
 * wireless output, then a read-back check. The queued counter is shared between the send loop and
 * the success callbacks, which decrement it as replies are processed. Any error callback sets the
 * client's terminate flag, which stops further adds and skips verification. A failed verification
 * is only logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Outputs;
using Application.Core.Utils;

namespace Application.Core.Services.OsmCommandClient
{
    /// <summary>
    /// Clears the panel's wireless sirens, adds every configured siren ("line:serial") with a
    /// bounded number of requests in flight, then reads the sirens list (second detectors part)
    /// back and compares it with what was sent.
    /// </summary>
    public class StepSendSirens : OsmCommandClientOperation
    {
        public void Run(OsmCommandClientOperationInterface OsmClient, IDevice device)
        {
            // Only Talrolor devices carry wireless outputs.
            if (!(device is ITalrolorDevice))
            {
                return;
            }

            ICollection<WirelessOutput> outputs = (device as ITalrolorDevice).WirelessOutputs ?? new List<WirelessOutput>();
            // The loop waits only while queued exceeds this, so up to five adds can be
            // outstanding: after five sends queued is 5 and the next output waits.
            int queueLimit = 4;

            OsmClient.Log.Info("Sending sirens (" + outputs.Count.ToString() + ")");

            //Remove all existing sirens
            OsmPacket packet = OsmClient.CommandBuilder.CpDelSirensAll();
            OsmClient.Log.Info("Removing all sirens: " + packet.ToXML());
            var actions = new OsmResponseActions()
            {
                OnSuccess = (msg, data) =>
                {
                    OsmClient.Log.Info("All sirens removed: " + msg.ToXML());
                },
                OnError = (msg, data) =>
                {
                    OsmClient.Log.Error("Error removing all sirens: " + msg.ErrorMessage);
                    // Terminating here makes the loop break before the first add and skips
                    // verification.
                    OsmClient.SetTerminate();
                }
            };
            // The clear is sent and handled before any add is queued.
            OsmClient.SendCommandBlocking(packet, actions, false);

            //Send all sirens
            List<string> sirensAdded = new List<string>();
            int queued = 0;
            foreach (WirelessOutput output in outputs)
            {
                if (OsmClient.IsTerminated())
                {
                    break;
                }
                // ProcessResponses runs the callbacks, whose decrements of queued end this wait.
                while (queued > queueLimit)
                {
                    OsmClient.ProcessResponses();
                    Thread.Sleep(20);
                }

                string siren = output.WirelessDevice.Number + ":" + Functions.WirelessDeviceSerialNumberToString(output.WirelessDevice.SerialNumber, false);
                // The string is recorded before sending, so the verification list holds every
                // siren attempted, including any the panel rejects.
                sirensAdded.Add(siren);
                var p = OsmClient.CommandBuilder.CpAddSiren(siren);
                OsmClient.Log.Info("Adding siren: " + p.ToXML());
                var a = new OsmResponseActions()
                {
                    Data = p.msg,
                    OnSuccess = (msg, data) =>
                    {
                        if (RemoteCommand_CpAddWireless.ResponseOk(data as OsmMessage, msg))
                        {
                            OsmClient.Log.Info("Added siren: " + msg.ToXML());
                        }
                        else
                        {
                            OsmClient.Log.Error("Error adding siren: " + msg.ToXML());
                        }
                        // Decremented whether or not the panel accepted the siren, so a rejection
                        // still frees a queue slot.
                        queued--;
                    },
                    OnError = (msg, data) =>
                    {
                        OsmClient.Log.Error("Error adding siren: " + msg.ErrorMessage);
                        // queued is not decremented here; the terminate flag ends the loop
                        // instead.
                        OsmClient.SetTerminate();
                    }
                };
                OsmClient.SendCommandAsync(p, a);
                queued++;
            }

            // Verification runs only when no error callback fired and the loop was not stopped.
            if (!OsmClient.IsTerminated())
            {
                //Wait till all packets are sent and processed
                OsmClient.WaitForAllProcessed();

                //Verify device
                OsmClient.Log.Info("Verify sirens");
                StepGetDevicesClassic sirensClassic = new StepGetDevicesClassic
                {
                    IsSecondPart = true
                };
                string devicesReadString = sirensClassic.Run(OsmClient);
                // A mismatch is logged below with both lists and not raised, so Run still returns
                // normally.
                bool ok = RemoteCommand_CpGetItems.ListsEqual(sirensAdded, devicesReadString);
                if (ok)
                {
                    OsmClient.Log.Info("Sirens verified ok");
                }
                else
                {
                    OsmClient.Log.Error("Error verifying sirens - all added: " + String.Join(",", sirensAdded.ToArray()));
                    OsmClient.Log.Error("Error verifying sirens - on device: " + devicesReadString);
                }
            }
        }
    }
}
