/*
 * Models two transmitter pool blocks for outputs. The advanced-control block starts with an output
 * count and a bit width, and each following byte is one event packing that many small action
 * codes, lowest bits first. Serialize packs the codes back in the same layout. The reaction-time
 * block only fixes its number and leaves reading and writing to its int-data base.
 */
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.Monitoring.MonitoringEvent.Transmitter;
using Application.Core.Domain.Outputs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Application.Core.Domain.MemoryMap.Parameters.Transmitter.DtaParams
{
    public class TransmitterOutputsAdvancedControl : DtaParamInPoolData
    {
        public byte NumberOfOutputs { get; set; }
        public byte BitsPerOutput { get; set; }
        public IList<OutputsAdvancedControl> Events { get; set; }

        public readonly int SizeOfBasicInfo = 2;

        public TransmitterOutputsAdvancedControl(int length)
            : base(32, length)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
            NumberOfOutputs = reader.ReadByte();
            BitsPerOutput = reader.ReadByte();
            var mask = GetMask(BitsPerOutput);
            Events = new List<OutputsAdvancedControl>();
            // Each byte after the two-byte header is one event, so Length minus SizeOfBasicInfo
            // events are read. Outputs whose bits fall past the eighth bit read as 0 after the
            // shifts.
            for (int i = 0; i < Length - SizeOfBasicInfo; i++)
            {
                var readByte = reader.ReadByte();
                OutputsAdvancedControl outputEvent = new OutputsAdvancedControl();
                for (int j = 0; j < NumberOfOutputs; j++)
                {
                    // Example: with BitsPerOutput 2, NumberOfOutputs 3 and byte 0x27, masking with
                    // 3 and shifting right by 2 each time yields actions 3, 1 and 2.
                    outputEvent.Outputs.Add((AdvancedOutputControlAction)(readByte & mask));
                    readByte >>= BitsPerOutput;
                }

                Events.Add(outputEvent);
            }
        }

        /// <summary>
        /// Builds a mask of the low bitsPerOutput bits by ORing the mask with itself shifted left
        /// by one. A width of 3 goes 1, 3, 7. Widths 0 and 1 both give 1.
        /// </summary>
        private byte GetMask(byte bitsPerOutput)
        {
            byte mask = 1;
            for (int i = 1; i < bitsPerOutput; i++)
            {
                mask = (byte)(mask | (mask << 1));
            }

            return mask;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(NumberOfOutputs);
            writer.Write(BitsPerOutput);
            foreach (var ev in Events)
            {
                byte byteToSend = 0;
                // Outputs are walked in reverse and each is shifted in from the right, so the
                // first output ends up in the lowest bits, matching Deserialize. Actions 3, 1, 2
                // with width 2 pack back to 0x27.
                foreach (var gucci in ev.Outputs.Reverse())
                {
                    byteToSend = (byte)((byteToSend << BitsPerOutput) | (byte)gucci);
                }

                writer.Write(byteToSend);
            }
        }

        public class OutputsAdvancedControl
        {
            public IList<AdvancedOutputControlAction> Outputs { get; set; }

            public OutputsAdvancedControl()
            {
                Outputs = new List<AdvancedOutputControlAction>();
            }
        }
    }

    public class TransmitterOutputsReactionTime : DtaParamInPoolIntData
    {
        public TransmitterOutputsReactionTime(int length)
            : base(4, length)
        {
        }
    }
}
