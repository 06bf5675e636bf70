/*
 * Messenger message that carries, besides its sender, the view model given as hostingModel,
 * exposed read-only as HostingModel.
 */
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Application.Core.MvvmApp.Messages
{
    public class CloseDialogMessage : MvxMessage
    {
        public MvxViewModel HostingModel { get; }
        public CloseDialogMessage(object sender, MvxViewModel hostingModel) : base(sender)
        {
            HostingModel = hostingModel;
        }
    }
}
