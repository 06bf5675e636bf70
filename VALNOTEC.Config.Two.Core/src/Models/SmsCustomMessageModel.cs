/*
 * List item for a custom SMS text, with change notification on Message.
 */
using Application.Core.Domain.Sms;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Core.Models
{
    public class SmsCustomMessageModel : MvxNotifyPropertyChanged, ISmsCustomMessage, IListItem
    {
        #region Properties

        public string IconResourceName => "MessageTextOutline";

        private string _message;
        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

        /// <summary>
        /// Both ToString and ToSearchString return an empty string instead of null when no message
        /// is set.
        /// </summary>
        public override string ToString()
        {
            return Message ?? "";
        }

        public string ToSearchString()
        {
            return Message ?? "";
        }

        #endregion Properties
    }
}
