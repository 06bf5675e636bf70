/*
 * A text row whose validator is Functions.IsOnlyDigits, so Validates and the error indexer accept
 * only digit text.
 */
using Application.Core.Utils;

namespace Application.Core.MvvmApp.Models.ListModels
{
    public class TextNumericListItemModel : TextListItemModel
    {
        public TextNumericListItemModel(int maxLength)
            : base(maxLength)
        {
            ValueRegexAction = Functions.IsOnlyDigits;
        }
    }
}
