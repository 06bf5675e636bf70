using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    /// <summary>
    /// Information that the start view is now initialized
    /// </summary>
    public class StartViewInitializedMessage : MvxMessage
    {
        /// <summary>
        /// Carries nothing besides the sender passed to the base.
        /// </summary>
        public StartViewInitializedMessage(object sender)
            : base(sender)
        {
        }
    }
}
