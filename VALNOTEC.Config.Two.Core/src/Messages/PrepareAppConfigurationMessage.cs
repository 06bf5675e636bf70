/*
 * Messenger payload holding a configuration typed only as object, so each subscriber must cast it
 * to the type it expects.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class PrepareAppConfigurationMessage : MvxMessage
    {
        public PrepareAppConfigurationMessage(object sender, object configuration)
            : base(sender)
        {
            Configuration = configuration;
        }

        public object Configuration { get; }
    }
}
