/*
 * Sender and recipient strings with change notification and localized labels, shaped like the
 * forward model but without the list-item or SMS interfaces.
 */
using MvvmCross.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Core.Models
{
    public class StatusMessageModel : MvxNotifyPropertyChanged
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
        /// Returns the labelled pairs as text typed as object; null values concatenate as empty
        /// strings.
        /// </summary>
        public object ToSearchString()
        {
            return SenderText + ": " + Sender + ", " + RecipientText + ": " + Recipient;
        }

        #endregion
    }
}
