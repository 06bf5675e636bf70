/*
 * Shows the settings screen as a fragment placed in the main view's editLayout container. It uses
 * the fragment_settings layout and is bound to SettingsViewModel through the presentation
 * attribute.
 */
using Android.Content.Res;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.editLayout, ViewModelType = typeof(SettingsViewModel))]
    public class SettingsView : BaseFragment
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_settings;
            }
        }

        private SettingsViewModel _settingsViewModel
        {
            get
            {
                return ViewModel as SettingsViewModel;
            }
        }
    }
}
