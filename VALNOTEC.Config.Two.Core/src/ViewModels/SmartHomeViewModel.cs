/*
 * Smart-home container whose only tab is the devices view model, created at construction. Setting
 * SelectedTab refreshes IsDevicesChecked and calls ViewAppearing on the new tab. On first
 * appearance it navigates to the devices tab and falls back to selecting it directly.
 * ShowInitialViewModelsCommand navigates to the devices view model only when its argument is true.
 * UpdateContext forwards to the devices view model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Application.Core.Domain.Device;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using MvvmCross;
using MvvmCross.Commands;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class SmartHomeViewModel : BaseViewModel, IContextUpdater
    {
        private SmartHomeDevicesViewModel _smartHomeDevicesViewModel;
        private BaseViewModel _selectedTab;

        public SmartHomeDevicesViewModel SmartHomeDevicesViewModel { get => _smartHomeDevicesViewModel; set => SetProperty(ref _smartHomeDevicesViewModel, value); }

        public BaseViewModel SelectedTab
        {
            get => _selectedTab;
            set
            {
                SetProperty(ref _selectedTab, value);
                RaisePropertyChanged(() => IsDevicesChecked);

                // The assigned tab must not be null, since ViewAppearing is called on it.
                SelectedTab.ViewAppearing();
            }
        }

        /// <summary>
        /// False when no tab is selected.
        /// </summary>
        public bool IsDevicesChecked => SelectedTab?.Equals(SmartHomeDevicesViewModel) ?? false;

        public override string Title => Resource.SmartHome;

        public IMvxAsyncCommand<bool> ShowInitialViewModelsCommand { get; }

        public SmartHomeViewModel()
        {
            InitializeViewModels();
            ShowInitialViewModelsCommand = new MvxAsyncCommand<bool>(ShowInitialViewModels);
        }

        private void InitializeViewModels()
        {
            SmartHomeDevicesViewModel = Mvx.IoCProvider.IoCConstruct<SmartHomeDevicesViewModel>();
        }

        private async Task ShowInitialViewModels(bool addDevices)
        {
            var showTasks = new List<Task>();
            if (addDevices)
            {
                showTasks.Add(_navigationService.Navigate(_smartHomeDevicesViewModel));
            }
            // With addDevices false the list is empty and WhenAll completes at once.
            await Task.WhenAll(showTasks);
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            if (SelectedTab == null)
            {
                // The navigation is async void and not awaited, so SelectedTab may still be null
                // on the next check.
                SelectDevicesCommand();
                if (SelectedTab == null)
                {
                    SelectedTab = this.SmartHomeDevicesViewModel;
                }
            }
        }

        public async void SelectDevicesCommand()
        {
            await _navigationService.Navigate(this.SmartHomeDevicesViewModel);
        }

        public void UpdateContext(IDevice device, bool validates = true)
        {
            _smartHomeDevicesViewModel.UpdateContext(device, validates);
        }
    }
}
