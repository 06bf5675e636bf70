/*
 * Messenger message carrying a header and text for a dialog, plus a flag for whether it is an
 * alert.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class ShowDialogInMainViewMessage : MvxMessage
    {
        public string Header { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// The three-argument constructor leaves this false, so it acts the same as calling the
        /// four-argument one with false.
        /// </summary>
        public bool IsAlert { get; set; }

        public ShowDialogInMainViewMessage(object sender, string header, string text)
            : base(sender)
        {
            Header = header;
            Text = text;
        }

        public ShowDialogInMainViewMessage(object sender, string header, string text, bool isAlert)
            : base(sender)
        {
            Header = header;
            Text = text;
            IsAlert = isAlert;
        }
    }
}
