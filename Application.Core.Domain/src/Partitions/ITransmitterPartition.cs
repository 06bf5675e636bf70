/*
 * Partition contract adding settable exit and entry times as short values.
 */
using System;

namespace Application.Core.Domain.Partitions
{
    public interface ITransmitterPartition : IPartition, ICloneable
    {
        short TimeForExit { get; set; }
        short TimeForEntry { get; set; }
    }
}
