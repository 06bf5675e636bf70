/*
 * Binds a menu item model to a row with an icon and a title. The constructor resolves the color
 * service from the MvvmCross container and finds both views. OnBindListItem loads the item's SVG
 * icon tinted with the button border color and sets the title text.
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
    public class MenuItemModelViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly IColorService _colorService;

        public TextView Name { get; set; }

        public ImageView Image { get; }

        public MenuItemModelViewHolder(View view) : base(view)
        {
            // With a null view the constructor stops here and leaves the service and both views
            // unset.
            if (view == null)
                return;

            _colorService = Mvx.IoCProvider.Resolve<IColorService>();

            Name = view.FindViewById<TextView>(Resource.Id.title);
            Image = view.FindViewById<ImageView>(Resource.Id.image);
        }

        public void OnBindListItem(object listItem)
        {
            if (!(listItem is MenuItemModel menuItem))
                return;
            Functions.AddSvgImage(Image, menuItem.IconName, _colorService.GetColorString(Resource.Color.colorButtonBorder) , 50);
            Name.Text = menuItem.Content?.Title;
        }
    }
}
