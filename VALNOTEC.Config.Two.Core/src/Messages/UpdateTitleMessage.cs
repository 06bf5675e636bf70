/*
 * Messenger payload carrying a ConfigurationTitle, which is set once in the constructor and is
 * read-only afterwards.
 */
using VALNOTEC.Config.Two.Core.Models;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class UpdateTitleMessage : MvxMessage
    {
        public UpdateTitleMessage(object sender, ConfigurationTitle configurationTitle)
            : base(sender)
        {
            ConfigurationTitle = configurationTitle;
        }

        public ConfigurationTitle ConfigurationTitle { get; }
    }
}
