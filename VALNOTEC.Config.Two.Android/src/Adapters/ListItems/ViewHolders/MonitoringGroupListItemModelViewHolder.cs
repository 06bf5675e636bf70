/*
 * Binds a MonitoringGroupListItemModel to a RecyclerView row that has header and info text, a
 * switch area, an expander icon pair and a nested RecyclerView. The constructor looks up the child
 * views once. OnBindListItem stores the model, subscribes to its PropertyChanged so later changes
 * are pushed into the matching views, and wires click handlers for the expander and the switch
 * area. It then calls InitValues to copy the current model state into the views. Taps flow back
 * into the model: the expander runs ExpandCommand and the switch area flips CheckedObservable. The
 * visibility converters turn the model's bools into ViewStates.
 */
namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    #region Usings

    using System;
    using System.Globalization;
    using global::Android.App;
    using global::Android.Views;
    using global::Android.Widget;
    using AndroidX.AppCompat.Widget;
    using AndroidX.RecyclerView.Widget;
    using Application.Core.MvvmApp.Models.ListModels;
    using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
    using MvvmCross.Plugin.Visibility;

    #endregion

    public class MonitoringGroupListItemModelViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        #region Fields

        /// <summary>
        /// Maps a bool to a ViewStates value: true shows the view and false hides it.
        /// </summary>
        private readonly MvxVisibilityValueConverter _visbilityConverter;
        /// <summary>
        /// Inverse of the converter above, used so the down arrow is shown exactly when the row is
        /// collapsed.
        /// </summary>
        private readonly MvxVisibilityValueConverter _invertedVisibility;

        /// <summary>
        /// Replaced on every bind and read by ExpandAction and ClickAction at tap time, so taps act
        /// on the model bound last.
        /// </summary>
        private MonitoringGroupListItemModel _model;

        #endregion

        public View MainLayout { get; }

        public View ListItemLayout { get; }

        public View ExpanderIconLayout { get; }

        public View SwitchLayout { get; }
        public TextView ToogleButtonText { get; }

        public TextView Header { get; }

        public TextView InfoTextView { get; }

        public ImageView ExpandUp { get; }
        public ImageView ExpandDown { get; }

        public RecyclerView SubRecycler { get; }

        public SwitchCompat SwitchCompat { get; }

        #region Constructors and Destructors

        /// <summary>
        /// A null view returns early, leaving the converters and every view property null;
        /// OnBindListItem relies on them being set. The activity argument is not stored.
        /// </summary>
        public MonitoringGroupListItemModelViewHolder(View view, Activity activity) : base(view)
        {
            if (view == null)
            {
                return;
            }

            _visbilityConverter = new MvxVisibilityValueConverter();
            _invertedVisibility = new MvxInvertedVisibilityValueConverter();

            MainLayout = view.FindViewById<View>(Resource.Id.mainLayout);
            ListItemLayout = view.FindViewById<View>(Resource.Id.listItemLayout);
            Header = view.FindViewById<TextView>(Resource.Id.text);
            InfoTextView = view.FindViewById<TextView>(Resource.Id.info);
            ExpandUp = view.FindViewById<ImageView>(Resource.Id.expandUp);
            ExpandDown = view.FindViewById<ImageView>(Resource.Id.expandDown);
            ExpanderIconLayout = view.FindViewById<View>(Resource.Id.expanderIconLayout);
            SubRecycler = view.FindViewById<RecyclerView>(Resource.Id.subRecycler);
            SwitchCompat = view.FindViewById<SwitchCompat>(Resource.Id.switchCompat);
            SwitchLayout = view.FindViewById<View>(Resource.Id.switchLayout);
            ToogleButtonText = view.FindViewById<TextView>(Resource.Id.toggleButtonText);
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// If listItem is not a MonitoringGroupListItemModel, the cast yields null, _model becomes
        /// null and nothing else is bound.
        /// </summary>
        public void OnBindListItem(object listItem)
        {
            _model = listItem as MonitoringGroupListItemModel;

            if (_model == null)
            {
                return;
            }

            // Routes each change notification by property name to the one view it affects, so a
            // single property change does not rebind the whole row.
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
                            Header.Text = _model.Text;
                            break;
                        case nameof(_model.Info):
                            InfoTextView.Text = _model.Info;
                            break;
                        case nameof(_model.CheckedObservable):
                            SwitchCompat.Checked = _model.CheckedObservable;
                            break;
                        // IsExpanded drives three views at once. For true, the up arrow and the
                        // sub-list are shown and the down arrow is hidden; for false, it is the
                        // reverse. SubRecycler reuses expandUp, so the nested list is visible
                        // exactly when the up arrow is.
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
                        case nameof(_model.IsExpanderVisible):
                            ExpanderIconLayout.Visibility =
                                (ViewStates)_visbilityConverter.Convert(
                                    _model.IsExpanderVisible,
                                    null,
                                    null,
                                    CultureInfo.CurrentCulture);
                            break;
                        case nameof(_model.ToggleButtonText):
                            ToogleButtonText.Text = _model.ToggleButtonText;
                            break;
                        case nameof(_model.IsReadOnly):
                            // Read-only state can change while the row is on screen. Removing
                            // ClickAction before adding it keeps at most one subscription, and an
                            // alpha of 0.6 dims the switch area to show it is locked.
                            if (_model.IsReadOnly)
                            {
                                SwitchLayout.Click -= ClickAction;
                                SwitchLayout.Alpha = 0.6f;
                            }
                            else
                            {
                                SwitchLayout.Click -= ClickAction;
                                SwitchLayout.Click += ClickAction;
                                SwitchLayout.Alpha = 1f;
                            }

                            break;
                    }
                };

            // Removed before it is added, so a recycled holder runs ExpandCommand once per tap.
            ExpanderIconLayout.Click -= ExpandAction;
            ExpanderIconLayout.Click += ExpandAction;

            // Binding as read-only removes a ClickAction attached by an earlier bind, so a
            // recycled row does not toggle.
            if (!_model.IsReadOnly)
            {
                SwitchLayout.Click -= ClickAction;
                SwitchLayout.Click += ClickAction;
                SwitchLayout.Alpha = 1f;
            }
            else
            {
                SwitchLayout.Click -= ClickAction;
                SwitchLayout.Alpha = 0.6f;
            }

            // Runs after the handlers are wired, so the row shows the model's current state even
            // if no change notification ever arrives.
            InitValues();
        }

        /// <summary>
        /// Executes the model's ExpandCommand with no parameter; the resulting IsExpanded change
        /// reaches the arrows through the PropertyChanged handler.
        /// </summary>
        private void ExpandAction(object sender, EventArgs e)
        {
            _model.ExpandCommand.Execute(null);
        }

        /// <summary>
        /// Only the model is flipped here; the SwitchCompat follows through the CheckedObservable
        /// case of the PropertyChanged handler, when that notification is raised.
        /// </summary>
        private void ClickAction(object sender, EventArgs e)
        {
            _model.CheckedObservable = !_model.CheckedObservable;
        }

        #endregion

        /// <summary>
        /// Copies the model's current values into the views, using the same converters as the
        /// change handler.
        /// </summary>
        private void InitValues()
        {
            MainLayout.Visibility =
                (ViewStates)_visbilityConverter.Convert(
                    _model.IsVisible,
                    null,
                    null,
                    CultureInfo.CurrentCulture);

            Header.Text = _model.Text;

            InfoTextView.Text = _model.Info;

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

            // The initial expander icon visibility comes from IsVisibleExpanded, while later
            // updates to this view arrive through the IsExpanderVisible case of the change
            // handler.
            ExpanderIconLayout.Visibility =
                (ViewStates)_visbilityConverter.Convert(
                    _model.IsVisibleExpanded,
                    null,
                    null,
                    CultureInfo.CurrentCulture);

            ExpandUp.Visibility = expandUp;

            ExpandDown.Visibility = expandDown;

            SubRecycler.Visibility = expandUp;

            ToogleButtonText.Text = _model.ToggleButtonText;

            // Setting Checked here does not raise the switch area's Click event, so binding never
            // calls ClickAction or toggles the model.
            SwitchCompat.Checked = _model.CheckedObservable;
        }
    }
}
