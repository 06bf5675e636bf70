/*
 * A view model whose Name holds the localized inputs-test text, passing its navigation and
 * messenger services on to the base.
 */
using Application.Core.MvvmApp.ViewModels;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Resources = Application.Core.Resources;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class TestViewModel: BaseViewModel
    {
        public string Name { get; set; } = Resources.Resource.InputsTest;
        public TestViewModel(IMvxNavigationService navigationService, IMvxMessenger messenger) : base(navigationService, messenger)
        {
        }
    }
}
