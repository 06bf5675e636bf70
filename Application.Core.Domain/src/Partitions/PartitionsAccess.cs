using System.Collections.Generic;

namespace Application.Core.Domain.Partitions
{
	/// <summary>
	/// Права доступа к разделам.
	/// </summary>
	public static class PartitionsAccess
	{
		/// <summary>
		/// Разрешение на управление.
		/// </summary>
		public static byte Arm = 1;

		/// <summary>
		/// Разрешения на управление и снятие с охраны по умолчанию для нового наименования типа устройства.
		/// </summary>
		/// <param name="partitionsCount">Количетсво разделов.</param>
		/// <returns>Установленные разрешения для разделов.</returns>
		public static IDictionary<int, byte> GetAdminPartitionsAccess(int partitionsCount)
		{
			// Keys are zero-based partition indexes from 0 to partitionsCount - 1. A count of zero
			// or less returns an empty dictionary.
			var retValue = new Dictionary<int, byte>();
			for (var i = 0; i < partitionsCount; i++)
			{
				// Arm | Disarm = 1 | 2 = 3, which grants both rights to every partition.
				retValue[i] = (byte)(Arm | Disarm);
			}
			return retValue;
		}

		/// <summary>
		/// Разрешение на выключение.
		/// </summary>
		public static byte Disarm = 2;
	}
}
