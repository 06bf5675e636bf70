/*
 * Reads and writes one user record with BinaryReader and BinaryWriter: an optional uint CRC, an
 * int id, two access bytes, a ushort category and a fixed CodeSize-byte code field. The
 * constructor flag decides only whether Deserialize expects the CRC. Serialize writes the same
 * fields from the id onward and writes no CRC.
 */
using System;
using System.IO;
using System.Text;

namespace Application.Core.Domain.Users
{
    public class BasicUser : User
    {
        private readonly bool _withCRC;

        public uint CRC { get; private set; }

        public BasicUser(bool withCRC)
        {
            _withCRC = withCRC;
            CRC = 0;
        }

        public override void Deserialize(BinaryReader reader)
        {
            bool isDummyUser = false;

            if (_withCRC)
            {
                CRC = reader.ReadUInt32();
            }

            int id = reader.ReadInt32();
            // Ids 0 to 255 fit the byte Id. -1 marks a placeholder user, which is stored as 0xFF
            // and written back as -1 by Serialize. Any other value aborts the read.
            if (id >= 0 && id <= 0xFF)
            {
                Id = (byte)id;
            }
            else if (id == -1)
            {
                isDummyUser = true;
                Id = 0xFF;
            }
            else
            {
                throw new Exception($"User Id {id} out of range");
            }

            _partitionArmAccess = reader.ReadByte();
            _partitionDisarmAccess = reader.ReadByte();

            if (!isDummyUser)
            {
                if (_partitionArmAccess > 3 || _partitionDisarmAccess > 3)
                {
                    throw new Exception($"User Id {id} bad partition access bits");
                }
            }

            var category = reader.ReadUInt16();
            if (!isDummyUser)
            {
                Category = (UserCategoryType)category;
            }
            else
            {
                Category = UserCategoryType.Regular;
            }

            byte[] codeBytes = reader.ReadBytes(CodeSize);
            // A placeholder's fields are still read, which keeps the stream aligned for whatever
            // follows, but their values are dropped.
            if (!isDummyUser)
            {
                // The text ends at the first zero byte, or at the end of the field if there is
                // none: bytes 31 32 00 33 give "12".
                int firstZeroIndex = Array.IndexOf<byte>(codeBytes, 0);
                if (firstZeroIndex < 0)
                {
                    firstZeroIndex = codeBytes.Length;
                }
                Code = Encoding.UTF8.GetString(codeBytes, 0, firstZeroIndex);
            }
            else
            {
                Code = "";
            }

            Name = "";
        }

        public override void Serialize(BinaryWriter writer)
        {
            // Both branches of the conditional are int, so the id is always written as four bytes,
            // matching ReadInt32.
            writer.Write(Id == 0xFF ? -1 : Id);
            writer.Write(_partitionArmAccess);
            writer.Write(_partitionDisarmAccess);
            writer.Write((UInt16)Category);
            writer.Write(Encoding.UTF8.GetBytes(Code));
            writer.Write(new byte[CodeSize - Code.Length]);
        }
    }
}
