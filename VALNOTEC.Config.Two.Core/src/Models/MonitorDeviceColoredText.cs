/*
 * A bindable piece of text with a foreground color; both setters go through SetProperty, so bound
 * views are notified when either value changes.
 */
using System.Drawing;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Core.Models
{
    public class MonitorDeviceColoredText : MvxNotifyPropertyChanged
    {
        private string _text;
        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }

        /// <summary>
        /// This is a System.Drawing.Color struct, so it stays Color.Empty until it is set.
        /// </summary>
        private Color _foreground;
        public Color Foreground
        {
            get => _foreground;
            set => SetProperty(ref _foreground, value);
        }
    }
}
