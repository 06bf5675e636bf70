/*
 * Replaces the wireless detector list on a device in three phases. It first sends a blocking
 * delete-all, then sends one add command per wireless input asynchronously while keeping a bounded
 * number in flight, and finally, unless the operation was terminated, waits for all replies, reads
 * the list back through StepGetDevicesClassic and compares it with ListsEqual. An error on the
 * delete or on any add calls SetTerminate, which stops further sends and skips verification. The
 * outcome is reported only through the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Application.Core;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Inputs;
using Application.Core.Utils;

namespace Application.Core.Services.OsmCommandClient
{
    public class StepSendWirelessDetectors : OsmCommandClientOperation
    {
        public void Run(OsmCommandClientOperationInterface OsmClient, IDevice device)
        {
            // Only Talrolor devices carry wireless inputs; any other device is left untouched.
            if (!(device is ITalrolorDevice))
            {
                return;
            }

            ICollection<WirelessInput> inputs = (device as ITalrolorDevice).WirelessInputs;
            // The wait below runs while queued exceeds this limit, so at most five adds are
            // outstanding: after five sends queued is 5 and the sixth waits until a success brings
            // it to 4.
            int queueLimit = 4;

            int total = inputs.Count;

            OsmClient.Log.Info("Sending detectors (" + total.ToString() + ")");

            //Remove all existing detectors
            OsmPacket packet = OsmClient.CommandBuilder.CpDelDetectorsAll();
            OsmClient.Log.Info("Removing all detectors: " + packet.ToXML());
            var actions = new OsmResponseActions()
            {
                OnSuccess = (msg, data) =>
                {
                    OsmClient.Log.Info("All detectors removed: " + msg.ToXML());
                },
                OnError = (msg, data) =>
                {
                    OsmClient.Log.Error("Error removing all detectors: " + msg.ErrorMessage);
                    OsmClient.SetTerminate();
                }
            };
            // Sent blocking, so the delete has completed before any add is queued.
            OsmClient.SendCommandBlocking(packet, actions, false);
            
            //Send all detectors
            List<string> detectorsAdded = new List<string>();
            int queued = 0;
            foreach (WirelessInput input in inputs)
            {
                // Termination is checked both before and after the wait, so no add is sent once it
                // is set.
                if (OsmClient.IsTerminated())
                {
                    break;
                }
                while (queued > queueLimit && !OsmClient.IsTerminated())
                {
                    // Polls responses every 20 ms; within this method only the OnSuccess callback
                    // below lowers queued.
                    OsmClient.ProcessResponses();
                    Thread.Sleep(20);
                }
                if (OsmClient.IsTerminated())
                {
                    break;
                }

                // Each entry is the input Id and its serial text joined by ':', the same form
                // ListsEqual expects in the read-back list.
                string det = input.Id + ":" + Functions.WirelessDeviceSerialNumberToString(input.WirelessDevice.SerialNumber, false);
                // Recorded before sending, so an add the device rejects is still expected and
                // shows up as a verification mismatch.
                detectorsAdded.Add(det);
                var p = OsmClient.CommandBuilder.CpAddDetector(det);
                OsmClient.Log.Info("Adding detector: " + p.ToXML());
                // Data keeps the sent message so OnSuccess can pass it to ResponseOk and compare
                // it with the reply.
                var a = new OsmResponseActions()
                {
                    Data = p.msg,
                    OnSuccess = (msg, data) =>
                    {
                        // A reply that is not EOK is only logged; it does not terminate the run.
                        if (RemoteCommand_CpAddWireless.ResponseOk(data as OsmMessage, msg))
                        {
                            OsmClient.Log.Info("Added detector: " + msg.ToXML());
                        }
                        else
                        {
                            OsmClient.Log.Error("Error adding detector: " + msg.ToXML());
                        }
                        queued--;
                    },
                    OnError = (msg, data) =>
                    {
                        OsmClient.Log.Error("Error adding detector: " + msg.ErrorMessage);
                        // OnError does not decrement queued; termination also ends any wait for
                        // a free slot and stops the loop.
                        OsmClient.SetTerminate();
                    }
                };
                OsmClient.SendCommandAsync(p, a);
                queued++;
            }

            if (!OsmClient.IsTerminated())
            {
                //Wait till all packets are sent and processed
                OsmClient.WaitForAllProcessed();

                //Verify device
                OsmClient.Log.Info("Verify detectors");
                // Reads the list back from the device and compares it with detectorsAdded,
                // ignoring order.
                StepGetDevicesClassic detectorsClassic = new StepGetDevicesClassic();
                string devicesReadString = detectorsClassic.Run(OsmClient);
                bool ok = RemoteCommand_CpGetItems.ListsEqual(detectorsAdded, devicesReadString);
                if (ok)
                {
                    OsmClient.Log.Info("Detectors verified ok");
                }
                else
                {
                    OsmClient.Log.Error("Error verifying detectors - all added: " + String.Join(",", detectorsAdded.ToArray()));
                    OsmClient.Log.Error("Error verifying detectors - on device: " + devicesReadString);
                }
            }
        }
    }
}
