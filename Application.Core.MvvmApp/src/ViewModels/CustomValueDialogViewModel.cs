/*
 * Shows a single valued list item in a dialog so its long value can be edited. The dialog returns
 * that value on Add, or long.MinValue when dismissed.
 */
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.Resources;
using System;
using System.Collections.Generic;

namespace Application.Core.MvvmApp.ViewModels
{
    public class CustomValueDialogViewModel : BaseDialogViewModel<IValuedListItem<long>, long>
    {
        #region Vars

        /// <summary>
        /// Holds the list bound by the view. Prepare adds the incoming item to it.
        /// </summary>
        private ICollection<ListItemModel> _generalGroup;
        private ListItemModel _customListItem;

        #endregion Vars

        #region Properties

        public ICollection<ListItemModel> GeneralGroup
        {
            get { return _generalGroup; }
            set { SetProperty(ref _generalGroup, value);}
        }

        #endregion Properties

        #region Ctor

        public CustomValueDialogViewModel() : base()
        {
            Title = Resource.DialogCustomValueHeader;
            GeneralGroup = new List<ListItemModel>();
        }

        #endregion Ctor

        #region Overrite functions

        /// <summary>
        /// The parameter must be a ListItemModel; any other implementation becomes null here and
        /// the next line throws. The item is forced visible and enabled before display. Each call
        /// appends another entry, because the list is created only once, in the constructor.
        /// </summary>
        public override void Prepare(IValuedListItem<long> parameter)
        {
            _customListItem = parameter as ListItemModel;
            _customListItem.IsVisible = true;
            _customListItem.IsEnabled = true;
            GeneralGroup.Add(_customListItem);
        }

        #endregion Overrite functions

        #region Commands

        public async void AddCommand()
        {
            // Reads the value through the interface after any edits made in the dialog.
            await CloseCommand((_customListItem as IValuedListItem<long>).Value);
        }

        /// <summary>
        /// Hides the inherited parameterless close. Dismissing the dialog returns long.MinValue
        /// instead of a value.
        /// </summary>
        public async void CloseCommand()
        {
            await CloseCommand(long.MinValue);
        }

        #endregion Commands
    }
}
