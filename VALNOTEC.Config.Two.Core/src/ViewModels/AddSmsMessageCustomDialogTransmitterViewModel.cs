/*
 * Runs a dialog for entering or editing the text of one custom SMS message, returning it as a new
 * model when the user confirms. The text box's length limit comes from the device counts when the
 * view model is built. Prepare preloads an existing message and relabels the button to Save,
 * Initialize puts the box into its group and hooks validation, and AddCommand closes the dialog
 * with the current text.
 */
using Application.Core.DataContext;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class AddSmsMessageCustomDialogTransmitterViewModel
        : BaseDialogViewModel<SmsCustomMessageModel, SmsCustomMessageModel>
    {
        private IList<ListItemModel> _smsMessageGroup;
        private bool _isValid;

        public IList<ListItemModel> SmsMessageGroup
        {
            get => _smsMessageGroup;
            set => SetProperty(ref _smsMessageGroup, value);
        }

        public bool IsValid
        {
            get => _isValid;
            set => SetProperty(ref _isValid, value);
        }

        public string AddButtonText { get; set; } = Resource.Add;

        private readonly TextListItemModel _messageText;

        private readonly IDataContext _context;

        public AddSmsMessageCustomDialogTransmitterViewModel(IDataContext context)
        {
            _context = context;

            // The limit is read once from the device's counts, so a later change to that count
            // does not resize an already-built dialog.
            _messageText = new TextListItemModel(_context.ObservableDevice.Counts.SmsCustomMessageLength)
            {
                Text = Resource.SmsMessageText
            };
        }

        public override Task Initialize()
        {
            InitializeGroups();
            AddActions();

            return base.Initialize();
        }

        private void InitializeGroups()
        {
            SmsMessageGroup = new List<ListItemModel>
            {
                _messageText
            };
        }

        private void AddActions()
        {
            // IsValid is recomputed only when the box invokes this action; null or empty text
            // makes it false, which keeps the dialog from confirming a blank message.
            _messageText.ChangeStateAction = () => IsValid = !string.IsNullOrEmpty(_messageText.Value);
        }

        public override void Prepare(SmsCustomMessageModel parameter)
        {
            _messageText.Value = parameter.Message;
            // Only editing changes the label to Save; a fresh dialog keeps the Add text set on the
            // property initializer.
            AddButtonText = Resource.Save;
        }

        /// <summary>
        /// A new model is built from the box's value, so the instance passed to Prepare is never
        /// modified here.
        /// </summary>
        public async void AddCommand()
        {
            await CloseCommand(new SmsCustomMessageModel
            {
                Message = _messageText.Value
            });
        }
    }
}
