/*
 * List item for an SMS forwarding entry: sender and recipient strings with change notification,
 * plus localized labels for each.
 */
using Application.Core.Domain.Sms;
using MvvmCross.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Core.Models
{
    public class SmsForwardModel : MvxNotifyPropertyChanged, ISmsForward, IListItem
    {
        #region Properties

        public string IconResourceName => "PhoneForward";

        public string SenderText => Resource.Sender;
        
        private string _sender;
        public string Sender
        {
            get { return _sender; }
            set { SetProperty(ref _sender, value); }
        }

        public string RecipientText => Resource.Recipient;

        private string _recipient;
        public string Recipient
        {
            get { return _recipient; }
            set { SetProperty(ref _recipient, value); }
        }

        /// <summary>
        /// Builds label-colon-value pairs joined by a comma, sender first and then recipient; a
        /// null value concatenates as an empty string.
        /// </summary>
        public object ToSearchString()
        {
            return SenderText + ": " + Sender + ", " + RecipientText + ": " + Recipient;
        }

        #endregion Properties
    }
}
