/*
 * Device-specific smart tag observable that adds no members and hands the user collection and
 * smart tag straight to the smart tag base constructor.
 */
using System.Collections.Generic;

using Application.Core.Domain.SmartTag;
using Application.Core.Domain.Users;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels.Devices
{
	public class Stag30SmartTagObservable : SmartTagObservable
	{
		public Stag30SmartTagObservable(ICollection<IUser> users, ISmartTag smartTag)
			: base(users, smartTag)
		{
		}
	}
}
