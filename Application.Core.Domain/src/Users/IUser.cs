/*
 * Cloneable user with a byte id, name, category and code. Arm and disarm access are read and
 * written per partition number through paired get and set methods. A Partitions dictionary mapping
 * int keys to byte values is exposed next to them.
 */
using System;
using System.Collections.Generic;

namespace Application.Core.Domain.Users
{
    public interface IUser : ICloneable
    {
        byte Id { get; set; }
        string Name { get; set; }
        string DisplayName { get; }
        bool IsActive { get; }
        UserCategoryType Category { get; set; }
        string Code { get; set; }

        bool GetPartitionArmAccess(int number);
        bool GetPartitionDisarmAccess(int number);
        void SetPartitionArmAccess(int number, bool value);
        void SetPartitionDisarmAccess(int number, bool value);

        IDictionary<int, byte> Partitions { get; set; }
    }
}
