/*
 * Messenger message that wraps one LogEvent. The property is get-only, so the event reference
 * cannot be replaced once the message is built.
 */
using Application.Core.Domain.Monitor;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class ReceivedSingleEventMessage : MvxMessage
    {
        public LogEvent LogEvent { get; }

        public ReceivedSingleEventMessage(object sender, LogEvent logEvent)
            : base(sender)
        {
            LogEvent = logEvent;
        }
    }
}
