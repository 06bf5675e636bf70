/*
 * Defines a messenger message with no payload; it carries only the object that published it.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Desktop.Messages
{
    public class ClearSearchResultsMessage : MvxMessage
    {
        public ClearSearchResultsMessage(object sender) : base(sender)
        {
        }
    }
}
