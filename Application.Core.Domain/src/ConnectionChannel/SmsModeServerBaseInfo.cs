using System;

namespace Application.Core.Domain.ConnectionChannel
{
	/// <summary>
	/// Базовые параметры сервера (SMS).
	/// </summary>
	public class SmsModeServerBaseInfo : ICloneable
	{
		/// <summary>
		/// Номер телефона.
		/// </summary>
		public string PhoneNumber { get; set; }

		#region Implementation of ICloneable
		public object Clone()
		{
			// The string reference is shared. Strings are immutable, so the copy still stays
			// independent.
			return new SmsModeServerBaseInfo
			{
				PhoneNumber = PhoneNumber,
			};
		}
		#endregion Implementation of ICloneable
	}
}
