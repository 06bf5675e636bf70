/*
 * Backs an editable text row in a list. It holds the stored text, a hint shown only while the text
 * is empty, a validation function and its error message. Validity is exposed through Validates and
 * through the IDataErrorInfo indexer. Setting Value also raises change notifications for the hint
 * and the raw value, then invokes ChangeStateAction if one is set. A hidden row reads as empty
 * only through Value.
 */
using System;
using System.ComponentModel;
using MvvmCross.Plugin.Messenger;
using Application.Core.Resources;
using Application.Core.Utils;

namespace Application.Core.MvvmApp.Models.ListModels
{
    public class TextListItemModel : ListItemModel, IDataErrorInfo, IHintItem
    {
        #region Fields
        protected string _value = string.Empty;
        private string _hintObservable = Resource.TextHint; 
        private string _hint = Resource.TextHint;
        private Func<string, bool> _nullableValueRegexAction;
        /// <summary>
        /// The default validator accepts everything, so a row without a validator always validates.
        /// </summary>
        private Func<string, bool> _valueRegexAction = v => true;
        private int _maxLength;
        private string _errorMessage = string.Empty;
        #endregion

        #region Properties
        public string Value
        {
            get
            {
                // A hidden row reads as empty, so HintObservable shows the hint and the indexer
                // tests empty text.
                if (!IsVisible)
                {
                    return string.Empty;
                }

                return _value;
            }

            set
            {
                SetProperty(ref _value, value);
                // The hint depends on Value, so it must be re-announced after each change, or a
                // bound hint would stay stale.
                RaisePropertyChanged(() => HintObservable);
                RaisePropertyChanged(() => ObservableValue);
                ChangeStateAction?.Invoke();
            }
        }

        public string ObservableValue
        {
            get
            {
                return _value;
            }
        }

        public string HintObservable
        {
            get
            {
                // The result is computed from Value, not from the _hintObservable field, which
                // this getter never reads. Value "abc" gives an empty string, and an empty Value
                // gives Hint.
                if (!String.IsNullOrEmpty(Value))
                {
                    return string.Empty;
                }

                return Hint;
            }

            set
            {
                SetProperty(ref _hintObservable, value);
            }
        }

        public string Hint
        {
            get
            {
                return _hint;
            }

            set
            {
                SetProperty(ref _hint, value);
                // Assigning through HintObservable raises its change notification, so views bound
                // to the hint refresh too.
                HintObservable = _hint;
            }
        }

        public override bool Validates
        {
            get
            {
                // Validates tests the stored text directly, so a hidden row is still judged by its
                // actual content.
                return _valueRegexAction(_value);
            }
        }
        public Func<string, bool> NullableValueRegexAction
        {
            get
            {
                return _nullableValueRegexAction;
            }
        }
        public Func<string, bool> ValueRegexAction
        {
            get
            {
                return _valueRegexAction;
            }

            set
            {
                SetProperty(ref _valueRegexAction, value);
                _nullableValueRegexAction = value;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                SetProperty(ref _errorMessage, value);
            }
        }

        public int MaxLength
        {
            get
            {
                return _maxLength;
            }

            protected set
            {
                SetProperty(ref _maxLength, value);
            }
        }
        #endregion

        #region Ctor
        public TextListItemModel(int maxLength)
        {
            MaxLength = maxLength;
        }

        public TextListItemModel(int maxLength, IMvxMessenger _messenger)
            : this(maxLength)
        {
        }
        #endregion

        #region IDataErrorInfo implementation
        public string Error
        {
            get
            {
                return null;
            }
        }
        public string this[string columnName]
        {
            get
            {
                // Only the Value column is checked, and it is read through the Value property, so
                // a hidden row is checked as an empty string. A failure returns ErrorMessage; an
                // empty string means no error.
                if (columnName == nameof(Value) && !ValueRegexAction(Value))
                {
                    return ErrorMessage;
                }

                return string.Empty;
            }
        }
        #endregion

        public override string ToSearchingString()
        {
            string searchString = base.ToSearchingString();
            // The hint stands in when there is no text. If the base returns "Name" and Value is
            // empty, the result is "Name: " followed by the hint.
            string valueString = string.IsNullOrEmpty(Value) ? Hint : Value;
            return searchString + ": " + valueString;
        }
    }
}
