/*
 * Editable user model. The constructor copies a domain user's fields and builds its partition
 * access map. The name properties derive display text from Id, Name and the ID-format flag, and
 * the access methods read and set per-partition arm and disarm bits. Clone converts the edited
 * state back through UserFactory.
 */
using Application.Core.Domain.Partitions;
using Application.Core.Domain.Users;
using Application.Core.Factories;
using Application.Core.Resources;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.Models.ListModels;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
	public class UserObservable : MvxNotifyPropertyChanged, System.ComponentModel.INotifyPropertyChanged, Application.Core.Domain.Users.IUser, System.ICloneable, VALNOTEC.Config.Two.Core.Models.IListItem, VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels.IPartitionDisplayer
	{
		public byte Id
		{
			get => _id;
			set => SetProperty(ref _id, value);
		}

		public string Name
		{
			get => _name;
			set
			{
				SetProperty(ref _name, value);
				RaisePropertyChanged(() => DisplayName);
			}
		}

		public IList<ListItemPartitionModel> PartitionInfo
		{
			get => _partitionInfo;
			set => SetProperty(ref _partitionInfo, value);
		}

		public bool DisplayCategory
		{
			get => _displayCategory;
			set
			{
				SetProperty(ref _displayCategory, value);
				// With the category shown the name takes one row; with it hidden, the name spans
				// two.
				NameRowSpan = value ? 1 : 2;
			}
		}

		public int NameRowSpan
		{
			get => _nameRowSpan;
			set => SetProperty(ref _nameRowSpan, value);
		}

		public virtual string IconResourceName
		{
			get
			{
				return "Account";
			}
		}

		/// <summary>
		/// The admin and unassigned IDs show their name alone; other users get their ID as a
		/// prefix, e.g. Id 5 with a blank Name gives "5. " followed by the default name.
		/// </summary>
		public virtual string DisplayName
		{
			get
			{
				if (Id == UserFactory.AdminUserId || Id == UserFactory.UnassignedUserId)
				{
					if (!string.IsNullOrEmpty(Name?.Trim()))
					{
						return Name;
					}
					return GetDefaultName;
				}
				else
				{
					string text;
					if (string.IsNullOrEmpty(Name?.Trim()))
					{
						text = GetDefaultName;
					}
					else
					{
						text = Name;
					}
					return string.Format("{0}. {1}", Id, text);
				}
			}
		}
		/// <summary>
		/// With A1D8 IDs every user, ID 0 included, gets the numbered template; otherwise ID 0 gets
		/// the admin label.
		/// </summary>
		public string GetDefaultName
		{
			get
			{
				if (isA1D8UserIds)
				{
					return string.Format(Resource.UserDefaultNameTemplate, UserId);
				}
				if (Id != 0)
				{
					return string.Format(Resource.UserDefaultNameTemplate, UserId);
				}
				return Resource.Admin;
			}
		}
		/// <summary>
		/// Formats Id with Converters.ToA1A8Standard when the A1D8 flag is set, and as a plain
		/// decimal number otherwise.
		/// </summary>
		string UserId
		{
			get
			{
				if (isA1D8UserIds)
				{
					return Converters.ToA1A8Standard(Id);
				}
				return Id.ToString();
			}
		}
		public UserCategoryType Category
		{
			get => _category;
			set => SetProperty(ref _category, value);
		}

		public string Code
		{
			get => _code;
			set => SetProperty(ref _code, value);
		}

		public bool IsActive
		{
			get
			{
				// Only an empty code marks the user inactive; a null code counts as active.
				return Code != string.Empty;
			}
		}

		/// <summary>
		/// number must already be a key in Partitions or the lookup throws; each value is a byte of
		/// PartitionsAccess flags.
		/// </summary>
		public bool GetPartitionArmAccess(int number)
		{
			return (this._partitions[number] & PartitionsAccess.Arm) > 0;
		}

		public bool GetPartitionDisarmAccess(int number)
		{
			// Disarm access is denied to the NoDisarm category even when the bit is set.
			return (this._partitions[number] & PartitionsAccess.Disarm) > 0 && this._category != UserCategoryType.NoDisarm;
		}

		/// <summary>
		/// Adds a zero entry for an unknown partition, then sets or clears the Arm bit. Partitions
		/// is raised by hand because the dictionary is changed in place, which SetProperty does not
		/// report.
		/// </summary>
		public void SetPartitionArmAccess(int number, bool value)
		{
			if (!Partitions.ContainsKey(number))
			{
				this._partitions[number] = 0;
			}
			if (value)
			{
				this._partitions[number] |= PartitionsAccess.Arm;
			}
			else
			{
				this._partitions[number] &= (byte)~PartitionsAccess.Arm;
			}
			RaisePropertyChanged(() => Partitions);
		}

		public void SetPartitionDisarmAccess(int number, bool value)
		{
			if (!Partitions.ContainsKey(number))
			{
				this._partitions[number] = 0;
			}
			// For a NoDisarm user a request to grant becomes a clear, so the bit can never be set.
			if (value && this._category != UserCategoryType.NoDisarm)
			{
				this._partitions[number] |= PartitionsAccess.Disarm;
			}
			else
			{
				this._partitions[number] &= (byte)~PartitionsAccess.Disarm;
			}
			RaisePropertyChanged(() => Partitions);
		}

		public IDictionary<int, byte> Partitions
		{
			get => _partitions;
			set => SetProperty(ref _partitions, value);
		}

		/// <summary>
		/// A single shared instance: every GetUnassignedUser call returns it, so changes made
		/// through any caller are seen by all.
		/// </summary>
		static readonly UserObservable _unassignedUser = new UserObservable(UserFactory.GetUnassignedUser(), 0, false);
		public UserObservable(IUser user, int partitionsCount, bool a1d8UserIds)
		{
			Id = user.Id;
			Name = Functions.StringClone(user.Name, false);
			Category = user.Category;
			Code = Functions.StringClone(user.Code, false);
			IDictionary<int, byte> dictionary;
			// Id is a byte, so only ID 0 takes this branch and gets the admin map for
			// partitionsCount partitions. Other users get a copy of their own map, so edits here
			// leave the source user unchanged.
			if (user.Id <= 0)
			{
				dictionary = PartitionsAccess.GetAdminPartitionsAccess(partitionsCount);
			}
			else
			{
				dictionary = new Dictionary<int, byte>(user.Partitions);
			}
			Partitions = dictionary;
			DisplayCategory = true;
			isA1D8UserIds = a1d8UserIds;
		}

		public override string ToString()
		{
			return DisplayName;
		}

		/// <summary>
		/// Matches any IUser with the same Id, Category, Code and Name, not only UserObservable
		/// instances.
		/// </summary>
		public override bool Equals(object obj)
		{
			IUser user = obj as IUser;
			return user != null && user.Id == Id && user.Category == Category && user.Code == Code && user.Name == Name;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static UserObservable GetUnassignedUser()
		{
			return UserObservable._unassignedUser;
		}

		public object Clone()
		{
			return UserFactory.GetUser(this);
		}

		/// <summary>
		/// Pads with '0' or truncates to newLength: code "1234" becomes "123400" for 6 and "12" for
		/// 2, and an equal length returns a copy.
		/// </summary>
		public string GetUpdatedCode(int newLength)
		{
			string code = Code;
			int length = code.Length;
			string result;
			if (length < newLength)
			{
				result = Code.PadRight(newLength, '0');
			}
			else
			{
				if (length > newLength)
				{
					result = Code.Substring(0, newLength);
				}
				else
				{
					result = Functions.StringClone(Code, false);
				}
			}
			return result;
		}

		byte _id;
		string _name;
		IList<ListItemPartitionModel> _partitionInfo;
		bool _displayCategory;
		int _nameRowSpan = 1;
		bool isA1D8UserIds;
        private Application.Core.Domain.Users.UserCategoryType _category;
        private string _code;
        private IDictionary<int, byte> _partitions;
    }
}
