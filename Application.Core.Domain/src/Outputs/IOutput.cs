/*
 * Common output shape: an unsigned 16-bit id and a map from short partition keys to flags.
 */
using System;
using System.Collections.Generic;

namespace Application.Core.Domain.Outputs
{
    public interface IOutput : ICloneable
    {
        ushort Id { get; set; }
        IDictionary<short, bool> Partitions { get; set; }
    }
}
