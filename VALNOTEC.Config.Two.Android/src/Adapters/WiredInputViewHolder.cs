/*
 * Shows one wired input row with an icon, a numbered display name, the response type text, the
 * display mode and a nested partition list. The constructor finds the views, creates an
 * enum-description converter, and gives the partition list its own PartitionInfoAdapter and margin
 * decoration. Binding a WiredInputViewModel stores its Input and subscribes to its changes, so
 * ProprtyChangedAction can refresh single views later. Binding a bare TalrolorWiredInputObservable
 * fills the views once through the same InitValues.
 */
using System.ComponentModel;
using System.Globalization;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Services;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.PartitionInfo;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    /// <summary>
    /// Row holder for a wired input; accepts either a WiredInputViewModel, which stays live, or a
    /// bare TalrolorWiredInputObservable, which is shown once.
    /// </summary>
    public class WiredInputViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        /// <summary>
        /// Turns the ResponseType enum into its description text, both for the first fill and for
        /// later updates.
        /// </summary>
        private readonly EnumDescriptionToStringConverter _enumDescriptionToStringConverter;
        private readonly IColorService _colorService;
        private readonly PartitionInfoAdapter _adapter;

        /// <summary>
        /// The input whose changes are being followed. It is set only on the WiredInputViewModel
        /// path.
        /// </summary>
        private TalrolorWiredInputObservable _input;

        public ImageView Image { get; }
        public TextView DisplayName { get; }
        public TextView ResponseType { get; }
        public TextView Mode { get; }
        public RecyclerView PartitionInfo { get; }
        public View Label { get; }

        public WiredInputViewHolder(View view) : base(view)
        {
            // A null view leaves the converter, the color service, the adapter and the view
            // properties unset.
            if (view == null) return;
            _enumDescriptionToStringConverter = new EnumDescriptionToStringConverter();
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();

            Image = view.FindViewById<ImageView>(Resource.Id.icon);
            DisplayName = view.FindViewById<TextView>(Resource.Id.display_name);
            ResponseType = view.FindViewById<TextView>(Resource.Id.response_type);
            Mode = view.FindViewById<TextView>(Resource.Id.display_mode);
            PartitionInfo = view.FindViewById<RecyclerView>(Resource.Id.partition_info);
            Label = view.FindViewById(Resource.Id.label);

            MarginItemDecoration itemDecoration = new MarginItemDecoration();
            _adapter = new PartitionInfoAdapter();
            PartitionInfo.AddItemDecoration(itemDecoration);
            PartitionInfo.SetAdapter(_adapter);
        }

        public void OnBindListItem(object listItem)
        {
            if (listItem == null)
            {
                return;
            }

            if (listItem is WiredInputViewModel wiredInputViewModel)
            {
                _input = wiredInputViewModel.Input;
                // Removing the handler before adding it means that binding the same input again
                // keeps one handler, so each change updates the row once.
                _input.PropertyChanged -= ProprtyChangedAction;
                _input.PropertyChanged += ProprtyChangedAction;
                InitValues(_input);
            }
            else if (listItem is TalrolorWiredInputObservable inputObservable)
            {
                // This path stores nothing and subscribes to nothing, so later changes to this
                // observable do not reach the row.
                InitValues(inputObservable);
            }
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                // Only a notification named DisplayNameWithNumber refreshes the name text.
                case nameof(TalrolorWiredInputObservable.DisplayNameWithNumber):
                    DisplayName.Text = _input.DisplayNameWithNumber;
                    break;
                case nameof(TalrolorWiredInputObservable.ResponseType):
                    // The converter is called with no target type and no parameter, using the
                    // current culture, and its result is cast to string.
                    ResponseType.Text = (string)_enumDescriptionToStringConverter.Convert(_input.ResponseType, null, null, CultureInfo.CurrentCulture);
                    break;
                case nameof(TalrolorWiredInputObservable.DisplayMode):
                    Mode.Text = _input.DisplayMode;
                    break;
                case nameof(TalrolorWiredInputObservable.PartitionInfo):
                    _adapter.ChangeCollection(_input.PartitionInfo);
                    break;
            }
        }

        private void InitValues(TalrolorWiredInputObservable inputObservable)
        {
            // The icon is tinted with the activated control color, the same as in the user rows.
            Functions.AddSvgImage(Image, inputObservable.IconResourceName, _colorService.GetColorString(Resource.Color.color_control_activated), 50);
            DisplayName.Text = inputObservable.DisplayNameWithNumber;
            ResponseType.Text = (string)_enumDescriptionToStringConverter.Convert(inputObservable.ResponseType, null, null, CultureInfo.CurrentCulture);
            Mode.Text = inputObservable.DisplayMode;
            _adapter.ChangeCollection(inputObservable.PartitionInfo);
            // Every wired input row gets the red label.
            Label.SetBackgroundResource(_colorService.GetColorId(Resource.Color.red));
        }
    }
}
