/*
 * Binds a RadioButtonItemModel to a row that holds a single RadioButton. OnBindListItem stores the
 * model, subscribes to PropertyChanged for visibility, text and checked changes, and attaches one
 * click handler to the whole item view. It then calls InitValues to copy the current state. A tap
 * flips the model's Checked value, and the button shows it through the Checked case of the change
 * handler.
 */
namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    #region Usings

    using System;
    using System.Globalization;
    using global::Android.Views;
    using global::Android.Widget;
    using AndroidX.RecyclerView.Widget;
    using Application.Core.MvvmApp.Models.ListModels;
    using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
    using MvvmCross.Plugin.Visibility;

    #endregion

    public class RadioButtonItemModelViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        #region Fields

        /// <summary>
        /// Converts the model's IsVisible bool into ViewStates for MainLayout.
        /// </summary>
        private readonly MvxVisibilityValueConverter _visbilityConverter;

        /// <summary>
        /// Replaced on each bind; ClickAction reads it at tap time.
        /// </summary>
        private RadioButtonItemModel _model;

        #endregion

        public View MainLayout { get; }

        public RadioButton RadioButton { get; }

        #region Constructors and Destructors

        /// <summary>
        /// A null view returns early, leaving the converter and views null; OnBindListItem relies
        /// on them.
        /// </summary>
        public RadioButtonItemModelViewHolder(View view) : base(view)
        {
            if (view == null)
            {
                return;
            }

            _visbilityConverter = new MvxVisibilityValueConverter();

            MainLayout = view.FindViewById<View>(Resource.Id.mainLayout);

            RadioButton = view.FindViewById<RadioButton>(Resource.Id.radioButton);
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// A list item of any other type sets _model to null and returns, so later taps hit the
        /// null guard in ClickAction.
        /// </summary>
        public void OnBindListItem(object listItem)
        {
            _model = listItem as RadioButtonItemModel;

            if (_model == null)
            {
                return;
            }

            // Keeps the row in step with the model after binding; only IsVisible, Text and Checked
            // are handled.
            _model.PropertyChanged += (sender, args) =>
                {
                    switch (args.PropertyName)
                    {
                        case nameof(_model.IsVisible):
                            var visibility =
                                (ViewStates)_visbilityConverter.Convert(
                                    _model.IsVisible,
                                    null,
                                    null,
                                    CultureInfo.CurrentCulture);

                            MainLayout.Visibility = visibility;
                            break;
                        case nameof(_model.Text):
                            RadioButton.Text = _model.Text;
                            break;
                        case nameof(_model.Checked):
                            RadioButton.Checked = _model.Checked;
                            break;
                    }
                };

            // Removing ClickAction before adding it keeps exactly one subscription on the item
            // view across repeated binds of a recycled holder.
            ItemView.Click -= ClickAction;
            ItemView.Click += ClickAction;

            // Runs last so the row shows the current model state right after binding.
            InitValues();
        }

        #endregion

        private void InitValues()
        {
            MainLayout.Visibility =
                (ViewStates)_visbilityConverter.Convert(
                    _model.IsVisible,
                    null,
                    null,
                    CultureInfo.CurrentCulture);

            RadioButton.Text = _model.Text;

            // Setting Checked in code does not raise the item view's Click event, so binding does
            // not toggle the model.
            RadioButton.Checked = _model.Checked;
        }

        /// <summary>
        /// Toggles the model rather than the button; for example, Checked false becomes true, and
        /// the button updates when the model reports the change.
        /// </summary>
        private void ClickAction(object sender, EventArgs args)
        {
            if (_model == null)
            {
                return;
            }
            _model.Checked = !_model.Checked;
        }
    }
}
