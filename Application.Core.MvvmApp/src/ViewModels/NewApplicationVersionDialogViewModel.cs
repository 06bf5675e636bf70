/*
 * Tells the user that a newer application version exists, showing the current and available
 * versions. It offers to update now or to skip that version. The versions are read once in the
 * constructor. IsUpdating mirrors the update service's busy state so the view can reflect
 * progress.
 */
using Application.Core.Resources;
using Application.Core.Services;
using System;
using System.Threading.Tasks;

namespace Application.Core.MvvmApp.ViewModels
{
    public class NewApplicationVersionDialogViewModel : BaseDialogViewModel
    {
        #region Services

        private readonly IUpdateService _updateService;

        #endregion
        #region Private

        private string _currentVersion;
        private string _newVersion;
        private bool _isUpdating;

        #endregion Private


        #region MvvmCross Bidings

        public string CurrentVersion
        {
            get => _currentVersion;
            set => SetProperty(ref _currentVersion, value);
        }

        public string NewVersion
        {
            get => _newVersion;
            set => SetProperty(ref _newVersion, value);
        }

        public bool IsUpdating
        {
            get => _isUpdating;
            set => SetProperty(ref _isUpdating, value);
        }

        #endregion MvvmCross Bidings

        /// <summary>
        /// Both version strings are captured here and are not refreshed while the dialog stays
        /// open.
        /// </summary>
        public NewApplicationVersionDialogViewModel(IApplicationService applicationService,IUpdateService updateService) : base()
        {
            _updateService = updateService;
            CurrentVersion = applicationService.GetVerion();
            NewVersion = updateService.GetAvaliableVersion();
            IsUpdating = false;

            Title = Resource.NewApplicationVersionIsAvailable;

        }


        #region Commands

        /// <summary>
        /// Starts an update only when the service is idle, setting IsUpdating to true before the
        /// call. If an update is already running, no second one starts and the flag is not raised,
        /// but the method still waits for it. Waiting polls the service every 100 ms on a
        /// thread-pool task and clears IsUpdating when the service reports completion. If Update
        /// runs to completion synchronously, the loop exits immediately.
        /// </summary>
        public async void UpdateCommand()
        {
            if (!_updateService.IsUpdating)
            { 
                IsUpdating = true;
                _updateService.Update();
            }

            await Task.Run(async () => // <- Async Task
            {
                while (_updateService.IsUpdating)
                {
                    await Task.Delay(100);
                }
                IsUpdating = false;
            });
        }

        /// <summary>
        /// Records the skip with the update service before closing, so the decision is stored even
        /// when the dialog is gone.
        /// </summary>
        public async void SkipThisVersionCommand()
        {
            _updateService.SkipVersion();
            await CloseCommand();
        }


        #endregion Commands
    }
}
