/*
 * Messenger message that carries one file name string to subscribers. The file name is set in the
 * constructor and can be reassigned later.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class UpdateApplicationMessage : MvxMessage
    {
        public string FileName { get; set; }

        public UpdateApplicationMessage(object sender, string fileName)
            : base(sender)
        {
            FileName = fileName;
        }
    }
}
