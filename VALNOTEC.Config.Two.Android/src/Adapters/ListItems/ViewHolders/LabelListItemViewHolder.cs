/*
 * Binds a LabelListItemModel to a read-only row with a header and a body text. OnBindListItem
 * stores the model and subscribes to PropertyChanged, so changes to IsVisible, Header and Text
 * reach the views. It then calls InitValues, which sets every view from the current model. The
 * body TextView is shown or hidden by its own text rather than by a flag, while the whole row
 * follows IsVisible.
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
    public class LabelListItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly MvxVisibilityValueConverter _visbilityConverter;

        private LabelListItemModel _model;

        public View MainLayout { get; }

        public TextView Header { get; }

        public TextView Text { get; }

        /// <summary>
        /// A null view skips all lookups and leaves the views and converter null, so only holders
        /// built from a real view can be bound.
        /// </summary>
        public LabelListItemViewHolder(View view) : base(view)
        {
            if (view is null)
            {
                return;
            }

            _visbilityConverter = new MvxVisibilityValueConverter();

            MainLayout = view.FindViewById<View>(Resource.Id.MainLayout);
            Header = view.FindViewById<TextView>(Resource.Id.HeaderTextTextView);
            Text = view.FindViewById<TextView>(Resource.Id.TextTextView);
        }

        public void OnBindListItem(object listItem)
        {
            // A null item, or one of another type, ends the bind without changing the views.
            _model = listItem as LabelListItemModel;
            if (_model is null)
            {
                return;
            }

            _model.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case "IsVisible":
                        MainLayout.Visibility =
                            (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null,
                                CultureInfo.CurrentCulture);

                        break;

                    case "Header":
                        Header.Text = _model.Header;
                        break;

                    case "Text":
                        Text.Text = _model.Text;

                        // Passing the text itself to the visibility converter ties the body's
                        // visibility to its content, so a null or empty text hides the TextView.
                        Text.Visibility =
                            (ViewStates)_visbilityConverter.Convert(_model.Text, null, null, CultureInfo.CurrentCulture);
                        break;
                }
            };

            InitValues();
        }

        /// <summary>
        /// Sets the row's visibility first, then the header, the body text and the body's own
        /// visibility. These match what the PropertyChanged cases set one at a time.
        /// </summary>
        private void InitValues()
        {
            MainLayout.Visibility =
                (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);

            Header.Text = _model.Header;

            Text.Text = _model.Text;

            Text.Visibility =
                (ViewStates)_visbilityConverter.Convert(_model.Text, null, null, CultureInfo.CurrentCulture);
        }
    }
}
