/*
 * Fills one row of the partition-transmitter list and keeps that row current while it is bound.
 * The constructor finds the row's widgets and, once per holder, attaches a margin decoration and a
 * PartitionInfoAdapter to the nested PartitionInfo list. OnBindListItem takes the Partition
 * observable from the bound PartitionTransmitterViewModel, subscribes to its PropertyChanged and
 * calls InitValues to write every field. After that, ProprtyChangedAction refreshes only the
 * widget whose property changed. Both paths cover the icon, the texts, the default-marker
 * visibility and the nested info list; the label colour is set only at bind time.
 */
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.PartitionInfo;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Services;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using FFImageLoading.Views;
using MvvmCross;
using Color = VALNOTEC.Config.Two.Android.Resource.Color;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Partitions.ViewHolders
{
    public class PartitionTransmitterViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        public ImageView Image { get; }
        public TextView DisplayName { get; }
        public TextView ArmingInputName { get; }
        public TextView IsDefault { get; }
        public RecyclerView PartitionInfo { get; }
        public View Label { get; }

        private readonly BoolToVisibilityHiddenConverter _boolToVisibilityHidden;
        private readonly IColorService _colorService;
        private readonly PartitionInfoAdapter _adapter;
        private PartitionTransmitterObservable _partition;
        
        public PartitionTransmitterViewHolder(View view) : base(view)
        {
            // With a null view the constructor stops here and leaves every widget and service
            // field null, so a later bind would reach null fields.
            if (view == null)
            {
                return;
            }
            _boolToVisibilityHidden = new BoolToVisibilityHiddenConverter();
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            Image = view.FindViewById<ImageView>(Resource.Id.icon);
            DisplayName = view.FindViewById<TextView>(Resource.Id.displayName);
            ArmingInputName = view.FindViewById<TextView>(Resource.Id.armingInputName);
            IsDefault = view.FindViewById<TextView>(Resource.Id.isDefault);
            PartitionInfo = view.FindViewById<RecyclerView>(Resource.Id.partition_info);
            Label = view.FindViewById(Resource.Id.label);
            // The decoration is added in the constructor, not on bind, because decorations
            // accumulate on a RecyclerView; adding one per bind would stack another margin offset
            // each time the holder is reused.
            var marginDecorator = new MarginItemDecoration();
            _adapter = new PartitionInfoAdapter();
            PartitionInfo.AddItemDecoration(marginDecorator);
            PartitionInfo.SetAdapter(_adapter);
        }

        public void OnBindListItem(object listItem)
        {
            // Items of any other type are ignored, and the row keeps whatever it showed before.
            if (!(listItem is PartitionTransmitterViewModel observable))
            {
                return;
            }
            _partition = observable.Partition;
            // The -= removes a subscription only on this same partition, which prevents a double
            // handler when the same item is rebound. A partition bound to this holder earlier
            // keeps its handler. Because the handler reads the _partition field, that earlier
            // partition's events also refresh the row from the partition bound now.
            _partition.PropertyChanged -= ProprtyChangedAction;
            _partition.PropertyChanged += ProprtyChangedAction;
            InitValues(_partition);
        }
        
        private void ProprtyChangedAction(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                // nameof yields just the member name, for example "IconResourceName", which is
                // compared with args.PropertyName.
                case nameof(_partition.IconResourceName):
                    Functions.AddSvgImage(Image, _partition.IconResourceName, _colorService.GetColorString(Color.VerySoftGray), 50);
                    break;
                case nameof(_partition.DisplayNameFull):
                    DisplayName.Text = _partition.DisplayNameFull;
                    break;
                case nameof(_partition.ArmingInputName):
                    ArmingInputName.Text = _partition.ArmingInputName;
                    break;
                case nameof(_partition.IsDefault):
                    // The converter's result is cast straight to ViewStates; here the target type
                    // argument is null.
                    IsDefault.Visibility = (ViewStates) _boolToVisibilityHidden.Convert(_partition.IsDefault, null,null, System.Globalization.CultureInfo.CurrentCulture);
                    break;
                case nameof(_partition.PartitionInfo):
                    _adapter.ChangeCollection(_partition.PartitionInfo);
                    break;
            }
        }
        
        /// <summary>
        /// The parameter shadows the _partition field; when called from OnBindListItem, both refer
        /// to the same object.
        /// </summary>
        private void InitValues(PartitionTransmitterObservable _partition)
        {
            // The VerySoftGray colour string and 50 go unchanged to Functions.AddSvgImage, the
            // same call made when IconResourceName changes.
            Functions.AddSvgImage(Image, _partition.IconResourceName, _colorService.GetColorString(Color.VerySoftGray), 50);
            DisplayName.Text = _partition.DisplayNameFull;
            ArmingInputName.Text = _partition.ArmingInputName;
            IsDefault.Visibility = (ViewStates) _boolToVisibilityHidden.Convert(_partition.IsDefault, null,null, System.Globalization.CultureInfo.CurrentCulture);
            _adapter.ChangeCollection(_partition.PartitionInfo);
            // The label colour comes from Color.Partition through IColorService, and
            // ProprtyChangedAction never refreshes it.
            Label.SetBackgroundResource(_colorService.GetColorId(Color.Partition));
        }
    }
}
