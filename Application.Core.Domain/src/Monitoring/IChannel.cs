/*
 * A reporting channel with a settable byte priority and a read-only type.
 */
using System;

namespace Application.Core.Domain.Monitoring
{
    public interface IChannel : ICloneable
    {
        byte Priority { get; set; }
        ChannelType Type { get; }
    }
}
