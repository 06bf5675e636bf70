using Application.Core.Utils;

namespace Application.Core.MvvmApp.Models.ListModels
{
	/// <summary>
	/// Text input restricted to hex characters.
	/// </summary>
	public class HexTextListItemModel : TextListItemModel
	{
		public HexTextListItemModel(int maxLength) : base(maxLength)
		{
			//Check the characters are convertable to hex caracters.
			//This list purposefully leaves some characters out
			ValueRegexAction = Functions.IsOnlyHexCharacters;
		}
	}
}
