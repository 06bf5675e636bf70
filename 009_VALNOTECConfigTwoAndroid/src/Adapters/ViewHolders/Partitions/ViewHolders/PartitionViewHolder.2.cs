using System.ComponentModel;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.PartitionInfo;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Services;
using AndroidX.RecyclerView.Widget;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Partitions.ViewHolders
{
    /// <summary>
    /// Binds one partition row: icon, full name, default marker, and a nested list of its on/off
    /// settings. Rows stay live by listening to the partition's PropertyChanged.
    /// </summary>
    public class PartitionViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly BoolToVisibilityHiddenConverter _boolToVisibilityHidden;
        private readonly IColorService _colorService;

        private readonly PartitionInfoAdapter _adapter;

        private TalrolorPartitionObservable _partition;
        
        public ImageView Image { get; }

        public TextView DisplayName { get; }
        
        public TextView IsDefault { get; }

        public RecyclerView PartitionInfo { get; }

        public View Label { get; }

        /// <summary>
        /// A null view leaves every field unset, so OnBindListItem must not be called on a holder
        /// built that way.
        /// </summary>
        public PartitionViewHolder(View view) : base(view)
        {
            if (view == null)
                return;

            _boolToVisibilityHidden = new BoolToVisibilityHiddenConverter();
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();

            Image = view.FindViewById<ImageView>(Resource.Id.image);

            DisplayName = view.FindViewById<TextView>(Resource.Id.displayName);
            IsDefault = view.FindViewById<TextView>(Resource.Id.isDefault);

            PartitionInfo = view.FindViewById<RecyclerView>(Resource.Id.partitionInfo);

            Label = view.FindViewById<View>(Resource.Id.label);

            // The nested adapter is created once per holder and reused; binding only swaps its
            // collection.
            var itemDecoration = new MarginItemDecoration();
            _adapter = new PartitionInfoAdapter();

            PartitionInfo.AddItemDecoration(itemDecoration);
            PartitionInfo.SetAdapter(_adapter);
        }

        public void OnBindListItem(object listItem)
        {
            if (!(listItem is PartitionViewModel partitionVM))
                return;

            // A recycled holder keeps its handler on the partition it showed before, so that old
            // partition can still write into this row.
            _partition = partitionVM.Partition;

            // Removing before adding keeps exactly one subscription when the same partition is
            // bound again.
            _partition.PropertyChanged -= ProprtyChangedAction;
            _partition.PropertyChanged += ProprtyChangedAction;

            InitValues(_partition);
        }

        /// <summary>
        /// Applies one changed property at a time, with the same calls InitValues uses for that
        /// property.
        /// </summary>
        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                // The icon is tinted with the active control colour, at size 50.
                case nameof(TalrolorPartitionObservable.IconResourceName):
                    Functions.AddSvgImage(Image, _partition.IconResourceName, _colorService.GetColorString(Resource.Color.colorControlActive), 50);
                    break;
                case nameof(TalrolorPartitionObservable.DisplayNameFull):
                    DisplayName.Text = _partition.DisplayNameFull;
                    break;
                case nameof(TalrolorPartitionObservable.DefaultText):
                    IsDefault.Text = _partition.DefaultText;
                    break;
                case nameof(TalrolorPartitionObservable.IsDefault):
                    // The hidden converter keeps the marker's space in the layout when IsDefault
                    // is false.
                    IsDefault.Visibility = (ViewStates)_boolToVisibilityHidden.Convert(_partition.IsDefault, null, null, System.Globalization.CultureInfo.CurrentCulture);
                    break;
                // Passes the partition's own collection, so later in-place changes to it show only
                // after a notify.
                case nameof(TalrolorPartitionObservable.PartitionInfo):
                    _adapter.ChangeCollection(_partition.PartitionInfo);
                    break;
            }
        }

        /// <summary>
        /// The parameter hides the field of the same name, but binding assigns the field first, so
        /// both refer to the same partition.
        /// </summary>
        private void InitValues(TalrolorPartitionObservable _partition)
        {
            Functions.AddSvgImage(Image, _partition.IconResourceName, _colorService.GetColorString(Resource.Color.colorControlActive), 50);

            DisplayName.Text = _partition.DisplayNameFull;
            IsDefault.Text = _partition.DefaultText;
            IsDefault.Visibility = (ViewStates)_boolToVisibilityHidden.Convert(_partition.IsDefault, null, null, System.Globalization.CultureInfo.CurrentCulture);

            _adapter.ChangeCollection(_partition.PartitionInfo);

            // The label background is set on every bind, not only when a property changes.
            Label.SetBackgroundResource(_colorService.GetColorId(Resource.Color.colorTitle));
        }
    }
}
