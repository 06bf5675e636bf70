/*
 * Binds a MonitorOutputItem to a control panel cell. It sets an SVG icon tinted textLight, fills
 * the background with the item's state colour and shows its number. Values are written once per
 * bind, and no change subscription is made, so later property changes appear only on the next
 * bind.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.Models;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Plugin.Color;
using Android.Graphics;
using System.Globalization;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using MvvmCross;
using Application.Core.MvvmApp.Services;

namespace VALNOTEC.Config.Two.Android.ViewHolders.ControlPanelViewHolders
{
    public class ControlPanelOutputViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        #region Properties

        public ImageView Image { get; }
        public Button Background { get; }
        public TextView DisplayedNumber { get; }

        private readonly MvxNativeColorValueConverter _nativeColorValueConverter;
        private readonly IColorService _colorService;
        #endregion

        #region Constructors

        public ControlPanelOutputViewHolder(View view) : base(view)
        {
            // A null view leaves the widgets and converters unset.
            if (view == null)
            {
                return;
            }

            _nativeColorValueConverter = new MvxNativeColorValueConverter();
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            Image = view.FindViewById<ImageView>(Resource.Id.MonitorItemImage);
            Background = view.FindViewById<Button>(Resource.Id.MonitorItemBackground);
            DisplayedNumber = view.FindViewById<TextView>(Resource.Id.MonitorItemId);
        }

        #endregion

        #region Methods

        public void OnBindListItem(object listItem)
        {
            // Items of any other type leave the views unchanged.
            if (listItem is not MonitorOutputItem monitorOutputItem)
            {
                return;
            }

            Functions.AddSvgImage(Image, monitorOutputItem.IconResourceName, _colorService.GetColorString(Resource.Color.textLight), 50);
            ((GradientDrawable)Background.Background).SetColor((global::Android.Graphics.Color)_nativeColorValueConverter.Convert(monitorOutputItem.StateColor, null, null, CultureInfo.CurrentCulture));
            // DisplayedNumber is converted with ToString.
            DisplayedNumber.Text = monitorOutputItem.DisplayedNumber.ToString();
        }

        #endregion
    }
}
