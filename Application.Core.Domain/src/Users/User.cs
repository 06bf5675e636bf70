/*
 * User record with partition access, category, code and name, plus a fixed-width binary form used
 * by Deserialize and Serialize. Partition access is held as two byte masks, one for arming and one
 * for disarming, where bit n stands for partition n; the Partitions property reads or rebuilds
 * them as a dictionary. Id 0 is special: it always has access and always reports Administrator.
 * SupportsUserNameInMemoryMap decides, in both directions, whether a 32-byte name block follows
 * the code.
 */
#region Using Directives
using global::System;
using global::System.Collections.Generic;
using global::System.IO;
using global::System.Linq;
using global::System.Text;

using Application.Core.Domain;
using Application.Core.Domain.Device;
using Application.Core.Domain.Partitions;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.SmartTag;
using Application.Core.Resources;
using Application.Core.Utils;
using NLog;

#endregion

namespace Application.Core.Domain.Users
{
	public class User : ISerializable, IUser, ICloneable, IEquatable<User>
	{
		#region Statatics

		public static readonly int CodeSize = 8;
		public static readonly int NameSize = 32;

		#endregion

		#region Propreties

		public bool SupportsName { get; set; }
		public bool SupportsUserNameInMemoryMap { get; set; }

		#endregion

		#region Fields

		public UserCategoryType _category { get; set; }
		/// <summary>
		/// Bit n grants partition n; because these are bytes, they only hold partitions 0 to 7.
		/// </summary>
		protected byte _partitionArmAccess;
		protected byte _partitionDisarmAccess;
		protected string _name;

		#endregion

		#region IUser impelementations

		public byte Id { get; set; }
		public bool GetPartitionArmAccess(int number)
		{
			// For numbers 8 to 31 the shifted bit lies outside the byte, so the result is false
			// unless Id is 0.
			return Id == 0 || (_partitionArmAccess & (0x01 << number)) > 0;
		}
		public bool GetPartitionDisarmAccess(int number)
		{
			return Id == 0 || (_partitionDisarmAccess & (0x01 << number) ) > 0;
		}
		public void SetPartitionArmAccess(int number, bool value)
		{

			// The cast to byte drops bits above 7, so numbers 8 to 31 leave the mask unchanged.
			_partitionArmAccess = value ? (byte)(_partitionArmAccess | (0x01 << number)) : (byte)(_partitionArmAccess & ~(0x01 << number));
		}
		public void SetPartitionDisarmAccess(int number, bool value)
		{
			_partitionDisarmAccess = value ? (byte)(_partitionDisarmAccess | (0x01 << number)) : (byte)(_partitionDisarmAccess & ~(0x01 << number));
		}
		public IDictionary<int, byte> Partitions { get { return GetPartitions(); } set { SetPartitions(value); } }
		public UserCategoryType Category { get { return Id == 0 ? UserCategoryType.Administrator : _category; } set { _category = value; } }
		public string Code { get; set; }
		public string Name { get { return _name; } set { SetName(value); } }
		/// <summary>
		/// Admin (id 0) and the unassigned user (id 255) show the bare name; others are prefixed
		/// with the id, e.g. id 3 named "Anna" shows "3. Anna". An empty name falls back to the
		/// default user name.
		/// </summary>
		public string DisplayName
		{
			get
			{
				string name = !string.IsNullOrEmpty(Name?.Trim())
					? Name
					: (Id == 0 ? Resource.Admin : string.Format(Resource.UserDefaultNameTemplate, Id));
				return Id == 0 || Id == 255 ? name : string.Format("{0}. {1}", Id, name);
			}
		}
		public string PhoneNumber { get; set; }
		public ICollection<ISmartTag> SmartTags { get; set; }
		public ICollection<IRemoteController> RemoteControllers { get; set; }
		#endregion


		public bool IsActive
		{
			// Compares with the empty string only, so a null Code counts as active.
			get { return Code != string.Empty; }
		}

		public User()
		{
			SupportsName = true;
			Name = string.Empty;
		}

		/// <summary>
		/// Name is not set here, so it stays null until it is assigned or deserialized.
		/// </summary>
		public User(IDevice device)
		{
			SupportsName = device.Properties.Support.UserName;
			SupportsUserNameInMemoryMap = device.Properties.Support.UserNameInMemoryMap;
		}

		/// <summary>
		/// Layout is the arm mask, the disarm mask, the category as a little-endian UInt16, an
		/// 8-byte code, then optionally a 32-byte name. Text fields end at the first zero byte or
		/// fill their block; for example, "1234" plus four zeros gives Code "1234".
		/// </summary>
		public virtual void Deserialize(BinaryReader reader)
		{
			_partitionArmAccess = reader.ReadByte();
			_partitionDisarmAccess = reader.ReadByte();
			Category = (UserCategoryType)reader.ReadUInt16();
			
			byte[] userCode = reader.ReadBytes(CodeSize);
			int lenght = Array.IndexOf(userCode, (byte)0);
			if (lenght < 0) lenght = userCode.Length;
			Code = Encoding.UTF8.GetString(userCode, 0, lenght);
			
			if (SupportsUserNameInMemoryMap)
			{
				byte[] userName = reader.ReadBytes(NameSize);
				lenght = Array.IndexOf(userName, (byte)0);
				if (lenght < 0) lenght = userName.Length;
				Name = Encoding.UTF8.GetString(userName, 0, lenght);
			}
		}
		public virtual void Serialize(BinaryWriter writer)
		{
			writer.Write(_partitionArmAccess);
			writer.Write(_partitionDisarmAccess);
			writer.Write((ushort)Category);
			// Write(string) adds a length prefix, and the padding is counted in chars. For
			// example, "1234" gives a prefix byte, four code bytes and four zero bytes. A Code
			// longer than 8 chars makes the array size negative, which throws.
			writer.Write(Code);
			writer.Write(new byte[CodeSize - Code.Length]);
			if (SupportsUserNameInMemoryMap)
			{
				writer.Write(_name);
				// Name padding is counted in UTF-8 bytes, and SetName keeps that count at 32 or
				// less.
				int length = NameSize - Encoding.UTF8.GetByteCount(_name);
				writer.Write(new byte[length]);
			}
		}

            


		/// <summary>
		/// Both masks are rebuilt from scratch, and Disarm is dropped while Category is NoDisarm,
		/// so set Category before Partitions. The byte cast discards partitions 8 to 31.
		/// </summary>
		private void SetPartitions(IDictionary<int, byte> value)
		{
			_partitionArmAccess = 0;
			_partitionDisarmAccess = 0;
			foreach (KeyValuePair<int, byte> pair in value)
			{
				int number = pair.Key;
				if ((pair.Value & PartitionsAccess.Arm) > 0)
					_partitionArmAccess |= (byte)(1 << number);

				if ((pair.Value & PartitionsAccess.Disarm) > 0 && Category != UserCategoryType.NoDisarm)
					_partitionDisarmAccess |= (byte)(1 << number);
			}
		}
		public IDictionary<int, byte> GetPartitions()
		{
			Dictionary<int, byte> partitions = new Dictionary<int, byte>();
			int mask = 1;
			// Scans 32 bits although only 8 can be set, and partitions with no access are left
			// out. For example, arm 0b101 and disarm 0b001 give {0: Arm|Disarm, 2: Arm}. The Id 0
			// rule is not applied here.
			for (int i = 0; i < 32; i++)
			{
				byte access = 0;
				if ((_partitionArmAccess & mask) > 0)
					access |= PartitionsAccess.Arm;
				if ((_partitionDisarmAccess & mask) > 0)
					access |= PartitionsAccess.Disarm;
				if (access > 0)
					partitions[i] = access;
				mask <<= 1;
			}
			return partitions;
		}
		private void SetName(string value)
		{

            // limit string to max possible byte count
            value = value.Trim();
            if (Encoding.UTF8.GetBytes(value).Length > NameSize)
            {
                // First cuts to at most 32 chars, then drops one char at a time until the UTF-8
                // form fits. For example, 20 two-byte chars (40 bytes) end as 16 chars (32 bytes).
                // A null value throws on Trim.
                value = value.Substring(0, Math.Min(NameSize, value.Length));

                // keep truncating the string till you have fit it within NameSize...
                while (Encoding.UTF8.GetBytes(value).Length > NameSize) value = value.Substring(0,(value.Length)-1).TrimEnd(new char[0]);

            }
			_name = value;
		}

		public override string ToString()
		{
			return Name;
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		public override bool Equals(object obj)
		{
			return Equals(obj as User);
		}
		/// <summary>
		/// Compares Id, partitions, category, code, name, phone number and activity; SmartTags,
		/// RemoteControllers and the support flags are not compared.
		/// </summary>
		public bool Equals(User other)
		{
			return other != null && 
				Id == other.Id 
				&& this.Partitions.DifferenceWith(other.Partitions).Count() == 0 
				&& Category == other.Category 
				&& Code == other.Code
				&& Name == other.Name
				&& PhoneNumber == other.PhoneNumber
				&& IsActive == other.IsActive;
		}

		public object Clone()
		{
			IUser other = this;
			byte id = other.Id;
			string name = (other.Name ?? string.Empty).StringClone();
			UserCategoryType category = other.Category;
			string code = other.Code.StringClone();
			IDictionary<int, byte> partitions = new Dictionary<int, byte>(other.Partitions);
			// Initializer order matters: Id is set before Category, and Category before
			// Partitions, so the NoDisarm filter sees the copied category. PhoneNumber, SmartTags
			// and RemoteControllers are not copied.
			return new User { Id = id, Name = name, Category = category, Code = code, Partitions = partitions, SupportsName = SupportsName, SupportsUserNameInMemoryMap = SupportsUserNameInMemoryMap };
		}
    }
}
