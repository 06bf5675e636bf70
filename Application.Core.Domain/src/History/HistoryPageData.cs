/*
 * Reads a history page body: a sequence number guarded by its bitwise complement, then
 * HistoryEntry records until one reports DataSize 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Application.Core.Domain.History
{
    public class HistoryPageData : ISerializable
    {
        public int SequentialNumber { get; set; }
        public int SequentialNumberNegated { get; set; }

        public ICollection<HistoryEntry> HistoryEntries { get; set; }

        public void Deserialize(BinaryReader reader)
        {
            SequentialNumber = reader.ReadInt32();
            SequentialNumberNegated = reader.ReadInt32();

            // The two values must be complements, e.g. 5 and -6; otherwise a DataException is
            // thrown and no entries are read.
            if (SequentialNumber != ~SequentialNumberNegated)
            {
                throw new DataException("Wrong history page sequential number");
            }

            HistoryEntries = new List<HistoryEntry>();
            while(true)
            {
                HistoryEntry entry = new HistoryEntry();
                entry.Deserialize(reader);
                // The terminating entry is not added, whether it came from the end mark, the end
                // of the stream, a read failure or a zero size.
                if(entry.DataSize == 0)
                {
                    break;
                }
                HistoryEntries.Add(entry);
            }
        }

        public void Serialize(BinaryWriter writer)
        {
            throw new NotImplementedException();
        }
    }
}
