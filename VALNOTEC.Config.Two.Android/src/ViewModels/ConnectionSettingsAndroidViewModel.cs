/*
 * Android version of the connection settings screen that also handles MiniProg Bluetooth
 * connections. On construction it loads the saved MiniProg connections into ConnectionsGroup and
 * selects the stored connection. Saving writes the MiniProg entries and the selected connection's
 * id and type back to the Android configuration, persists it, calls SetDependent and closes.
 */
using Application.Core.Domain.Connection;
using System.Linq;
using Application.Core.Models;
using Application.Core.Services;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.Models.VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Core.ViewModels;
using VALNOTEC.Config.Two.Core.ViewModels.AddConnectionViewModels;
using MvvmCross;
using System;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    public class ConnectionSettingsAndroidViewModel : ConnectionSettingsBaseViewModel
    {
        private readonly IAppConfigurationService _appConfigurationService;

        /// <summary>
        /// Resolved from the IoC container on every access. The result is null if the registered
        /// view model is not an AddConnectionBaseViewModel.
        /// </summary>
        protected override AddConnectionBaseViewModel AddConnectionViewModel =>
            Mvx.IoCProvider.Resolve<IAddConnectionViewModel>() as AddConnectionBaseViewModel;

        public ConnectionSettingsAndroidViewModel(IAppConfigurationService appConfigurationService) : base(appConfigurationService)
        {
            // The service is assigned before InitializeAppConfiguration, because that method reads
            // it.
            _appConfigurationService = appConfigurationService;
            InitializeAppConfiguration();
        }

        public override async void SaveConfigurationCommand()
        {
            base.SaveConfigurationCommand();
            // Configurations of any other type skip the Android-specific save and the close.
            if (!(_appConfigurationService.GetConfiguration() is AppConfigurationAndroid configuration))
            {
                return;
            }

            // Replaces the stored MiniProg list with the MiniProg entries currently in the group.
            configuration.MiniProgConnections = ConnectionsGroup.Where(e => e is MiniProgConnection).Cast<MiniProgConnection>().ToList();

            SaveSelectedItem(configuration);
            _appConfigurationService.SaveConfiguration();
            _appConfigurationService.SetDependent();
            await CloseCommand();
        }

        private void SaveSelectedItem(AppConfigurationAndroid configuration)
        {
            // Only an index inside the group counts. With 3 connections, index 3 or -1 stores the
            // default id and ConnectionType.None.
            if (SelectedIndex >= 0 && SelectedIndex < ConnectionsGroup.Count)
            {
                var connection = ConnectionsGroup[SelectedIndex];
                configuration.ConnectionId = connection.Id;
                configuration.ConnectionType = connection.Type;
            }
            else
            {
                configuration.ConnectionId = default;
                configuration.ConnectionType = ConnectionType.None;
            }
        }

        protected override sealed void InitializeAppConfiguration()
        {
            base.InitializeAppConfiguration();

            if (!(_appConfigurationService.GetConfiguration() is AppConfigurationAndroid configuration))
            {
                return;
            }

            // MiniProg connections are appended after the base initialisation has filled the
            // group.
            foreach (var connection in configuration.MiniProgConnections)
            {
                ConnectionsGroup.Add(connection);
            }

            ValidateGroup();
            // SingleOrDefault throws if two connections share the stored id. No match leaves the
            // selection untouched.
            var selectedItem = ConnectionsGroup.SingleOrDefault(e => e.Id.Equals(configuration.ConnectionId));
            if (selectedItem != null)
            {
                SetSelectedIndex(ConnectionsGroup.IndexOf(selectedItem), true);
            }

            _appConfigurationService.SetDependent();
        }
    }
}
