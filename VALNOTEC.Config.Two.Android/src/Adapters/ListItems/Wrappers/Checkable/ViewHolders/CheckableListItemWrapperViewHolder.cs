/*
 * Binds a CheckableListItemWrapper to a row that renders the wrapped ListItem inside a content
 * area and adds a checkbox with a shadow overlay. The checkbox and the model's IsSelected are kept
 * in step both ways: a checkbox click writes IsSelected, and an IsSelected change on the model
 * updates the checkbox. The shadow is shown while the item is unselected and is gone once it is
 * selected.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.ListModels.Wrappers;
using VALNOTEC.Config.Two.Android.Adapters.DaysOfWeek;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using FlexboxLayoutManager = Android.Flexbox.FlexboxLayoutManager;
using MvvmCross.UI;
using MvvmCross.ViewModels;
using MvvmCross.Binding;
using MvvmCross;
using MvvmCross.Plugin.Color;
using MvvmCross.Plugin.Visibility;
using NLog;
using static Android.Provider.ContactsContract.CommonDataKinds;
using Application.Core.MvvmApp.Converters;
using MvvmCross.Converters;
using Application.Core.Resources;
using System.Collections.Generic;

namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.Wrappers.Checkable.ViewHolders
{
    public class CheckableListItemWrapperViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        #region Fields

        private readonly Activity _activity;

        private readonly View _view;
        
        private CheckableListItemWrapper _model;
        
        private readonly MvxVisibilityValueConverter _visbilityConverter;

        #endregion

        #region Constructors

        public CheckableListItemWrapperViewHolder(View view, Activity activity) : base(view)
        {
            _activity = activity;
            _view = view;
            _visbilityConverter = new MvxVisibilityValueConverter();
            MainLayout = view.FindViewById(Resource.Id.model_list_parent);
            Shadow = view.FindViewById(Resource.Id.checkable_list_item_shadow);
            CheckBox = view.FindViewById<CheckBox>(Resource.Id.checkable_list_item_value);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Click fires after the CheckBox has toggled, so Checked already holds the new state,
        /// which is copied to the shadow and the model.
        /// </summary>
        private void CheckBoxClick(object sender, EventArgs e)
        {
            Shadow.Visibility = CheckBox.Checked ?
                ViewStates.Gone :
                ViewStates.Visible;
            _model.IsSelected = CheckBox.Checked;
        }

        public void OnBindListItem(object listItem)
        {
            _model = listItem as CheckableListItemWrapper;
            if (_model == null) return;
            // The wrapped item is passed as a one-element list to Functions.InitGroup, together
            // with the content container id and this row's view, so the inner item is set up again
            // on every bind.
            Functions.InitGroup(_activity, new List<ListItemModel> { _model.ListItem}, Resource.Id.checkable_list_item_content, null, _view);
            // Removing before adding keeps at most one copy of each handler on this model and on
            // this checkbox when the same pair is bound again.
            _model.PropertyChanged -= ProprtyChangedAction;
            _model.PropertyChanged += ProprtyChangedAction;
            CheckBox.Click -= CheckBoxClick;
            CheckBox.Click += CheckBoxClick;
            InitValues();
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(_model.IsSelected):
                    CheckBox.Checked = _model.IsSelected;
                    Shadow.Visibility = _model.IsSelected ?
                        ViewStates.Gone :
                        ViewStates.Visible;
                    break;
            }
        }

        private void InitValues()
        {
            CheckBox.Checked = _model.IsSelected;
            Shadow.Visibility = _model.IsSelected ?
                ViewStates.Gone :
                ViewStates.Visible;
            // Row visibility follows the wrapped ListItem's IsVisible only at bind time; the
            // property handler tracks IsSelected alone.
            MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.ListItem.IsVisible, null, null, CultureInfo.CurrentCulture);
        }
        #endregion

        #region Properties

        public View MainLayout { get; }

        public View Shadow { get; }

        public CheckBox CheckBox { get; }

        #endregion
    }
}
