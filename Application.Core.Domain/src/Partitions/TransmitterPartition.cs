using Application.Core.Resources;
using Application.Core.Utils;

namespace Application.Core.Domain.Partitions
{
	/// <summary>
	/// Раздел передатчика.
	/// </summary>
    public class TransmitterPartition : ITransmitterPartition
    {
        #region Implementation of IPartition

		/// <summary>
		/// Id раздела  (0..31).
		/// </summary>
		public short Id { get; set; }
		/// <summary>
		/// Номер раздела (1..32).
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

		#region Implementation of ITransmitterPartition
		/// <summary>
		/// Время на выход ( секунды).
		/// </summary>
		public short TimeForExit { get; set; }
		/// <summary>
		/// Время на вход (секунды).
		/// </summary>
		public short TimeForEntry { get; set; }

		/// <summary>
		/// Признак раздела по умолчанию. При постановке на охрану, если этот признак установлен,
		/// все входы, которые также установлены как разделы по умолчанию, снимутся с охраны.
		/// </summary>
		public bool IsDefault { get; set; }
		#endregion Implementation of ITransmitterPartition

		/// <summary>
		/// Not copied by Clone, so a cloned partition has ArmingInputNumber 0.
		/// </summary>
		public int ArmingInputNumber { get; set; }

		/// <summary>
		/// Наименование по умолчанию.
		/// </summary>
		/// <returns></returns>
		public static string GetDefaultName(short id)
		{
			// Same scheme as TalrolorPartition: Id 0 gives the text for number 1.
			return string.Format(Resource.PartitionDefaultNameTemplate, (id + 1).ToString());
		}

		#region Implementation of ICloneable

	    /// <summary>
	    /// Only Id, Name, TimeForExit and TimeForEntry are copied. IsDefault comes out false and
	    /// ArmingInputNumber comes out 0 in the clone.
	    /// </summary>
	    public object Clone()
	    {
		    var other = this as ITransmitterPartition;
			return new TransmitterPartition
			{
				Id = other.Id,
				Name = Functions.StringClone(other.Name),
				TimeForExit = other.TimeForExit,
				TimeForEntry = other.TimeForEntry
			};
	    }

	    #endregion Implementation of ICloneable
	}
}
