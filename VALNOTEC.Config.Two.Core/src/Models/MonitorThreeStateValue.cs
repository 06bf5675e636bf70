/*
 * Numeric reading whose text color follows three ascending thresholds: red at or below LowValue,
 * then orange, then green, and black above HighValue. DisplayedData joins the value, shown with
 * one decimal, to the ValueInfo suffix.
 */
using Application.Core.MvvmApp.Services;
using MvvmCross.ViewModels;
using System.Drawing;

namespace VALNOTEC.Config.Two.Core.Models
{
    public partial class MonitorThreeStateValue : MvxNotifyPropertyChanged
    {
        private readonly IColorService _colorService;
        public MonitorThreeStateValue(IColorService colorService)
        {
            _colorService = colorService;
            Foreground = default;
            ValueInfo = string.Empty;
        }
        #region Properties

        private double _lowValue;
        public double LowValue
        {
            get { return _lowValue; }
            // The threshold setters only notify. Foreground is recomputed only when Value is next
            // assigned, so set the thresholds before the value.
            set { _lowValue = value; RaisePropertyChanged(() => Value); }
        }

        private double _mediumValue;
        public double MediumValue
        {
            get { return _mediumValue; }
            set { _mediumValue = value; RaisePropertyChanged(() => Value); }
        }

        private double _highValue;
        public double HighValue
        {
            get { return _highValue; }
            set { _highValue = value; RaisePropertyChanged(() => Value); }
        }

        private double _value;
        public double Value
        {
            get { return _value; }
            set
            {
                // The first threshold the value does not exceed wins, and equal values fall into
                // the lower band. For example, with 20, 50 and 80, a value of 35 is orange, 80 is
                // green and 90 is black.
                if (value <= _lowValue)
                {
                    Foreground = _colorService.GetColor("MonitorTextColorRed");
                }
                else if (value <= _mediumValue)
                {
                    Foreground = _colorService.GetColor("MonitorTextColorOrange");
                }
                else if (value <= _highValue)
                {
                    Foreground = _colorService.GetColor("MonitorTextColorGreen");
                }
                else
                {
                    Foreground = _colorService.GetColor("MonitorTextColorBlack");
                }

                // The color is chosen before storing, so even an unchanged value refreshes
                // Foreground.
                SetProperty(ref _value, value, nameof(Value));

                RaisePropertyChanged(() => DisplayedData);
            }
        }

        private string _valueInfo;
        public string ValueInfo
        {
            get { return _valueInfo; }
            set { SetProperty(ref _valueInfo, value, nameof(ValueInfo)); RaisePropertyChanged(() => DisplayedData); }
        }

        private Color _foreground;
        public Color Foreground
        {
            get { return _foreground; }
            set { SetProperty(ref _foreground, value, nameof(Foreground)); }
        }

        /// <summary>
        /// F1 rounds to one decimal in the current culture; for example, 12.34 with the suffix V
        /// shows as 12.3V.
        /// </summary>
        public string DisplayedData => $"{Value:F1}{ValueInfo}";
        #endregion

    }
}
