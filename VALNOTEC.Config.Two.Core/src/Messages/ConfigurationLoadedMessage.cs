/*
 * Messenger payload carrying three flags for subscribers: whether to refresh the file context,
 * whether to refresh the device context, and whether to validate errors. All three stay settable
 * after construction.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class ConfigurationLoadedMessage : MvxMessage
    {
        public bool UpdateFileContext { get; set; }

        public bool UpdateDeviceContext { get; set; }

        public bool ValidateErrors { get; set; }

        /// <summary>
        /// The three-argument form chains to the full constructor with ValidateErrors set to false.
        /// </summary>
        public ConfigurationLoadedMessage(object sender, bool updateFile, bool updateDevice) : this(sender, updateFile, updateDevice, false)
        {
        }

        public ConfigurationLoadedMessage(object sender, bool updateFile, bool updateDevice, bool validateError) : base(sender)
        {
            UpdateDeviceContext = updateDevice;
            UpdateFileContext = updateFile;
            ValidateErrors = validateError;
        }
    }
}
