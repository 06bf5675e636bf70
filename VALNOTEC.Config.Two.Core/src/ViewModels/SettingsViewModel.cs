using Application.Core.MvvmApp.ViewModels;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /// <summary>
    /// View model of the settings fragment (SettingsView), which only supplies its layout.
    /// </summary>
    public class SettingsViewModel : BaseViewModel
    {
    }
}
