/*
 * Models a combo-box row whose items are time elements plus one custom entry, and turns the
 * current choice into a TimeValue through TimeElementFactory. A user selection goes through the
 * SelectedItem setter. That setter either opens a custom-value dialog via the MvvmCross navigation
 * service or hands the item to CustomValue. CustomValue snaps any value that maps to a listed
 * element back to that element, and otherwise keeps it as a custom value. SetSelectedValueTo and
 * LoadValueFrom set state from code by writing backing fields and raising notifications
 * themselves, so they never open the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Application.Core.Factories;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Models;
using MvvmCross;
using MvvmCross.Navigation;

namespace Application.Core.MvvmApp.Models.ListModels
{
	public class ComboBoxTimeItemModel : ListItemModel
	{
		//#################Properties#####################
		//################################################

		private IList<object> _comboBoxItems;

		/// <summary>
		/// Hidden rows report zero milliseconds. Otherwise a stored custom TimeValue wins over the
		/// selected item, and a selection that is not a TimeElement, such as null, gives null.
		/// </summary>
		public TimeValue SelectedValue
        {
			get
            {
				if (!IsVisible) return new TimeValue(TimeValue.TimeType.MS, 0);
				if (CustomValue is TimeValue value) return value;
				if (!(SelectedItem is TimeElement timeElement))
					return null;
				return TimeElementFactory.TimeValues[timeElement];
			}
        }

		public TimeValue SelectedValueInCustomValueType
		{
			get
			{
				return SelectedValue.AsTimeType(CustomValueType);
			}
		}

		/// <summary>
		/// Same lookup as SelectedValue but without the visibility check, so bindings still see the
		/// real choice while the row is hidden.
		/// </summary>
		public TimeValue SelectedValueObservable
		{
			get
			{
				if (CustomValue is TimeValue value) return value;
				if (!(SelectedItem is TimeElement timeElement))
					return null;
				return TimeElementFactory.TimeValues[timeElement];
			}
		}

		public TimeValue SelectedValueObservableInCustomValueType
		{
			get
			{
				return SelectedValueObservable.AsTimeType(CustomValueType);
			}
		}

		public object SelectedValueTimeElementObservable
		{
			get
			{
				var tmp = TimeElementFactory.GetTimeElement(SelectedValueObservable);
				if (tmp != TimeElement.UNKNOWN)
					return tmp;

				return CustomValue;
			}
		}

		public IList<object> ComboBoxItems
        {
			get
            {
				return _comboBoxItems;
            }
			set
            {
				SetProperty(ref _comboBoxItems, value);
				// Assigning a list runs the SelectedItem setter with its first item, or with null
				// for an empty or null list, so a list that starts with the custom entry opens the
				// dialog.
				SelectedItem = _comboBoxItems?.FirstOrDefault();
			}
        }

		public object CustomListItem { get; set; } = TimeElement.CUSTOM;

		public TimeValue.TimeType CustomValueType { get; set; } = TimeValue.TimeType.MIN;

		private bool _unknownValue = false;
		public bool UnknownValue
		{
			get => _unknownValue;
			set => SetProperty(ref _unknownValue, value);
		}

		protected IMvxNavigationService _navigationService { get; }

		/// <summary>
		/// Previous selection, kept so a cancelled custom dialog can return to it.
		/// </summary>
		object _lastSelectedItem;

		object _selectedItem;
		/// <summary>Gets or sets the current item in <see cref="ComboBoxItems"/>.</summary>
		public object SelectedItem
		{
			get
			{
				return _selectedItem;
			}
			set
			{
				// The setter never writes _selectedItem itself; the selection is stored by
				// SetSelectedValueTo, either when CustomValue finds the item in the list or when
				// the dialog finishes.
				_lastSelectedItem = _selectedItem;
				if (Equals(value, CustomListItem))
					DisplayCustomValueDialog();
				else
					CustomValue = value;
				RaisePropertyChanged(() => SelectedValueObservable);
				RaisePropertyChanged(() => SelectedValueTimeElementObservable);
			}
		}

		object _customValue;

		public object CustomValue
		{
			get
            {
				return _customValue;
            }
			set
            {
				// Values that are neither TimeValue nor TimeElement, including null, stay UNKNOWN
				// and are selected only if UNKNOWN itself is listed.
				var total = TimeElement.UNKNOWN;
				if (value is TimeValue val)
				{
					total = TimeElementFactory.GetTimeElement(val);
				}
				if(value is TimeElement element)
				{
					total = element;
				}
				// A value that maps to a listed element selects that element and clears the custom
				// value, so a list entry is never also kept as a custom duplicate.
				if(ComboBoxItems.Contains(total))
				{
					SetSelectedValueTo(total, true);
					RaisePropertyChanged(() => SelectedValueObservable);
					RaisePropertyChanged(() => SelectedValueTimeElementObservable);
					ChangeStateAction?.Invoke();
					return;
				}
				SetProperty(ref _customValue, value);
				RaisePropertyChanged(() => SelectedValueObservable);
				RaisePropertyChanged(() => SelectedValueTimeElementObservable);
				ChangeStateAction?.Invoke();
			}
		}
		/// <summary>Gets or sets the value that defines the input in the <see cref="CustomValueDialog"/>.</summary>
		public IValuedListItem<long> CustomValueSelector { get; set; }

		public ComboBoxTimeItemModel()
		{
			// The MvvmCross IoC container must be ready before this model is created.
			_navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
		}

		//################Methods#######################
		//##############################################

		async void DisplayCustomValueDialog()
		{
			// Runs as async void, so the SelectedItem setter returns before the dialog closes. The
			// selector is first filled with the current value expressed in CustomValueType.
			if (CustomValueSelector != null && SelectedValue != null)
				CustomValueSelector.Value = (long)SelectedValue.AsTimeType(CustomValueType).Value;
			var customValueDialogViewModel = Mvx.IoCProvider.IoCConstruct<CustomValueDialogViewModel>();
			// Without a selector no dialog is shown, and the result counts as no input.
			long res = CustomValueSelector == null ? long.MinValue : await _navigationService.Navigate<IValuedListItem<long>, long>(customValueDialogViewModel, CustomValueSelector);

			if (res == long.MinValue && _customValue == null)
				//the user did not input anything - revert to last item - no custom value is set
				SetSelectedValueTo(_lastSelectedItem, true);
			else
			{
				// The custom entry is the selected item while a custom value is set, as LoadValueFrom leaves it.
				SetSelectedValueTo(CustomListItem, false);
				// The stored value is read from the selector's ObservableValue rather than from
				// the navigation result. It goes through the CustomValue setter, which may still
				// snap it to a listed element.
				CustomValue = new TimeValue(CustomValueType, CustomValueSelector.ObservableValue);
			}
		}

		/// <summary>
		/// Writes the backing fields directly, so no dialog opens and ChangeStateAction does not
		/// run. Setting null first and then the value, each followed by a SelectedItem
		/// notification, makes bindings refresh even when the same item is set again. SetProperty
		/// gets this method's name, so the explicit RaisePropertyChanged calls announce the real
		/// properties.
		/// </summary>
		public async void SetSelectedValueTo(object value, bool removeCustom = true)
		{
			//tranquil change settings.
			//or else the configuration dialogs gets reninitialized.
			SetProperty(ref _selectedItem, null, nameof(SetSelectedValueTo));
			await RaisePropertyChanged(() => SelectedItem);
			SetProperty(ref _selectedItem, value, nameof(SetSelectedValueTo));
			await RaisePropertyChanged(() => SelectedItem);
			if(removeCustom)
			{
				SetProperty(ref _customValue, null, nameof(SetSelectedValueTo));
				await RaisePropertyChanged(() => CustomValue);
			}
			SetProperty(ref _unknownValue, false, nameof(SetSelectedValueTo));
			await RaisePropertyChanged(() => UnknownValue);
		}

		public void LoadValueFrom(double value, bool displayWrongValue = false)
		{
			LoadValueFrom(CustomValueType, value, displayWrongValue);
		}

		//loads a value from timeelement onto a list for display.
		public void LoadValueFrom(TimeValue.TimeType timeType, double value, bool displayWrongValue = false)
		{
			//fetch collection.
			var tmp = ComboBoxItems.OfType<TimeElement>();

			// An empty list clears the selection, and the lookup below still runs.
			if(!tmp.Any())
            {
				SetSelectedValueTo(null);
            }

			var total = TimeElementFactory.GetNearestTimeElement(tmp, timeType, value, out bool success);

			//if element exists - it's not a custom value.
			if (success)
            {
				SetSelectedValueTo(total);
				return;
            }
			//if we can display the invalid value - go.
			SetSelectedValueTo(displayWrongValue? total : CustomListItem);
			// Only a selector with bounds receives a custom value. The input is converted to
			// CustomValueType and clamped, so with Min 1 and Max 60 an input of 90 is stored as
			// 60.
			if (CustomValueSelector is IValuedBorderedListItem<long> borderedValue)
			{
				value = new TimeValue(timeType, value).AsTimeType(CustomValueType).Value;
				if (value < borderedValue.Min) value = borderedValue.Min;
				if (value > borderedValue.Max) value = borderedValue.Max;

				CustomValue = new TimeValue(CustomValueType, value);
			}
			// Set after SetSelectedValueTo, which resets UnknownValue to false.
			UnknownValue = displayWrongValue;
		}

        public override string ToSearchingString()
        {
			var s = base.ToSearchingString();
			var t = new Converters.EnumDescriptionToStringConverter();
			// The search text is the base text, a colon, and SelectedValue as rendered by
			// EnumDescriptionToStringConverter in the current culture.
			var x = t.Convert(SelectedValue, null, null, System.Globalization.CultureInfo.CurrentCulture);
			return $"{s}: {x}";
        }
    }
}
