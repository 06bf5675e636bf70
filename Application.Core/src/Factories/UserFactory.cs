/*
 * Builds User objects of several kinds: the administrator with a fixed repeated-digit code, new
 * regular users with a random code that must not clash with existing codes, copies of existing
 * users with or without a device, and the placeholder unassigned user. Random codes come from one
 * shared cryptographic generator through NextCode. GetUser keeps drawing codes until
 * Functions.IsAvialableCode accepts the candidate against every used code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Application.Core.Domain.Users;
using Application.Core.Utils;
using Application.Core.Resources;
using Application.Core.Domain.Device;
using Application.Core.Domain.Partitions;

namespace Application.Core.Factories
{
    public static class UserFactory
    {
        /// <summary>
        /// 255 is the largest byte value, and it marks a slot with no user; the administrator is
        /// built with id 0.
        /// </summary>
        public static readonly byte UnassignedUserId = 255;
        public static readonly byte AdminUserId = 0;

        private static readonly RandomNumberGenerator rand = RandomNumberGenerator.Create();
        private static readonly char AdminCodeChar = '1';

        public static User GetAdministrator(
            int partitionsCount,
            int codeLength = 4)
        {
            // The code is codeLength copies of '1', so a length of 4 gives "1111"; a null Admin
            // resource gives an empty name.
            return new User
            {
                Id = AdminUserId,
                Name = Resource.Admin ?? "",
                PhoneNumber = "",
                Category = UserCategoryType.Administrator, 
                Code = new string(AdminCodeChar, codeLength),
                Partitions = PartitionsAccess.GetAdminPartitionsAccess(partitionsCount)
            };
        }

        public static User GetUser(
            byte id, 
            IEnumerable<string> usedCodes, 
            int codeLength = 4)
        {
            string code;
            // max is made of codeLength nines, so 4 gives 9999. codeLength must be between 1 and
            // 9, because ten nines overflow int and int.Parse throws, and 0 produces an empty
            // string that int.Parse rejects.
            int max = int.Parse(new string('9', codeLength));
            string format = string.Format("D{0}", codeLength);
            do
            {
                // NextCode returns a value from 0 to max-1, and the D format pads it with leading
                // zeros, so with length 4 a draw of 42 becomes "0042". When usedCodes is empty the
                // loop ends after one draw, because All is true for no elements.
                code = NextCode(max).ToString(format);
            } while (!usedCodes.All(c => Functions.IsAvialableCode(code, c)));

            return new User
            {
                Id = id,
                Name = "",
                PhoneNumber = "",
                Category = UserCategoryType.Regular,
                Code = code
            };
        }

        public static User GetUser(
            IUser user)
        {
            // Name and code go through Functions.StringClone, and Partitions is copied into a new
            // dictionary, so editing the copy's partition map leaves the source untouched; a null
            // source map makes the Dictionary constructor throw.
            return new User()
            {
                Id = user.Id,
                Name = Functions.StringClone(user.Name),
                Category = user.Category,
                Code = Functions.StringClone(user.Code),
                Partitions = new Dictionary<int, byte>(user.Partitions)
            };
        }

        public static User GetUser(
            IDevice device,
            IUser user)
        {
            return new User(device)
            {
                Id = user.Id,
                Name = Functions.StringClone(user.Name),
                Category = user.Category,
                Code = Functions.StringClone(user.Code),
                Partitions = new Dictionary<int, byte>(user.Partitions)
            };
        }

        public static User GetBasicUser(
            IUser user)
        {
            // Performs the same copy as GetUser(IUser), but builds a BasicUser and returns it
            // through its User base type.
            return new BasicUser(false)
            {
                Id = user.Id,
                Name = Functions.StringClone(user.Name),
                Category = user.Category,
                Code = Functions.StringClone(user.Code),
                Partitions = new Dictionary<int, byte>(user.Partitions)
            };
        }

        public static IUser GetUnassignedUser()
        {
            return new User
            {
                Id = UnassignedUserId,
                Name = string.Empty,
                Category = UserCategoryType.Regular,
                Code = ""
            };
        }

        public static IUser GetUnassignedUser(IDevice device)
        {
            return new User(device)
            {
                Id = UnassignedUserId,
                Name = string.Empty,
                Category = UserCategoryType.Regular,
                Code = ""
            };
        }

        private static int NextCode(int max)
        {
            // Reads four random bytes as an unsigned 32-bit value and reduces it modulo max.
            var bytes = new byte[4];
            rand.GetBytes(bytes);
            return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)max);
        }
    }
}
