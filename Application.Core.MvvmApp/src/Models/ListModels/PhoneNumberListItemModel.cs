using Application.Core.Resources;
using Application.Core.Utils;

namespace Application.Core.MvvmApp.Models.ListModels
{
	/// <summary>
	/// Phone number input whose validator also accepts an empty value.
	/// </summary>
	public class PhoneNumberListItemModel : TextListItemModel
	{
		public PhoneNumberListItemModel(int maxLength) : base(maxLength)
		{
            //Check the characters are convertable to Phone format
            //This list purposefully leaves some characters out
            ValueRegexAction = Functions.IsPhoneNumberEmptyable;
			Hint = Resource.EnterPhoneNumber.ToLower();
		}

	}
}
