/*
 * Plain settable record of a numbered, named group and whether it is selected.
 */
namespace Application.Core.Domain.Sms
{
    public class EventGroupNotification
    {
        public bool IsSelected { get; set; }

        public int GroupNumber { get; set; }

        public string GroupName { get; set; }
    }
}
