/*
 * Models a bounded whole-number input row. Value and ObservableValue share one backing field: both
 * setters clamp to Min and Max, store the result, notify the twin property and run
 * ChangeStateAction. Only Value's getter reports 0 for a hidden row. The constructor resolves the
 * messenger and wires ValueRestored to show a snackbar saying why a value was reset.
 */
using Application.Core.Factories;
using Application.Core.MvvmApp.Messages;
using Application.Core.Resources;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Application.Core.MvvmApp.Models.ListModels
{
    public class NumericListItemModel : ListItemModel, IHintItem, IValuedBorderedListItem<long>, IRestorableListItem
    {
        private long _value;
        public long Value
        {
            get
            {
                if (!IsVisible)
                    return 0;
                return _value;
            }
            set
            {
                // Clamping example: with Min 0 and Max 100, setting 150 stores 100.
                if (value < Min)
                    value = Min;
                if (value > Max)
                    value = Max;
                SetProperty(ref _value, value);
                RaisePropertyChanged(() => ObservableValue);

                ChangeStateAction?.Invoke();
            }
        }
        public long ObservableValue
        {
            get => _value;
            set
            {
                if (value < Min)
                    value = Min;
                if (value > Max)
                    value = Max;

                //use the inputted value as value.
                SetProperty(ref _value, value);
                RaisePropertyChanged(() => Value);

                ChangeStateAction?.Invoke();
            }
        }
     
        /// <summary>
        /// The default bounds span the whole long range, so nothing is clamped until they are set.
        /// </summary>
        public long Min { get; set; } = long.MinValue;

        public long Max { get; set; } = long.MaxValue;

        /// <summary>
        /// Counts the characters of Max's text: Max 100 gives 3, and the default long.MaxValue
        /// gives 19. Min's sign is not counted.
        /// </summary>
        public int MaxLength => Max.ToString().Length;

        string _sufix;
        public string Sufix { get => _sufix; set => SetProperty(ref _sufix, value); }

        string _hintObservable = string.Empty;
        public string HintObservable
        {
            get => _hintObservable; 
            set => SetProperty(ref _hintObservable, value); 
        }

        string _hint = Resource.Value;
        public string Hint 
        { 
            get => _hint; 
            set
            {
                SetProperty(ref _hint, value);
                // Copies into HintObservable, which stays empty until Hint is set.
                HintObservable = _hint;
            }
        }


        /// <summary>Value is restored.</summary>
        public System.Action<bool> ValueRestored { get; set; }

        //Simple constructor.
        public NumericListItemModel() : base()
        {
            var _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            // true selects the out-of-range message and false the wrong-value message.
            ValueRestored += outOfRange =>
            {
                var str = outOfRange ? Resource.OutOfRangeValueProperSet : Resource.WrongValueProperSet;
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(str)));
            };
        }

        public override string ToSearchingString()
        {
            // Appends the visibility-aware Value, so a hidden row searches with 0 after the colon.
            return base.ToSearchingString() + ": "  + Value.ToString();
        }
    }
}
