/*
 * Messenger message that carries the sender and a read-only IsConnected flag fixed at
 * construction.
 */
using MvvmCross.Plugin.Messenger;

namespace Application.Core.MvvmApp.Messages
{
    public class ConnectionStatusChangedMessage : MvxMessage
    {
        public bool IsConnected { get; }
        public ConnectionStatusChangedMessage(object sender, bool isConnected) : base(sender)
        {
            IsConnected = isConnected;
        }
    }
}
