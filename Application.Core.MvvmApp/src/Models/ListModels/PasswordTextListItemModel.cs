/*
 * Models a text input row whose Value setter accepts only strings that pass ValueRegexAction and
 * silently ignores the rest. Accepted input becomes LastProperValue and toggles the hint, which
 * shows only while the value is empty. SetAnyValue writes a value from code without validation.
 * When the row is built with a messenger, ValueRestored shows a snackbar and re-announces Value
 * and HintObservable.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Application.Core.Resources;
using Application.Core.Utils;
using Application.Core.Factories;
using Application.Core.MvvmApp.Messages;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Application.Core.MvvmApp.Models.ListModels
{
	public class PasswordTextListItemModel : ListItemModel, IDataErrorInfo, IHintItem
	{
		string _value = string.Empty;

		public string Value
		{
			get => _value;
			// Rejected input leaves Value and LastProperValue unchanged and raises nothing.
			set
            {
				//If value is valid according to the regex.
				if (ValueRegexAction(value))
				{
					SetProperty(ref _value, value);
					LastProperValue = _value;
					// Clearing the value to "" shows Hint again; any text hides it.
					HintObservable = string.IsNullOrEmpty(value) ? Hint : string.Empty;
					ChangeStateAction?.Invoke();
				}

			}
		}

		/// <summary>
		/// Last Value that was accepted by the script (Regex wise and maxlength wise)
		/// </summary>
		public string LastProperValue { get; protected set; } = string.Empty;

		string _hintObservable = Resource.TextHint;
		public string HintObservable 
		{ 
			get => _hintObservable; 
			set => SetProperty(ref _hintObservable, value); 
		}

		string _hint = Resource.TextHint;
		public string Hint 
		{ 
			get => _hint; 
			set
			{
				SetProperty(ref _hint, value);
				HintObservable = _hint;
			}
		}

		bool _displayValue;
		public bool DisplayValue
		{
			get => _displayValue;
			set => SetProperty(ref _displayValue, value);
		}

		bool _canPeek;
		public bool CanPeek
		{
			get => _canPeek;
			set => SetProperty(ref _canPeek, value);
		}

		bool _isNumericOnly = true;
		public bool IsNumericOnly
		{
			get => _isNumericOnly;
			set
            {
				SetProperty(ref _isNumericOnly, value);
				
            }
		}

		string _errorMessage = Resource.TextBoxValidationError;
		public string ErrorMessage
		{
			get => _errorMessage;
			set => SetProperty(ref _errorMessage, value);
		}

		/// <summary>
		/// Runs the current validator on the stored value, so a value placed by SetAnyValue can
		/// fail.
		/// </summary>
		public bool Validates => _valueRegexAction(_value);

		public string RestoreValueMessage { get; set; } = Resource.WrongCodePreviousRestored;
		
		/// <summary>Value is restored on the model - no labels are affected.</summary>
		public Action ValueRestored { get; set; }

		/// <summary>
		/// The default validator accepts every string.
		/// </summary>
		Func<string, bool> _valueRegexAction = (v) => true;
		public Func<string, bool> ValueRegexAction 
		{ 
			get => _valueRegexAction; 
			set => SetProperty(ref _valueRegexAction, value); 
		}

		//This is the Value that is set from the external by the viewModel.
		public void SetAnyValue(string value)
		{
			// Bypasses the validator and leaves LastProperValue untouched.
			SetProperty(ref _value, value);
			HintObservable = string.IsNullOrEmpty(value) ? Hint : string.Empty;
			RaisePropertyChanged(() => Value);
			RaisePropertyChanged(() => HintObservable);
			ChangeStateAction?.Invoke();
		}

		public string VisibleValue
		{
			get
			{
				// Hidden rows expose an empty string.
				if (!IsVisible)
					return string.Empty;
				return _value;
			}
		}

		/// <summary>
		/// Stored for binding; the Value setter here does not compare against it.
		/// </summary>
		private int _maxLength = int.MaxValue;
		public int MaxLength
		{
			get => _maxLength;
			set
			{
				SetProperty(ref _maxLength, value);
			}
		}

		//Simple constructor.
		public PasswordTextListItemModel(int maxLength) : base()
		{
			MaxLength = maxLength;
			// Setting Hint also copies it into HintObservable.
			Hint = Resource.EnterCode;
            
        }

		public PasswordTextListItemModel(int maxLength, IMvxMessenger _messenger) : this(maxLength)
		{
			// Only this constructor subscribes the snackbar handler; the single-argument
			// constructor leaves ValueRestored null.
			ValueRestored += () =>
			{
				_messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(RestoreValueMessage)));
				//_value will already be properly set.
				RaisePropertyChanged(() => Value);
				RaisePropertyChanged(() => HintObservable);

			};
		}

		//IDataErrorInfo unused
		public string Error => null;

		public string this[string columnName]
		{
			get
			{
				// No per-property errors are reported.
				return string.Empty;
			}
		}
	}
}
