/*
 * Administrator user model: like UserObservable but with its own icon and a display name without
 * the numeric prefix that ordinary users get.
 */
using Application.Core.Domain.Users;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
	public class AdminObservable : UserObservable
	{
		public override string IconResourceName
		{
			get
			{
				return "AccountTie";
			}
		}

		public override string DisplayName
		{
			get
			{
				if (!string.IsNullOrEmpty(Name?.Trim()))
				{
					return Name;
				}
				return GetDefaultName;
			}
		}

		public AdminObservable(IUser user, int partitionsCount, bool isA1D8Ids) : base(user, partitionsCount, isA1D8Ids)
		{
		}
	}
}
