/*
 * Messenger message with no payload; only its sender travels with it.
 */
using MvvmCross.Plugin.Messenger;

namespace Application.Core.MvvmApp.Messages
{
    public class ConnectionSettingsSavedMessage : MvxMessage
    {
        public ConnectionSettingsSavedMessage(object sender) : base(sender) { }
    }
}
