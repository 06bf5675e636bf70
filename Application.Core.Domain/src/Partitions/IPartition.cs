/*
 * Contract for a cloneable, numbered and named partition. Id, Name and IsDefault are settable,
 * while Number and both display names are read-only.
 */
using System;

namespace Application.Core.Domain.Partitions
{
    public interface IPartition: ICloneable
    {
        short Id { get; set; }
        short Number { get; }
        string Name { get; set; }
        string DisplayName { get; }
        string DisplayNameFull { get; }
        bool IsDefault { get; set; }
    }
}
