/*
 * Binds a menu item to a compact, icon-only row. The constructor resolves the color service and
 * finds the image view, and binding loads the item's SVG icon tinted with the button border color.
 */
using Android.Views;
using Android.Widget;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.MvvmApp.Services;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Utils;

using Mvx = MvvmCross.Mvx;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Menu.ViewHeaders
{
    public class ShortMenuItemModelViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly IColorService _colorService;

        public ImageView Image { get; }

        public ShortMenuItemModelViewHolder(View view) : base(view)
        {
            if (view == null)
                return;

            _colorService = Mvx.IoCProvider.Resolve<IColorService>();

            Image = view.FindViewById<ImageView>(Resource.Id.image);
        }

        public void OnBindListItem(object listItem)
        {
            // Non-item models are ignored, and no title view is looked up or set.
            if (!(listItem is MenuItemModel menuItem))
                return;

            Functions.AddSvgImage(Image, menuItem.IconName, _colorService.GetColorString(Resource.Color.colorButtonBorder) , 50);
        }
    }
}
