/*
 * Reads the device's configuration memory frame by frame and returns it as one byte array. A
 * blocking read of the first frame yields a ConfigHeader whose PoolAddressEnd gives the total
 * size, which sets the buffer length and the frame count. The remaining frames are then requested
 * asynchronously with at most readMultiPackets outstanding, and each callback copies its bytes
 * into place at the frame's begin offset. The callbacks share configData, errorMessages and the
 * received counter with the loop. Any recorded error, or a size of zero after the first frame,
 * throws InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Application.Core.Domain.MemoryMap;

using Application.Core.Utils;

namespace Application.Core.Services.OsmCommandClient
{
    public class StepGetConfiguration : OsmCommandClientOperation
    {
        private readonly OsmCommandClientOperationInterface _osmClient;

        public StepGetConfiguration(OsmCommandClientOperationInterface osmClient)
        {
            _osmClient = osmClient;
        }
        
        /// <summary>
        /// recvBufferSize is the length of each frame, and readMultiPackets caps how many frame
        /// requests may await an answer at once.
        /// </summary>
        public byte[] Run(uint recvBufferSize, int readMultiPackets)
        {
            var configHeader = new ConfigHeader();
            byte[] configData = null;
            var length = (uint)0;
            var errorMessages = new List<string>();
            
            _osmClient.Log.Info("Getting configuration");
            _osmClient.Actions.ChangeProgressValue(0);
            
            // The first frame covers 0 up to recvBufferSize and must contain the header.
            var firstStep = _osmClient.CommandBuilder.GetDataConfiguration(0, (int)recvBufferSize);
            
            _osmClient.Log.Info("Query for memory frame 1: " + firstStep.ToXML());
            
            var cmdActions = new OsmResponseActions
            {
                OnSuccess = (msg, data) =>
                {
                    var pack = msg.GetAnyCommandResult();
                    var len = pack.iEnd - pack.iBegin;

                    _osmClient.Log.Info($"Got memory frame 1: len: 0x{len:X}, range: 0x{pack.iBegin:X4}-0x{pack.iEnd:X4}, xml: " + msg.ToXML());

                    // A first frame shorter than a full buffer terminates the step without adding
                    // an error message.
                    if (len < recvBufferSize)
                    {
                        _osmClient.Log.Error("Received frame too short or empty");
                        _osmClient.SetTerminate();
                        return;
                    }

                    configHeader.Deserialize(pack.bytes);

                    // 1048576 bytes (1 MiB) is the upper bound on the reported size; a larger
                    // value is treated as junk and ends the step.
                    const uint maxSize = 1048576;
                    if (configHeader.PoolAddressEnd < maxSize)
                    {
                        configData = new byte[configHeader.PoolAddressEnd];
                        // Only the overlap is copied. A header claiming less memory than the first
                        // frame holds truncates that frame, and a larger one leaves the rest zero
                        // until later frames fill it.
                        Array.Copy(pack.bytes, 0, configData, 0, Math.Min(pack.bytes.Length, configData.Length));
                    }
                    else
                    {
                        _osmClient.Log.Error($"Memory size greater than {maxSize} - junk data received?");
                        _osmClient.SetTerminate();
                    }
                },
                OnError = (msg, data) =>
                {
                    _osmClient.Log.Error("Error getting 1st memory frame: " + msg.ErrorMessage);
                    if (!_osmClient.IsTerminated())
                    {
                        errorMessages.Add(msg.ErrorMessage);
                    }
                    _osmClient.SetTerminate();
                }
            };

            _osmClient.SendCommandBlocking(firstStep, cmdActions, false);
            _osmClient.ClearCommandAnswerWaitingPool();

            length = configHeader.PoolAddressEnd;
            // A size of zero means no usable header was read, whether or not an error message
            // exists.
            if (errorMessages.Count > 0 || length == 0)
            {
                throw new InvalidOperationException("Getting configuration failed: " + string.Join("; ", errorMessages));
            }

            // The frame count is the size divided by recvBufferSize, rounded up. For example,
            // length 0x2500 with 0x1000 frames gives 2, plus 1 for the remainder, so 3 frames.
            var LastFrameIndex = (int)length / (int)recvBufferSize;
            if (length % recvBufferSize != 0)
            {
                ++LastFrameIndex;
            }

            // The first frame is reported as done here; integer division gives 100 / 3 = 33 for
            // three frames.
            _osmClient.Actions.ChangeProgressValue(Functions.ChangeAsPercent(100 / LastFrameIndex, 100.0));

            _osmClient.Log.Info($"Memory size: 0x{length:X}");
            _osmClient.Log.Info($"Total memory frames expected: {LastFrameIndex}");

            var offset = 0;
            var to = (int)recvBufferSize;

            var sendCommands = 0;
            var commandsGot = 0;

            // i starts at 1 because frame 0 is already in configData. i advances only when a
            // request is actually sent, so the throttle branch retries the same frame.
            for (int i = 1; i < LastFrameIndex && !_osmClient.IsTerminated();)
            {
                // sendCommands - commandsGot is the number of unanswered requests, and commandsGot
                // rises only on a successful frame.
                if (sendCommands - commandsGot >= readMultiPackets)
                {
                    // Halt execution until at least one command is processed
                    Thread.Sleep(10);
                    _osmClient.ProcessResponses();
                    continue;
                }
                
                offset = i * (int)recvBufferSize;
                // The last frame ends at length rather than at a full buffer. In the 0x2500
                // example, index 1 asks for 0x1000-0x2000 and index 2 asks for 0x2000-0x2500.
                if (length - offset == 0 || i == LastFrameIndex - 1)
                {
                    to = (int)length;
                }
                else
                {
                    to = offset + (int)recvBufferSize;
                }

                var command = _osmClient.CommandBuilder.GetDataConfiguration(offset, to);

                _osmClient.Log.Info($@"Query for memory frame {i + 1} of {LastFrameIndex} (0x{offset:X4}-0x{to:X4}, len: 0x{to - offset:X}): " + command.ToXML());

                // Data carries the 1-based frame number, which is used in the logs and as the
                // numerator of the progress percentage.
                var frameActions = new OsmResponseActions
                {
                    Data = i + 1,
                    OnSuccess = (msg, data) =>
                    {
                        var pack = msg.GetAnyCommandResult();

                        _osmClient.Log.Info($@"Got memory frame {data} of {LastFrameIndex} (0x{pack.iBegin:X4}-0x{pack.iEnd:X4}, len: 0x{pack.iEnd - pack.iBegin:X}): " + msg.ToXML());

                        // The frame must fit inside configData at its begin offset; otherwise the
                        // step terminates before Array.Copy could throw.
                        if (configData == null || pack.bytes == null || pack.iBegin < 0 ||
                            pack.iBegin > configData.Length ||
                            pack.bytes.Length > configData.Length - pack.iBegin)
                        {
                            _osmClient.Log.Error($"Memory frame {data} out of range (0x{pack.iBegin:X4}, len: 0x{pack.bytes?.Length ?? 0:X})");
                            _osmClient.SetTerminate();
                            return;
                        }

                        Array.Copy(pack.bytes, 0, configData, pack.iBegin, pack.bytes.Length);
                        _osmClient.Actions.ChangeProgressValue(Functions.ChangeAsPercent((int)data, LastFrameIndex));
                        commandsGot = commandsGot + 1;

                    },
                    OnError = (msg, data) =>
                    {
                        _osmClient.Log.Error($"Error getting memory frame {data}: " + msg.ErrorMessage);
                        if (!_osmClient.IsTerminated())
                        {
                            errorMessages.Add(msg.ErrorMessage);
                        }
                        _osmClient.SetTerminate();
                    }
                };

                _osmClient.SendCommandAsync(command, frameActions);
                ++sendCommands;
                ++i;
                // Responses are pumped after every send so callbacks run and commandsGot keeps
                // pace with the window.
                _osmClient.ProcessResponses();
            }

            // Waits for the frames still in flight before errors are checked and the buffer is
            // returned.
            _osmClient.WaitForAllProcessed();
            if (errorMessages.Count > 0)
            {
                throw new InvalidOperationException("Getting configuration failed: " + string.Join("; ", errorMessages));
            }

            _osmClient.Log.Info("Got configuration");
            return configData;
        }
    }
}
