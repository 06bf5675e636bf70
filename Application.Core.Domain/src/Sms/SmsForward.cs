/*
 * Plain record that pairs a sender string with a recipient string.
 */
namespace Application.Core.Domain.Sms
{
	public class SmsForward : ISmsForward
	{
        #region public properties
        public string Sender { get; set; }
        public string Recipient { get; set; }
	    #endregion
	}
}
