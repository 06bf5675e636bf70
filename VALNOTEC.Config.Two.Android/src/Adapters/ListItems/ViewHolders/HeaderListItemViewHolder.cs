/*
 * Binds a HeaderListItemModel to a RecyclerView row that shows one header text inside a layout
 * whose visibility follows the model. The constructor looks up both views once. OnBindListItem
 * stores the model and subscribes to PropertyChanged, so later changes to Text and IsVisible
 * update the row. It then calls InitValues, which copies the current values so the row is correct
 * before any change arrives.
 */
using System;
using System.Globalization;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using Application.Core.MvvmApp.Models.ListModels;
using MvvmCross.Plugin.Visibility;

namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    public class HeaderListItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly MvxVisibilityValueConverter _invertedVisibility;

        private HeaderListItemModel _model;

        public View MainLayout { get; }

        public TextView Header { get; }

        /// <summary>
        /// A null view skips every lookup and leaves the views and converters null, so only holders
        /// built from a real view can be bound.
        /// </summary>
        public HeaderListItemViewHolder(View view) : base(view)
        {
            if (view is null)
            {
                return;
            }

            _visbilityConverter = new MvxVisibilityValueConverter();
            _invertedVisibility = new MvxInvertedVisibilityValueConverter();

            MainLayout = view.FindViewById<View>(Resource.Id.MainLayout);
            Header = view.FindViewById<TextView>(Resource.Id.HeaderTextTextView);
        }

        public void OnBindListItem(object listItem)
        {
            // An item that is null or is not a HeaderListItemModel ends the bind here, and the
            // views keep whatever they showed before.
            _model = listItem as HeaderListItemModel;
            if (_model is null)
            {
                return;
            }

            _model.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case "Text":
                        Header.Text = _model.Text;
                        break;

                    case "IsVisible":
                        // The cast relies on the visibility converter returning an Android
                        // ViewStates value for the model's boolean.
                        MainLayout.Visibility =
                            (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null,
                                CultureInfo.CurrentCulture);
                        break;
                }
            };

            InitValues();
        }

        private void InitValues()
        {
            Header.Text = _model.Text;

            MainLayout.Visibility =
                (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);
        }
    }
}
