/*
 * Defines the wired output variant of TalrolorOutput, adding a SnapL id offset constant and a
 * Clone that builds a new TalrolorWiredOutput.
 */
using Application.Core.Domain.Snap.Packets;
using Application.Core.Utils;
using System.Linq;

namespace Application.Core.Domain.Outputs
{
	/// <summary>
	/// Проводной выход/выключатель.
	/// </summary>
    public class TalrolorWiredOutput : TalrolorOutput
	{
		/// <summary>
		/// Смещение для определения секции.
		/// </summary>
		public const int SNAPL_ID_OFFSET = 2000;

		#region Implementation of ICloneable

		public override object Clone()
		{
			var other = this as ITalrolorOutput;
			// Partitions is copied into a new dictionary and each SnapL section is cloned, so
			// editing the copy's collections leaves this object's untouched. Duration is copied
			// too, so IsBistable matches.
			return new TalrolorWiredOutput
			{
				Id = other.Id,
				Duration = other.Duration,
				Name = Functions.StringClone(other.Name),
				Partitions = new System.Collections.Generic.Dictionary<short, bool>(other.Partitions),
				Type = other.Type,
				IsEmergencyButtonFire = IsEmergencyButtonFire,
				IsEmergencyButtonHelp = IsEmergencyButtonHelp,
				IsEmergencyButtonPanic = IsEmergencyButtonPanic,
				// SnapLSections.
				SnapLSections = SnapLSections.Select(e => e.Clone() as SectionValue).ToList(),

			};
		}

		#endregion Implementation of ICloneable
	}
}
