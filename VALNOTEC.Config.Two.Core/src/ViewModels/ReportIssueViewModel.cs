/*
 * GetAttachments gathers up to three attachments: the current configuration as an EMI, the tail of
 * the log file and a file the user picked. SendMails posts them with the message and sender
 * through the HTTP service and records the outcome in _emailSent. The email field and the
 * include-configuration check box are list items whose change actions push their values into the
 * view model. In critical mode, set at construction, closing calls the supplied action instead of
 * returning _emailSent. Prepare resets the send state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Services;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Models;
using Application.Core.Models.Emi;
using Application.Core.Resources;
using Application.Core.Services.HttpService;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System.IO;
using Application.Core.MvvmApp.Models.ListModels;
using VALNOTEC.Config.Two.Core.Messages;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /// <summary>
    /// Dialog that posts a support report to the "ReportIssue" endpoint; the result is true when
    /// the server took it, false when the report could not be put together or posted, and null when
    /// the dialog was left without sending.
    /// </summary>
    public class ReportIssueViewModel : BaseDialogViewModel<object, bool?>, IReportIssueViewModel
    {
        #region Properties

        private string _message;
        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        private string _attachmentPath;
        public string AttachmentPath
        {
            get => _attachmentPath;
            set
            {
                SetProperty(ref _attachmentPath, value);
                // A chosen file over MaxAttachmentSize is left out of the report.
                IsAttachmentTooBig = !string.IsNullOrEmpty(value) && _fileService.LoadBinaryFile(value).Length > MaxAttachmentSize;
            }
        }

        private bool _isCriticalReportError;
        public bool IsCriticalReportError
        {
            get => _isCriticalReportError;
            set => SetProperty(ref _isCriticalReportError, value);
        }

        private string _acceptButtonText;
        public string AcceptButtonText
        {
            get => _acceptButtonText;
            set => SetProperty(ref _acceptButtonText, value);
        }

        private string _emailAddress;
        public string EmailAddress
        {
            get => _emailAddress;
            set => SetProperty(ref _emailAddress, value);
        }

        private bool _isIncludeThisConfiguration;
        public bool IsIncludeThisConfiguration
        {
            get => _isIncludeThisConfiguration;
            set => SetProperty(ref _isIncludeThisConfiguration, value);
        }

        private string _cancelButtonText;
        public string CancelButtonText
        {
            get => _cancelButtonText;
            set => SetProperty(ref _cancelButtonText, value);
        }

        private bool _isAttachmentTooBig;
        public bool IsAttachmentTooBig
        {
            get => _isAttachmentTooBig;
            set => SetProperty(ref _isAttachmentTooBig, value);
        }

        private IList<ListItemModel> _additionalOptionsGroup;
        public IList<ListItemModel> AdditionalOptionsGroup
        {
            get => _additionalOptionsGroup;
            set => SetProperty(ref _additionalOptionsGroup, value);
        }

        #endregion

        private readonly TextListItemModel _emailAddressListItem = new TextListItemModel(100)
        {
            Text = Resource.Email,
        };

        private readonly CheckableListItemModel _isIncludeThisConfigurationListItem =
            new CheckableListItemModel
            {
                Text = Resource.IncludeThisConfiguration,
            };

        private Action _closeAction;
        /// <summary>
        /// Reset to null by Prepare and set only by SendEmailsCommand and SendMails; this is how
        /// closing without sending yields null.
        /// </summary>
        private bool? _emailSent;
        /// <summary>
        /// True only when GetAttachments finished every step without an exception.
        /// </summary>
        private bool _attachementsAdded;
        private readonly IEmiService _emiService;
        private readonly IHttpService _httpService;
        private readonly IFileService _fileService;
        private readonly IDataContext _context;
        private readonly ILoggerService _loggerService;
        private readonly IDeviceService _deviceService;
        /// <summary>
        /// With a 5000-line log, the first 3000 lines are skipped and the last 2000 are sent; a log
        /// of 2000 lines or fewer is sent whole.
        /// </summary>
        private readonly int _readLastLogLines = 2000;
        /// <summary>
        /// 1024 * 1024 = 1048576 bytes; the AttachmentPath setter compares the chosen file against it.
        /// </summary>
        protected readonly int MaxAttachmentSize = 1024 * 1024; //1 MB

        public ReportIssueViewModel(
            IEmiService emiService,
            IFileService fileService,
            IHttpService httpService,
            ILoggerService loggerService,
            IDataContext context,
            IDeviceService deviceService,
            bool isReportError = false, 
            Action closeAction = null)
        {
            Title = Resource.ReportAnIssue;
            _emiService = emiService;
            _httpService = httpService;
            _fileService = fileService;
            _loggerService = loggerService;
            _context = context;
            _deviceService = deviceService;
            // Must be supplied in critical mode, because CloseCommand calls it without a null
            // check.
            _closeAction = closeAction;
            InitGroups();
            AddActions();
            // Set before CancelButtonText so that the button text follows the mode.
            IsCriticalReportError = isReportError;
            AcceptButtonText = Resource.Send;
            CancelButtonText = IsCriticalReportError ? Resource.Close : Resource.Cancel1;
        }

        private void InitGroups()
        {
            AdditionalOptionsGroup = new List<ListItemModel> {_emailAddressListItem, _isIncludeThisConfigurationListItem};
        }

        private void AddActions()
        {
            // The email goes to the backing field, so no change notification is raised for
            // EmailAddress; SendMails reads this field.
            _emailAddressListItem.ChangeStateAction += () => _emailAddress = _emailAddressListItem.Value;
            // The check box goes through the property setter, so views bound to
            // IsIncludeThisConfiguration are notified.
            _isIncludeThisConfigurationListItem.ChangeStateAction += () => IsIncludeThisConfiguration = _isIncludeThisConfigurationListItem.Checked;
        }

        public async void SendEmailsCommand()
        {
            var attachments = GetAttachments();
            // If any attachment step failed, the report is not posted at all, and the dialog
            // closes with false, as a failed post does.
            if (_attachementsAdded)
            {
                SendMails(attachments);
            }
            else
            {
                _emailSent = false;
            }
            // The dialog closes in every case, whether the post succeeded, failed or was never
            // tried.
            await CloseCommand();
        }

        public override async Task CloseCommand()
        {
            if (IsCriticalReportError)
            {
                // In critical mode the dialog never returns a result; the supplied action does the
                // closing.
                _closeAction();
            }
            else
            {
                // Outside critical mode the caller receives true, false or null from _emailSent.
                await base.CloseCommand(_emailSent);
            }
        }

        private List<Attachment> GetAttachments()
        {
            // Attachments are added in a fixed order: configuration, log, then the chosen file.
            var attachments = new List<Attachment>();
            try
            {
                if (IsIncludeThisConfiguration)
                {
                    // The prepare message is published and the observable device synchronized with
                    // CurrentContext before that device is read below.
                    _messenger.Publish(new PrepareConfigMessage(this));
                    _deviceService.Synchronize(_context.CurrentContext, _context.ObservableDevice);
                    var device = _context.CurrentContext;
                    // Firmware and serial number are sent empty; only the type and config come
                    // from the device.
                    var emiConfig = new EmiConfigInputModel
                    {
                        Firmware = string.Empty,
                        SerialNumber = string.Empty,
                        Type = device.Type.ToString(),
                        Config = device.Config
                    };
                    // Only TALROLOR panels carry users and paired devices; for other types the EMI
                    // holds the type and the raw config alone.
                    var talrolorDevice = device as ITalrolorDevice;
                    if (talrolorDevice != null)
                    {
                        var smartDevices = talrolorDevice.SmartDevices.ToList();
                        var wirelessDevices =
                            talrolorDevice.WirelessInputs.Select(e => e.WirelessDevice)
                                .ToList();
                        var moreWirelessDevices =
                            talrolorDevice.WirelessOutputs.Select(e => e.WirelessDevice)
                                .ToList();
                        // Inputs, outputs, remote controllers and smart tags feed one list in that
                        // order, and duplicates are kept.
                        wirelessDevices.AddRange(moreWirelessDevices);
                        var rcWirelessDevices =
                            talrolorDevice.RemoteControllers.Select(e => e.WirelessDevice)
                                .ToList();
                        wirelessDevices.AddRange(rcWirelessDevices);

                        var smartTagsWirelessDevices = talrolorDevice.SmartTags.Select(e => e.WirelessDevice).ToList();
                        wirelessDevices.AddRange(smartTagsWirelessDevices);

                        emiConfig.Users = talrolorDevice.Users;
                        emiConfig.WirelessDevices = wirelessDevices;
                        emiConfig.SmartDevices = smartDevices;
                    }

                    // The serialized EMI is named config.emi in the report.
                    var emiData = _emiService.Serialize(emiConfig);
                    attachments.Add(new Attachment
                    {
                        Data = emiData,
                        FileName = "config.emi"
                    });
                }

                // The log is attached only when logging goes to a file.
                if (_loggerService.IsLoggingToFile())
                {
                    string loggerFileName = _loggerService.GetLoggerFilePath();
                    // The whole log is read into memory and trimmed afterwards.
                    string[] lines = File.ReadAllLines(loggerFileName);
                    IEnumerable<string> data = lines;
                    if (lines.Length > _readLastLogLines)
                    {
                        data = lines.Skip(lines.Length - _readLastLogLines);
                    }
                    // Each line is re-encoded in UTF-8 with Environment.NewLine appended, so the
                    // sent file uses the platform's line endings.
                    var byteLogData = data.SelectMany(s => Encoding.UTF8.GetBytes(s + Environment.NewLine)).ToArray();
                    // The file name is the text after the last backslash: for logs\app.log that is
                    // app.log, and a path with no backslash gives index -1 + 1 = 0, which keeps
                    // the whole string.
                    attachments.Add(new Attachment
                    {
                        Data = byteLogData,
                        FileName = loggerFileName.Substring(loggerFileName.LastIndexOf(@"\", StringComparison.Ordinal)  + 1)
                    });
                }

                // IsAttachmentTooBig was worked out when the path was set, so a file that is too
                // big is skipped here without failing the other attachments.
                if (!IsAttachmentTooBig && !string.IsNullOrEmpty(AttachmentPath))
                {
                    var attachmentData = _fileService.LoadBinaryFile(AttachmentPath);
                    // Named by the same last-backslash rule as the log file.
                    attachments.Add(new Attachment
                    {
                        Data = attachmentData,
                        FileName = AttachmentPath.Substring(AttachmentPath.LastIndexOf(@"\", StringComparison.Ordinal) + 1)
                    });
                }

                // Reached only when every step above succeeded; any exception leaves it false, and
                // then nothing is posted, even if some attachments were already gathered.
                _attachementsAdded = true;
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so a failed step never keeps the dialog from
                // closing.
                _logger.Error($"Problem with adding attachments: {ex}");
                _attachementsAdded = false;
            }

            return attachments;
        }

        private void SendMails(List<Attachment> attachments)
        {
            // Sender is the email field's last value, and null if the field was never changed.
            try
            {
                // RestSharp does not throw when the server is down: the response tells whether it was sent.
                _emailSent = _httpService.Post("ReportIssue",
                new ReportIssue
                {
                    Sender = _emailAddress,
                    Attachments = attachments,
                    Message = Message
                },
                null).IsSuccessful;
            }
            catch (Exception ex)
            {
                _logger.Error($"Problem with sending mails: {ex}");
                // A thrown error counts as not sent, the same as an unsuccessful response.
                _emailSent = false;
            }
        }

        public override void Prepare(object parameter)
        {
            // Both flags are cleared so that an earlier send does not carry into this run.
            _attachementsAdded = false;
            _emailSent = null;
            base.Prepare();
        }
    }
}
