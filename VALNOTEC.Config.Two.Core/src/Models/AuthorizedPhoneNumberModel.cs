/*
 * A bindable phone-number entry for lists, with a fixed icon name, a localized label and a search
 * string; changing the number raises a property-changed notification through SetProperty.
 */
using Application.Core.Domain.Sms;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Core.Models
{
    public class AuthorizedPhoneNumberModel : MvvmCross.ViewModels.MvxNotifyPropertyChanged, IAuthorizedPhoneNumber, IListItem
    {
        public string IconResourceName
        {
            get { return "PhoneIncoming"; }
        }

        public string PhoneNumberText
        {
            get { return Resource.PhoneNumber; }
        }

        private string _phoneNumber;
        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set { SetProperty(ref _phoneNumber, value); }
        }

        /// <summary>
        /// Joins the label and the number with ": ", so a label L and the number 123 give "L: 123";
        /// a null number gives just "L: ".
        /// </summary>
        public object ToSearchString()
        {
            return PhoneNumberText + ": " + PhoneNumber;
        }
    }
}
