/*
 * Shows one MonitorPartitionItem in a RecyclerView row. The row gets an SVG icon tinted with the
 * theme's partition-circle color, a round background filled with the partition's state color, and
 * the partition number. The views and helpers are looked up once, when the holder is created.
 */
using FFImageLoading.Views;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Graphics.Drawables;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using Application.Core.MvvmApp.Services;
using VALNOTEC.Config.Two.Core.Models;
using MvvmCross;
using MvvmCross.Plugin.Color;
using Android.Widget;
using Color = Android.Graphics.Color;

namespace VALNOTEC.Config.Two.Android.ViewHolders.ControlPanelViewHolders
{
    public class ControlPanelPartitionViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        #region Private variables

        private readonly MvxNativeColorValueConverter _nativeColorValueConverter;
        private readonly IColorService _colorService;

        #endregion

        #region Public properties

        public ImageViewAsync Image { get; }

        public Button Background { get; }

        public TextView DisplayedNumber { get; }

        #endregion

        public ControlPanelPartitionViewHolder(View view)
            : base(view)
        {
            // With a null view all fields stay null, so such a holder cannot be bound.
            if (view == null)
            {
                return;
            }

            _nativeColorValueConverter = new MvxNativeColorValueConverter();
            // The color service comes from the MvvmCross container, so it must be registered
            // before any row is created.
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            
            Image = view.FindViewById<ImageViewAsync>(Resource.Id.image);
            Background = view.FindViewById<Button>(Resource.Id.background);
            DisplayedNumber = view.FindViewById<TextView>(Resource.Id.displayedNumber);
        }
        
        public void OnBindListItem(object listItem)
        {
            // Other item types are ignored, and a recycled row then keeps whatever it showed
            // before.
            if (!(listItem is MonitorPartitionItem monitorPartition))
            {
                return;
            }
            
            // The theme attribute is resolved to hex text through the current theme, so the icon
            // tint follows the Light or Dark palette.
            Functions.AddSvgImage(Image, monitorPartition.IconResourceName, _colorService.GetColorString(Resource.Attribute.button_partition_circle_color), 50);
            ((GradientDrawable)Background.Background).SetColor((Color)_nativeColorValueConverter.Convert(monitorPartition.StateColor, null, null, System.Globalization.CultureInfo.CurrentCulture));
            DisplayedNumber.Text = monitorPartition.DisplayedNumber.ToString();
        }
    }
}
