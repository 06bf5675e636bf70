using System;
using Application.Core.Utils;

namespace Application.Core.Domain.ConnectionChannel
{
	/// <summary>
	/// Базовые параметры сервера.
	/// </summary>
	public class ServerBaseInfo : ICloneable
	{
		/// <summary>
		/// Признак действующего сервера (если false, то это резервных сервер).
		/// </summary>
		public bool IsActive { get; set; }
		/// <summary>
		/// Адрес сервера.
		/// </summary>
		public string Address { get; set; }
		/// <summary>
		/// Порт.
		/// </summary>
		public string Port { get; set; }

		#region Implementation of ICloneable
		/// <summary>
		/// Clones the strings, so the copy does not share the Address and Port references with the
		/// source.
		/// </summary>
		public object Clone()
		{
			return new ServerBaseInfo
			{
				IsActive = IsActive,
				Address = Functions.StringClone(Address),
				Port = Functions.StringClone(Port)
			};
		}
		#endregion Implementation of ICloneable
	}
}
