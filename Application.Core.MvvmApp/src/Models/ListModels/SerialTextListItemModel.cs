using Application.Core.Utils;

namespace Application.Core.MvvmApp.Models.ListModels
{
	/// <summary>
	/// Text input for device serial numbers whose length limit can change later.
	/// </summary>
	public class SerialTextListItemModel : TextListItemModel
	{
		public SerialTextListItemModel(int maxLength) : base(maxLength)
		{
			//Check the characters are convertable to device serialID caracters.
			//This list purposefully leaves some characters out
			ValueRegexAction = Functions.IsWirelessDeviceSerialNumberCharacter;
		}

		public void UpdateMaxLength(int maxLength)
		{
			MaxLength = maxLength;
		}
	}
}
