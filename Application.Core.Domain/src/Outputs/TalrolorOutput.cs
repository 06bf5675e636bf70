using Application.Core.Domain.Snap.Packets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Domain.Outputs
{
	/// <summary>
	/// Выход TALROLOR (CA, DCA).
	/// </summary>
	public abstract class TalrolorOutput : ITalrolorOutput
	{
		#region Implementation of IOutput

		/// <summary>
		/// Id выхода/выключателя (0..(Максимальное количество выходов/выключателей -1)).
		/// </summary>
		public ushort Id { get; set; }
		/// <summary>
		/// Наименование.
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// Тип.
		/// </summary>
		public OutputType Type { get; set; }
		/// <summary>
		/// Длительность (в секундах).
		/// </summary>
		public uint Duration { get; set; }
		/// <summary>
		/// Кнопка "пожар" 
		/// (только для выхода типа Input).
		/// </summary>
		public bool IsEmergencyButtonFire { get; set; }
		/// <summary>
		/// Кнопка "помощь" 
		/// (только для выхода типа Input).
		/// </summary>
		public bool IsEmergencyButtonHelp { get; set; }
		/// <summary>
		/// Кнопка "тревожная кнопка" 
		/// (только для выхода типа Input).
		/// </summary>
		public bool IsEmergencyButtonPanic { get; set; }
		/// <summary>
		/// Признак - триггерный ли выход/выключатель.
		/// </summary>
		public bool IsBistable => Duration == 0;

		#endregion Implementation of IOutput

		/// <summary>
		/// Глобальные разделы, которые установлены для данного выхода.
		/// </summary>
		public IDictionary<short, bool> Partitions { get; set; }

		#region Implementation of ICloneable

		/// <summary>
		/// Partitions and SnapLSections both start empty, so Equals and Clone can enumerate them
		/// without null checks.
		/// </summary>
		protected TalrolorOutput()
		{
			Partitions = new Dictionary<short, bool>();
			SnapLSections = new List<SectionValue>();
		}

		/// <summary>
		/// Одинаковые ли объекты.
		/// </summary>
		/// <param name="obj">Объект для сравнения.</param>
		/// <returns>Признак - одинаковые ли объекты.</returns>
		public override bool Equals(object obj)
		{
			var other = obj as TalrolorOutput;
			if (other == null)
			{
				return false;
			}

			// Only partitions set to true take part. A key stored as false counts the same as a
			// missing key.
			var list1 = Partitions.Where(e => e.Value).ToList();
			var list2 = other.Partitions.Where(e => e.Value).ToList();
			if (list1.Count != list2.Count)
			{
				return false;
			}

			for (var i = 0; i < list1.Count; i++)
			{
				// The enabled keys are compared by position in dictionary enumeration order. Equal
				// sets that were inserted in a different order can therefore compare unequal.
				if (list1.ElementAt(i).Key != list2.ElementAt(i).Key)
				{
					return false;
				}
			}

			// SnapLSections is not part of equality.
			if ((Id != other.Id) ||
				(Name != other.Name) ||
				(Type != other.Type) ||
				(Duration != other.Duration) ||
				(IsEmergencyButtonFire != other.IsEmergencyButtonFire) ||
				(IsEmergencyButtonHelp != other.IsEmergencyButtonHelp) ||
				(IsEmergencyButtonPanic != other.IsEmergencyButtonPanic))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Uses the reference hash while Equals compares by value, so equal outputs can land in
		/// different hash buckets.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public abstract object Clone();

		#endregion Implementation of ICloneable

		#region Implementation of ISnaplSupported
		/// <summary>
		/// Секции SnapL.
		/// </summary>
		public ICollection<SectionValue> SnapLSections { get; set; } = new List<SectionValue>();
		#endregion Implementation of ISnaplSupported
	}
}
