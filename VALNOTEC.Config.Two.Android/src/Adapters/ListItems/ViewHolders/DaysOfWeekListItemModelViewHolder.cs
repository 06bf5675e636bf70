/*
 * Binds a DaysOfWeekListItemModel to a list row that shows a label and a nested list of day
 * entries. OnBindListItem stores the model and subscribes to its property changes so that
 * IsVisible keeps the row's visibility in step. InitValues then writes the initial visibility and
 * label, and InitDays builds a new DaysOfWeekAdapter over the model's DaysOfWeek for the inner
 * RecyclerView. The visibility converter turns the model's boolean into the ViewStates value
 * applied to the row.
 */
using System;
using System.Globalization;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Models.ListModels;
using VALNOTEC.Config.Two.Android.Adapters.DaysOfWeek;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using MvvmCross.ViewModels;
using static AndroidX.AppCompat.Widget.AppCompatSpinner;
using AndroidX.Fragment.App;
using Google.Android.Material.DatePicker;
using Google.Android.Material.Internal;
using Android.Flexbox;
using MvvmCross.Plugin.Visibility;
using AndroidX.AppCompat.App;
using Application.Core.MvvmApp.Converters;
using MvvmCross.Converters;
using MvvmCross;
using Application.Core.MvvmApp.Services;
using Android.Graphics.Drawables;
using RadioButton = Android.Widget.RadioButton;
using Android.Content;
using AndroidX.Activity;
using Application.Core.Resources;
using NLog;
using VALNOTEC.Config.Two.Android.Utils;
using Android.Net.Sip;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Android.Text;
using MvvmCross.Base;
using Activity = Android.App.Activity;

namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    internal class DaysOfWeekListItemModelViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        #region Fields 

        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly LongToStringConverter _longToStringConverter;
        private readonly Activity _activity;
        private DaysOfWeekListItemModel _model;

        #endregion

        #region Constructors
        
        /// <summary>
        /// When view is null the constructor stops early, and every field and view property stays
        /// null, so such a holder must not be bound.
        /// </summary>
        public DaysOfWeekListItemModelViewHolder(View view, Activity activity) : base(view)
        {
            if (view == null)
            {
                return;
            }

            _visbilityConverter = new MvxVisibilityValueConverter();
            _longToStringConverter = new LongToStringConverter();
            _activity = activity;
            MainLayout = view.FindViewById(Resource.Id.model_list_parent);
            Text = view.FindViewById<TextView>(Resource.Id.text_view);
            Days = view.FindViewById<RecyclerView>(Resource.Id.days_of_week);
        }

        #endregion

        #region Public methods

        public void OnBindListItem(object listItem)
        {
            // Anything other than a DaysOfWeekListItemModel, including null, is ignored and the
            // holder keeps its previous state.
            _model = listItem as DaysOfWeekListItemModel;
            if (_model == null) return;
            // The handler reads _model when it runs, so it acts on whichever model this holder was
            // bound to last.
            _model.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case nameof(_model.IsVisible):
                        var mainLayoutVisibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);
                        MainLayout.Visibility = mainLayoutVisibility;
                        break;
                }
            };
            InitValues();
        }
        #endregion

        #region Private methods

        private void InitValues()
        {
            MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);
            Text.Text = _model.Text;
            InitDays();
        }

        private void InitDays()
        {
            // A new adapter and layout manager are created on every bind, so the inner list always
            // shows the DaysOfWeek collection of the model just bound.
            var adapter = new DaysOfWeekAdapter(Days);
            adapter.ChangeCollection(_model.DaysOfWeek);
            // Row direction with centred justification lays the day items out horizontally,
            // centred within the width of the inner list.
            var flexboxLayoutManager = new FlexboxLayoutManager(_activity.ApplicationContext)
            {
                FlexDirection = FlexDirection.Row,
                JustifyContent = JustifyContent.Center
            };
            Days.SetLayoutManager(flexboxLayoutManager);
            Days.SetAdapter(adapter);
        }
        #endregion

        #region Properties
        public View MainLayout { get; }

        public TextView Text { get; }

        public RecyclerView Days { get; }

        #endregion
    }
}
