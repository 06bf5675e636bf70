/*
 * Shows an IDevice as a list item, with its logo drawn as an SVG image and its type shown as the
 * text of the enum's description. Items that are not devices are ignored when bound.
 */
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Device
{
    public class DeviceViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        public ImageView Image { get; }

        public TextView Type { get; }

        public DeviceViewHolder(global::Android.Views.View view) : base(view)
        {
            if (view == null)
            {
                return;
            }

            Image = view.FindViewById<ImageView>(Resource.Id.image);
            Type = view.FindViewById<TextView>(Resource.Id.type);
        }

        public void OnBindListItem(object listItem)
        {
            if (listItem is Application.Core.Domain.Device.IDevice device is false)
            {
                return;
            }

            // Draws the logo named in the device properties, using the color #000000, through the
            // app's SVG helper.
            Functions.AddSvgImage(Image, device.Properties.LogoImageName, "#000000", 200);
            Type.Text = Application.Core.Utils.Functions.EnumDescriptionToString(device.Type);
        }
    }
}
