/*
 * Binds a GroupExpanderListItemModel to an expandable group row that shows a title, an info line,
 * a right-hand text taken from ExtraInfoRight and an up/down arrow pair over a nested
 * RecyclerView. The constructor looks up the child views. OnBindListItem stores the model,
 * subscribes to PropertyChanged so later changes update the matching views, and makes a tap on
 * ListItemLayout run ExpandCommand. InitValues then copies the current state into the views. The
 * arrow visibilities and the sub-list visibility are derived from IsExpanded through a normal and
 * an inverted bool-to-ViewStates converter.
 */
namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    #region Usings

    using System;
    using System.Globalization;
    using global::Android.App;
    using global::Android.Views;
    using global::Android.Widget;
    using AndroidX.RecyclerView.Widget;
    using Application.Core.MvvmApp.Models.ListModels;
    using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
    using MvvmCross.Plugin.Visibility;

    #endregion

    public class MonitoringSmsGrouperListItemModelViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        #region Fields

        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly MvxVisibilityValueConverter _invertedVisibility;

        /// <summary>
        /// Set on each bind; the row's click handler reads it at tap time.
        /// </summary>
        private GroupExpanderListItemModel _model;

        #endregion

        public View MainLayout { get; }

        public View ListItemLayout { get; }

        public TextView Text { get; }

        public TextView Info { get; }

        public ImageView ExpandUp { get; }
        public ImageView ExpandDown { get; }

        public RecyclerView SubRecycler { get; }
        public TextView ToogleButtonText { get; }

        #region Constructors and Destructors

        /// <summary>
        /// A null view returns early, leaving the converters and views null; OnBindListItem relies
        /// on them. The activity argument is not stored.
        /// </summary>
        public MonitoringSmsGrouperListItemModelViewHolder(View view, Activity activity) : base(view)
        {
            if (view == null)
            {
                return;
            }

            _visbilityConverter = new MvxVisibilityValueConverter();
            _invertedVisibility = new MvxInvertedVisibilityValueConverter();

            MainLayout = view.FindViewById<View>(Resource.Id.mainLayout);
            ListItemLayout = view.FindViewById<View>(Resource.Id.listItemLayout);
            Text = view.FindViewById<TextView>(Resource.Id.text);
            Info = view.FindViewById<TextView>(Resource.Id.info);
            ExpandUp = view.FindViewById<ImageView>(Resource.Id.expandUp);
            ExpandDown = view.FindViewById<ImageView>(Resource.Id.expandDown);
            SubRecycler = view.FindViewById<RecyclerView>(Resource.Id.subRecycler);
            ToogleButtonText = view.FindViewById<TextView>(Resource.Id.toggleButtonText);
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// A list item of any other type makes _model null, and the method returns without binding
        /// anything.
        /// </summary>
        public void OnBindListItem(object listItem)
        {
            _model = listItem as GroupExpanderListItemModel;

            if (_model == null)
            {
                return;
            }

            // Mirrors single-property changes into the row; property names with no case are
            // ignored.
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
                            Text.Text = _model.Text;
                            break;
                        case nameof(_model.Info):
                            Info.Text = _model.Info;
                            break;
                        // true shows the up arrow and the sub-list and hides the down arrow; false
                        // does the reverse. The sub-list shares the up arrow's visibility.
                        case nameof(_model.IsExpanded):
                            var expandUp =
                                (ViewStates)_visbilityConverter.Convert(
                                    _model.IsExpanded,
                                    null,
                                    null,
                                    CultureInfo.CurrentCulture);
                            var expandDown =
                                (ViewStates)_invertedVisibility.Convert(
                                    _model.IsExpanded,
                                    null,
                                    null,
                                    CultureInfo.CurrentCulture);

                            ExpandUp.Visibility = expandUp;

                            ExpandDown.Visibility = expandDown;

                            SubRecycler.Visibility = expandUp;
                            break;
                        // ExtraInfoRight is displayed in the view looked up as toggleButtonText.
                        case nameof(_model.ExtraInfoRight):
                            ToogleButtonText.Text = _model.ExtraInfoRight;
                            break;
                    }
                };

            // The whole list item area is the tap target. The handler reads _model when tapped and
            // runs ExpandCommand, and the resulting IsExpanded change flips the arrows through the
            // handler above.
            ListItemLayout.Click += (sender, e) =>
                {
                    _model.ExpandCommand.Execute(null);
                };
            // Fills the views after the handlers are wired, so the row is correct even if no
            // notification follows.
            InitValues();
        }
        #endregion

        /// <summary>
        /// Uses the same converters as the change handler, so the initial and later visibilities
        /// follow the same rule.
        /// </summary>
        private void InitValues()
        {
            MainLayout.Visibility =
                (ViewStates)_visbilityConverter.Convert(
                    _model.IsVisible,
                    null,
                    null,
                    CultureInfo.CurrentCulture);

            Text.Text = _model.Text;

            Info.Text = _model.Info;

            // The same view is updated later by the ExtraInfoRight case of the change handler.
            ToogleButtonText.Text = _model.ExtraInfoRight;

            var expandUp =
                (ViewStates)_visbilityConverter.Convert(
                    _model.IsExpanded,
                    null,
                    null,
                    CultureInfo.CurrentCulture);
            var expandDown =
                (ViewStates)_invertedVisibility.Convert(
                    _model.IsExpanded,
                    null,
                    null,
                    CultureInfo.CurrentCulture);

            ExpandUp.Visibility = expandUp;

            ExpandDown.Visibility = expandDown;

            SubRecycler.Visibility = expandUp;
        }
    }
}
