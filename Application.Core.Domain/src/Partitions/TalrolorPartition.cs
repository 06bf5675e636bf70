using Application.Core.Resources;
using Application.Core.Utils;
using System;

namespace Application.Core.Domain.Partitions
{
	/// <summary>
	/// Раздел TALROLOR.
	/// </summary>
	public class TalrolorPartition : ITalrolorPartition
	{
        #region Implementation of IPartition

		/// <summary>
		/// Id раздела  (0..11).
		/// </summary>
		public short Id { get; set; }
		/// <summary>
		/// Номер раздела (1..12).
		/// </summary>
		public short Number => (short)(Id + 1);

		/// <summary>
		/// Наименование.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Отображаемое имя раздела
		/// </summary>
		public string DisplayName => !string.IsNullOrEmpty(Name?.Trim()) ? Name : GetDefaultName(Id);

		/// <summary>
		/// Отображаемое имя раздела полное (номер и имя).
		/// </summary>
		public string DisplayNameFull => $"{this.Number}. {this.DisplayName}";

		#endregion Implementation of IPartition

		#region Implementation of ITalrolorPartition

		/// <summary>
		/// Признак раздела по умолчанию. При постановке на охрану, если этот признак установлен,
		/// все входы, которые также установлены как разделы по умолчанию, снимутся с охраны.
		/// </summary>
		public bool IsDefault { get; set; }
		/// <summary>
		/// Время на выход (сек.).
		/// </summary>
		public short TimeForExit { get; set; }
		/// <summary>
		/// Время на тревогу (сек.).
		/// </summary>
		public short AlarmTime { get; set; }
		/// <summary>
		/// Признак звуковой сигнализации времени на вход.
		/// </summary>
		public bool IsSoundSignallingOfTimeForEntry { get; set; }
		/// <summary>
		/// Признак звуковой сигнализации времени на выход.
		/// </summary>
		public bool IsSoundSignallingOfTimeForExit { get; set; }
		/// <summary>
		/// Признак автоматической постановки на охрану. Если этот признак установлен,
		/// производится автоматическая постановка на охрану всех зон, которые также установлены как разделы по умолчанию.
		/// </summary>
		public bool IsAutoArmingTime { get; set; }
		/// <summary>
		/// Время автоматической постановки на охрану.
		/// </summary>
		public TimeSpan AutoArmingTime { get; set; }
		/// <summary>
		/// Признак автоматических снятий с охраны. Если этот признак установлен,
		/// производится автоматическое снятие с охраны всех зон, которые также установлены как разделы по умолчанию.
		/// </summary>
		public bool IsAutoDisarmingTime { get; set; }
		/// <summary>
		/// Время автоматического снятия с охраны.
		/// </summary>
		public TimeSpan AutoDisarmingTime { get; set; }
		#endregion Implementation of ITalrolorPartition

		#region Public method

		/// <summary>
		/// Наименование по умолчанию.
		/// </summary>
		/// <returns></returns>
		public static string GetDefaultName(short id)
		{
			// Id is zero-based and the default name shows Number, so Id 0 is formatted as "1".
			return string.Format(Resource.PartitionDefaultNameTemplate, (id + 1).ToString());
		}

		#endregion Public method

		#region Implementation of ICloneable

		/// <summary>
		/// Every ITalrolorPartition field is copied, so the clone carries the arming, disarming and
		/// sound settings as well as the identity and name.
		/// </summary>
		public object Clone()
		{
			// Reading through the interface means the copy takes the values the ITalrolorPartition
			// contract exposes.
			var other = this as ITalrolorPartition;
			return new TalrolorPartition
			{
				Id = other.Id,
				AlarmTime = other.AlarmTime,
				IsDefault = other.IsDefault,
				IsSoundSignallingOfTimeForEntry = other.IsSoundSignallingOfTimeForEntry,
				IsSoundSignallingOfTimeForExit = other.IsSoundSignallingOfTimeForExit,
				Name = Functions.StringClone(other.Name),
				TimeForExit = other.TimeForExit,
				IsAutoArmingTime = other.IsAutoArmingTime,
				AutoArmingTime = other.AutoArmingTime,
				IsAutoDisarmingTime = other.IsAutoDisarmingTime,
				AutoDisarmingTime = other.AutoDisarmingTime,
			};
		}
		#endregion Implementation of ICloneable
	}
}
