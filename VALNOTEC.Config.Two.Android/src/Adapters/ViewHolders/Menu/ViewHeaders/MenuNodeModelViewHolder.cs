/*
 * Binds a menu node model to a row with an icon and a label, resolving the color service from the
 * MvvmCross container and finding both views up front.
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
    public class MenuNodeModelViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly IColorService _colorService;

        public TextView Name { get; set; }

        public ImageView Image { get; }

        public MenuNodeModelViewHolder(View view) : base(view)
        {
            if (view == null)
                return;

            _colorService = Mvx.IoCProvider.Resolve<IColorService>();

            Name = view.FindViewById<TextView>(Resource.Id.title);
            Image = view.FindViewById<ImageView>(Resource.Id.image);
        }

        public void OnBindListItem(object listItem)
        {
            // Any other model is ignored, leaving the row's previous icon and text in place.
            if (!(listItem is MenuNodeModel menuNode))
                return;

            Functions.AddSvgImage(Image, menuNode.IconName, _colorService.GetColorString(Resource.Color.colorButtonBorder) , 50);
            // Nodes take their label from Text, whereas item rows use Content's Title.
            Name.Text = menuNode.Text;
        }
    }
}
