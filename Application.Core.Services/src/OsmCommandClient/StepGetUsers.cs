/*
 * Reads the users table from the panel's flash and returns it as one buffer, or null. Run takes
 * the table range from two device attributes and pipelines frame reads, keeping at most
 * multiPackets unanswered. Each answer is copied at its own address offset when it fits inside the
 * table. A bad or empty frame is only logged and leaves zeros, while an error answer sets the
 * terminate flag, which makes Run return null. Null is also returned when no frame carried data.
 */
using System;
using System.Threading;
using Application.Core.Domain.Device;
using Application.Core.Utils;

namespace Application.Core.Services.OsmCommandClient
{
    /// <summary>
    /// Reads the users (NV) table from the panel's flash. Its range comes from the users begin and
    /// end attributes; it is read in frames of the receive buffer size with at most multiPackets
    /// requests outstanding. The table is never longer than the configuration size. Returns null
    /// when the panel gives no table.
    /// </summary>
    public class StepGetUsers : OsmCommandClientOperation
    {
        public byte[] Run(OsmCommandClientOperationInterface osmClient, uint configSize, uint recvBufferSize, int multiPackets)
        {
            osmClient.Log.Info("Getting users");
            osmClient.Actions.ChangeProgressValue(0);

            var usersBegin = ReadAttribute(osmClient, DeviceInfo.ScmdIdUsersBegin);
            var usersEnd = ReadAttribute(osmClient, DeviceInfo.ScmdIdUsersEnd);
            // Also gives up at once when the client is already terminated.
            if (usersBegin == null || usersEnd == null || usersEnd.Value <= usersBegin.Value || osmClient.IsTerminated())
            {
                osmClient.Log.Error("Users table range not available");
                return null;
            }

            var begin = usersBegin.Value;
            var length = usersEnd.Value - usersBegin.Value;
            // A range of 0x2000 with configSize 0x1800 reads only 0x1800 bytes; configSize 0 sets
            // no limit.
            if (configSize > 0 && length > configSize)
            {
                length = configSize;
            }
            // With no receive buffer size, the whole table is asked for in one frame.
            var frameSize = recvBufferSize > 0 ? recvBufferSize : length;

            var usersData = new byte[length];
            // Rounds up: length 0x1800 and frame size 0x500 give 5 frames, the last one 0x400
            // bytes long.
            var framesCount = (int)((length + frameSize - 1) / frameSize);
            var framesGot = 0;
            var sendCommands = 0;
            var dataReceived = false;

            osmClient.Log.Info($"Users table: 0x{begin:X}-0x{begin + length:X}, frames: {framesCount}");
            osmClient.ClearCommandAnswerWaitingPool();

            // i advances only after a frame is sent; the waiting branch loops again without moving
            // on.
            for (int i = 0; i < framesCount && !osmClient.IsTerminated();)
            {
                if (sendCommands - framesGot >= multiPackets)
                {
                    // Wait until at least one outstanding frame is processed.
                    Thread.Sleep(10);
                    osmClient.ProcessResponses();
                    continue;
                }

                var offset = (uint)i * frameSize;
                // Clips the last frame to the table end.
                var to = Math.Min(offset + frameSize, length);
                var command = osmClient.CommandBuilder.GetUsersData((int)(begin + offset), (int)(begin + to));

                osmClient.Log.Info($"Query for users frame {i + 1} of {framesCount}: " + command.ToXML());

                var frameActions = new OsmResponseActions
                {
                    Data = i + 1,
                    OnSuccess = (msg, data) =>
                    {
                        var pack = msg.GetAnyCommandResult();
                        osmClient.Log.Info($"Got users frame {data} of {framesCount}: " + msg.ToXML());

                        // The copy position comes from the address in the answer, not from the
                        // frame number, and an answer that does not fit whole inside the table is
                        // dropped.
                        if (pack.bytes != null && pack.bytes.Length > 0 && pack.iBegin >= begin &&
                            pack.iBegin - begin + pack.bytes.Length <= usersData.Length)
                        {
                            Array.Copy(pack.bytes, 0, usersData, pack.iBegin - begin, pack.bytes.Length);
                            // A single good frame is enough for a result; frames that never
                            // arrived stay zero.
                            dataReceived = true;
                        }
                        else
                        {
                            osmClient.Log.Error($"Users frame {data} empty or out of range");
                        }

                        // Counted for bad frames too, so the window keeps moving.
                        framesGot = framesGot + 1;
                        osmClient.Actions.ChangeProgressValue(Functions.ChangeAsPercent(framesGot, framesCount));
                        osmClient.Actions.Alive();
                    },
                    OnError = (msg, data) =>
                    {
                        osmClient.Log.Error($"Error getting users frame {data}: " + msg.ErrorMessage);
                        // After an error the read stops and Run returns null.
                        osmClient.SetTerminate();
                    }
                };

                osmClient.SendCommandAsync(command, frameActions);
                ++sendCommands;
                ++i;
                osmClient.ProcessResponses();
            }

            osmClient.WaitForAllProcessed();

            // Any data collected before a termination is thrown away.
            if (osmClient.IsTerminated() || !dataReceived)
            {
                return null;
            }

            osmClient.Log.Info("Got users");
            return usersData;
        }
    }
}
