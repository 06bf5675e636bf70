using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.Users;
using Application.Core.Resources;
using NLog;

namespace Application.Core.Services
{
    /// <summary>
    /// Reads user lists from raw panel data and finds free user ids.
    /// EMI user blocks hold the records in list order: BasicUser records (with their id) for
    /// panels with the old user commands, otherwise User records whose id is their position, with
    /// or without the 32-byte name field.
    /// The NV table is a block of BasicUser records: version 0 is plain; from version 1 the block
    /// is coded with the panel serial number chain and each record starts with a CRC-32 of the
    /// rest of the record.
    /// </summary>
    public class UserService : IUserService
    {
        private const int BasicUserRecordSize = 16;
        private const int CrcSize = 4;
        private const byte AdminUserId = 0;

        private static readonly int UserRecordSize = 4 + User.CodeSize;
        private static readonly int UserWithNameRecordSize = 4 + User.CodeSize + User.NameSize;

        private readonly IDataContext _dataContext;
        private readonly ICrcService _crcService;
        private readonly ICryptographyService _cryptographyService;
        private readonly Logger _logger;

        public UserService(IDataContext dataContext, ICrcService crcService, ICryptographyService cryptographyService)
        {
            _dataContext = dataContext;
            _crcService = crcService;
            _cryptographyService = cryptographyService;
            _logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Lowest id above the administrator's that no user of the current device holds.
        /// </summary>
        public byte GetFirstIndex()
        {
            var device = _dataContext.ObservableDevice;
            var usedIds = device.Users?.Select(u => (int)u.Id) ?? Enumerable.Empty<int>();
            var available = Enumerable.Range(AdminUserId + 1, Math.Max(0, device.Counts.Users - 1)).Except(usedIds);

            if (available.Any())
            {
                return (byte)available.First();
            }

            throw new MissingFieldException(Resource.MaximumNumberOfUsers);
        }

        public List<User> DeserializeUsers(byte[] usersData, IDevice device)
        {
            if (usersData == null || usersData.Length == 0)
            {
                return new List<User>();
            }

            if (device.Properties.Support.UserOldSnapCommands)
            {
                return ReadBasicUsers(usersData, false);
            }

            return ReadUsers(usersData, device);
        }

        public List<User> DeserializeUsersFromNVTable(byte[] usersData, uint nvTableVersion, uint serial, IDevice device)
        {
            if (usersData == null || usersData.Length == 0)
            {
                return new List<User>();
            }

            if (nvTableVersion == 0)
            {
                return ReadBasicUsers(usersData, false);
            }

            var decoded = _cryptographyService.DecodeMemoryMap(usersData, serial, 0);
            var recordSize = BasicUserRecordSize + CrcSize;
            var result = new List<User>();
            var maxUsers = device?.Counts.Users ?? int.MaxValue;

            for (int offset = 0; offset + recordSize <= decoded.Length && result.Count < maxUsers; offset += recordSize)
            {
                var crc = BitConverter.ToUInt32(decoded, offset);
                var record = decoded.Skip(offset + CrcSize).Take(BasicUserRecordSize).ToArray();
                if (!_crcService.CheckCrc32(record, crc))
                {
                    // Erased or damaged slots are skipped.
                    continue;
                }

                using (var stream = new MemoryStream(decoded, offset, recordSize))
                using (var reader = new BinaryReader(stream))
                {
                    var user = new BasicUser(true);
                    user.Deserialize(reader);
                    if (user.IsActive)
                    {
                        result.Add(user);
                    }
                }
            }

            _logger.Info($"NV table version {nvTableVersion}: {result.Count} users");
            return result;
        }

        #region Private

        private List<User> ReadBasicUsers(byte[] usersData, bool withCrc)
        {
            var result = new List<User>();
            var recordSize = BasicUserRecordSize + (withCrc ? CrcSize : 0);

            using (var stream = new MemoryStream(usersData))
            using (var reader = new BinaryReader(stream))
            {
                while (stream.Length - stream.Position >= recordSize)
                {
                    var user = new BasicUser(withCrc);
                    try
                    {
                        user.Deserialize(reader);
                    }
                    catch (Exception ex)
                    {
                        // The rest of the block is not a user table.
                        _logger.Error($"Users read stopped at byte {stream.Position}: {ex.Message}");
                        break;
                    }

                    // Empty slots carry no code.
                    if (user.IsActive)
                    {
                        result.Add(user);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads User records one after another. A record carries the 32-byte name field when the
        /// user was made for a panel that keeps names in its map; the field is there when the 32
        /// bytes after the code hold a text followed by zero padding only.
        /// </summary>
        private List<User> ReadUsers(byte[] usersData, IDevice device)
        {
            var result = new List<User>();
            var offset = 0;

            for (int index = 0; offset < usersData.Length; index++)
            {
                if (usersData.Length - offset < UserRecordSize || !IsUserRecord(usersData, offset))
                {
                    throw new InvalidDataException($"Users block holds no user record at byte {offset}");
                }

                var withName = usersData.Length - offset >= UserWithNameRecordSize
                    && IsNameField(usersData, offset + UserRecordSize);
                var recordSize = withName ? UserWithNameRecordSize : UserRecordSize;

                using (var stream = new MemoryStream(usersData, offset, recordSize))
                using (var reader = new BinaryReader(stream))
                {
                    var user = new User(device)
                    {
                        SupportsUserNameInMemoryMap = withName
                    };
                    user.Deserialize(reader);
                    if (!withName)
                    {
                        user.Name = string.Empty;
                    }
                    // Records hold no id: the list is kept in id order from the administrator on.
                    user.Id = (byte)index;

                    if (user.IsActive)
                    {
                        result.Add(user);
                    }
                }

                offset += recordSize;
            }

            return result;
        }

        /// <summary>
        /// Text without control characters, then zeros to the end of the field.
        /// </summary>
        private static bool IsNameField(byte[] data, int offset)
        {
            var field = data.Skip(offset).Take(User.NameSize).ToArray();
            var textLength = Array.IndexOf(field, (byte)0);
            if (textLength < 0)
            {
                textLength = field.Length;
            }

            return field.Take(textLength).All(b => b >= 0x20) && field.Skip(textLength).All(b => b == 0);
        }

        /// <summary>
        /// A user record has a known category and a code of digits ending in zero padding.
        /// </summary>
        private static bool IsUserRecord(byte[] data, int offset)
        {
            var record = data.Skip(offset).Take(UserRecordSize).ToArray();
            var category = BitConverter.ToUInt16(record, 2);
            if (!Enum.IsDefined(typeof(UserCategoryType), (int)category))
            {
                return false;
            }

            var code = record.Skip(4).Take(User.CodeSize).ToArray();
            var codeLength = Array.IndexOf(code, (byte)0);
            if (codeLength < 0)
            {
                return false;
            }

            return code.Take(codeLength).All(b => b >= (byte)'0' && b <= (byte)'9')
                && code.Skip(codeLength).All(b => b == 0);
        }

        #endregion
    }
}
