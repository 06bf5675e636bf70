/*
 * Binds a GroupListItemModel to a RecyclerView row that shows only a group title, and keeps the
 * title text and row visibility in step with the model. OnBindListItem subscribes to the model's
 * PropertyChanged and then calls InitValues to set the current values, because the event only
 * reports later changes.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Models.ListModels;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using MvvmCross.Plugin.Visibility;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    public class GroupListItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        /// <summary>
        /// Turns IsVisible into a ViewStates for the whole row.
        /// </summary>
        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly MvxVisibilityValueConverter _invertedVisibility;
        private readonly Activity _activity;

        private GroupListItemModel _model;

        public View MainLayout { get; }
        public TextView Text { get; }

        /// <summary>
        /// Finds the title and layout views once. A null view returns early and leaves them unset.
        /// </summary>
        public GroupListItemViewHolder(View view, Activity activity) : base(view)
        {
            if (view == null)
                return;

            _visbilityConverter = new MvxVisibilityValueConverter();
            _invertedVisibility = new MvxInvertedVisibilityValueConverter();
            _activity = activity;

            MainLayout = view.FindViewById<View>(Resource.Id.mainLayout);
            Text = view.FindViewById<TextView>(Resource.Id.groupTextView);
        }

        public void OnBindListItem(object listItem)
        {
            // Items of other types give null, and the bind stops with the views unchanged.
            _model = listItem as GroupListItemModel;

            if (_model == null)
                return;

            _model.PropertyChanged += (sender, args) =>
            {
                // Only IsVisible and Text affect this row, and other property names are ignored.
                switch (args.PropertyName)
                {
                    case nameof(GroupListItemModel.IsVisible):
                        MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null,
                            System.Globalization.CultureInfo.CurrentCulture);
                        break;
                    case nameof(GroupListItemModel.Text):
                        Text.Text = _model.Text;
                        break;
                    default:
                        break;
                }
            };
            InitValues();
        }

        /// <summary>
        /// Copies IsVisible and Text into the row with the same conversion the handler uses.
        /// </summary>
        private void InitValues()
        {
            MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null,
                System.Globalization.CultureInfo.CurrentCulture);

            Text.Text = _model.Text;
        }
    }
}
