/*
 * Turns raw user bytes into User objects for a device, either directly or from an NV table using
 * its version and serial; GetFirstIndex supplies a byte index.
 */
using Application.Core.Domain.Users;
using System.Collections.Generic;
using Application.Core.Domain.Device;

namespace Application.Core.Services
{
    public interface IUserService
    {
        byte GetFirstIndex();
        List<User> DeserializeUsers(byte[] usersData, IDevice device);
        List<User> DeserializeUsersFromNVTable(byte[] usersData, uint nvTableVersion, uint serial, IDevice device);
    }
}
