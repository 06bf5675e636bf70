using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Utils;
using MvvmCross;
using Application.Core.Factories;
using System;
using System.Threading;
using System.Threading.Tasks;
using Resource = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class InfoViewModel : BaseDialogViewModel
    {
        private string _version;
        private string _availableVersion;
        private readonly IUpdateService _updateService;
        private readonly IApplicationService _applicationService;

        public string Version
        {
            get => _version;
            set => SetProperty(ref _version, value);
        }

        public string AvailableVersion
        {
            get => _availableVersion;
            set => SetProperty(ref _availableVersion, value);
        }

        public override string Title => VALNOTEC.Config.Two.Core.Utils.Constants.AppName + " - " + Resource.Info;

        public string CopyrightText => Resource.CopyrightTemplate.Replace("{0}", DateTime.Now.Year.ToString());

        public InfoViewModel(IApplicationService applicationService, IUpdateService updateService)
        {
            _updateService = updateService;
            _applicationService = applicationService;
            // Waits one second, then asks the update service whether a newer version exists, and
            // sets AvailableVersion on the GUI thread only if one does; without a newer version it
            // stays null.
            Task.Run(() =>
            {
                Thread.Sleep(1000);

                if (_updateService.IsNewerVersionAvailable(false))
                {
                    WindowHelper.ExecuteOnGuiThread(() => { AvailableVersion = _updateService.GetAvaliableVersion(); });
                }
            });
        }

        public override void ViewAppearing()
        {
            // The installed version is read each time the view appears, not in the constructor.
            Version = _applicationService.GetVerion();
        }

        public async void ReportIssueCommand()
        {
            var viewModel = Mvx.IoCProvider.Resolve<IReportIssueViewModel>() as ReportIssueViewModel;
            var result = await _navigationService.Navigate<bool?>(viewModel);

            // A snack bar is shown only when the report did not end in a critical error; true
            // means sent, false means failed, and a null result shows nothing.
            if (viewModel != null && !viewModel.IsCriticalReportError)
            {
                switch (result)
                {
                    case true:
                        _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.CorrectMessage(Resource.EmailHasBeenSent)));
                        break;
                    case false:
                        _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.CanNotSendEmail)));
                        break;
                }
            }
        }
        public void UpdateCommand()
        {
            // The update itself is left entirely to the update service.
            _updateService.Update();
        }
    }
}
