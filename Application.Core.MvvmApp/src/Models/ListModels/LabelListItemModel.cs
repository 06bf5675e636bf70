/*
 * Extends a list row with a header text and hint texts for binding.
 */
using Application.Core.Resources;

namespace Application.Core.MvvmApp.Models.ListModels
{
	public class LabelListItemModel : ListItemModel
	{
		private string _header = string.Empty;
		public string Header
		{
			get => _header;
			set
			{
				SetProperty(ref _header, value);
				// Changing the header notifies listeners through ChangeStateAction.
				ChangeStateAction?.Invoke();
			}
		}

		private string _hintObservable = Resource.TextHint;
		public string HintObservable
		{
			get
			{
				// The hint is hidden as soon as Text has content.
				if(!string.IsNullOrEmpty(Text))
					return string.Empty;
				return _hintObservable;
			}
			set => SetProperty(ref _hintObservable, value);
		}

		string _hint = Resource.TextHint;
		public string Hint
		{
			get => _hint;
			set
			{
				SetProperty(ref _hint, value);
				// Hint is also copied into HintObservable so that bound hints update.
				HintObservable = _hint;
			}
		}

		public string VisibleValue
		{
			get
			{
				if (!IsVisible)
					return string.Empty;
				return _header;
			}
		}
	}
}
