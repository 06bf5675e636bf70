/*
 * Runs a dialog that edits one custom SMS message text. It shows a single text item, built with
 * the device's custom message length, as a one-item list group. The item's change action keeps
 * IsValid true only while the text is non-empty. Prepare loads an existing message into the item
 * and relabels the button, and AddCommand closes the dialog, returning a new model that holds the
 * current text.
 */
using Application.Core.DataContext;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using System.Collections.Generic;
using System.Threading.Tasks;
using Resource = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class AddSmsMessageCustomDialogViewModel : BaseDialogViewModel<SmsCustomMessageModel, SmsCustomMessageModel>
    {
        #region Backing Fields

        private IList<ListItemModel> _smsMessageGroup;
        private bool _isValid;
        private readonly TextListItemModel _messageText;
        private readonly IDataContext _context;

        #endregion Backing Fields

        #region Properties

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

        #endregion Properties

        #region Constructors

        public AddSmsMessageCustomDialogViewModel(IDataContext context)
            : base()
        {
            _context = context;
            // The item is created once here and kept for the dialog's life, so Prepare, the change
            // action and AddCommand all read and write this same instance.
            _messageText = new TextListItemModel(_context.ObservableDevice.Counts.SmsCustomMessageLength)
            {
                Text = Resource.SmsMessageText
            };
        }

        #endregion Constructors

        #region Overrides

        public override Task Initialize()
        {
            InitializeGroups();
            AddActions();
            return base.Initialize();
        }

        #endregion Overrides

        #region Methods

        private void InitializeGroups()
        {
            SmsMessageGroup = new List<ListItemModel>
            {
                _messageText,
            };
        }

        private void AddActions()
        {
            _messageText.ChangeStateAction = () =>
            {
                // A null or empty text makes IsValid false; any other text, even whitespace only,
                // makes it true.
                IsValid = !string.IsNullOrEmpty(_messageText.Value);
            };
        }

        #endregion Methods

        #region Commands

        public override void Prepare(SmsCustomMessageModel parameter)
        {
            _messageText.Value = parameter.Message;
            // AddButtonText is a plain auto-property with no change notice, unlike
            // SmartHomeEditTriggers-style SetProperty members, so the new label appears only where
            // the view reads it after Prepare.
            AddButtonText = Resource.Save;
        }

        public async void AddCommand()
        {
            // Returns a fresh model carrying only Message, not the instance given to Prepare.
            await CloseCommand(new SmsCustomMessageModel
            {
                Message = _messageText.Value
            });
        }

        #endregion Commands
    }
}
