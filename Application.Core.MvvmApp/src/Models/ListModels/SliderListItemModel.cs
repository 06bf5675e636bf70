/*
 * Models a slider row with a bounded value, tick and step settings, and a text-plus-suffix label.
 * Value and ObservableValue share one field: both setters clamp, notify the twin and run
 * ChangeStateAction, and only Value reads 0 while hidden. The constructor resolves the messenger
 * and wires ValueRestored to a snackbar alert.
 */
using System;
using Application.Core.Factories;
using Application.Core.MvvmApp.Messages;
using Application.Core.Resources;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Application.Core.MvvmApp.Models.ListModels
{
	public class SliderListItemModel : ListItemModel, IValuedBorderedListItem<long>, IRestorableListItem
	{
		private long _tickFrequency = 1;
		private long _smallChange = 1;
		private double _largeChange = 10;

		long _value;
		public long Value
		{
			get
			{
				if (!IsVisible) return 0;
				return _value;
			}
			set
			{
				if (value < Min) value = Min;
				if (value > Max) value = Max;
				SetProperty(ref _value, value);
				RaisePropertyChanged(() => ObservableValue);
				ChangeStateAction?.Invoke();
			}
		}
		public long ObservableValue
		{
			get
            {
				return _value;
            }
			set
            {
				if (value < Min) value = Min;
				if (value > Max) value = Max;
				SetProperty(ref _value, value);
				RaisePropertyChanged(() => Value);
				ChangeStateAction?.Invoke();
			}
		}

		/// <summary>
		/// Min and Max start at 0, so every value clamps to 0 until they are set; set the bounds
		/// before Value.
		/// </summary>
		long _maxValue;
		public long Max { get => _maxValue; set => SetProperty(ref _maxValue, value); }

		long _minValue;
		public long Min { get => _minValue; set => SetProperty(ref _minValue, value); }


		string _sufix;
		public string Sufix
		{
			get => _sufix;
			set
			{
				SetProperty(ref _sufix, value);
				RaisePropertyChanged(() => TextAndSufix);

			}
		}

		string _text;
		/// <summary>
		/// Hides ListItemModel.Text with its own field, so base members that read Text, such as
		/// ToSearchingString, do not see this value.
		/// </summary>
		public new string Text
		{
			get => _text;
			set
			{
				SetProperty(ref _text, value);
				RaisePropertyChanged(() => TextAndSufix);

			}
		}

		public string TextAndSufix
		{
			get
			{
				// Text and Sufix are joined with one space, so a null Sufix leaves a trailing
				// space.
				return Text + " " + Sufix;
			}
		}

		public long TickFrequency { get => _tickFrequency; set => SetProperty(ref _tickFrequency, value); }

		public long SmallChange { get => _smallChange; set => SetProperty(ref _smallChange, value); }

		public double LargeChange { get => _largeChange; set => SetProperty(ref _largeChange, value); }

		//Simple constructor.
		public SliderListItemModel() : base()
		{
			var _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
			ValueRestored += outOfRange =>
			{
				var str = outOfRange ? Resource.OutOfRangeValueProperSet : Resource.WrongValueProperSet;
				_messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(str)));
			};
		}

		/// <summary>
		/// Counts the digits in Max's text; for example, Max 250 gives 3.
		/// </summary>
		public uint MaxLength => (uint)Max.ToString().Length;

		/// <summary>Value is restored.</summary>
		public Action<bool> ValueRestored { get; set; }

		public override string ToSearchingString()
		{
            var s = base.ToSearchingString();
			// Combines the base search text, which reads the hidden base Text, with this class's
			// Text and the visibility-aware Value.
			return $"{s}{Text}: {Value}";
        }
	}
}
