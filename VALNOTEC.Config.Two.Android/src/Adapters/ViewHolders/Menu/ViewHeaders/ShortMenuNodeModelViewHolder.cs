/*
 * Binds a menu node to a compact, icon-only row whose image visibility depends on whether the node
 * has Content. Each holder resolves the color service and creates its own visibility converter.
 * Binding sets visibility first, then loads the tinted SVG icon.
 */
using System.Globalization;
using Android.Views;
using Android.Widget;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.MvvmApp.Services;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using MvvmCross.Plugin.Visibility;

using Mvx = MvvmCross.Mvx;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Menu.ViewHeaders
{
    public class ShortMenuNodeModelViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly IColorService _colorService;

        private readonly MvxVisibilityValueConverter _visbilityConverter;

        public ImageView Image { get; }

        public ShortMenuNodeModelViewHolder(View view) : base(view)
        {
            if (view == null)
                return;

            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            _visbilityConverter = new MvxVisibilityValueConverter();

            Image = view.FindViewById<ImageView>(Resource.Id.image);
        }

        public void OnBindListItem(object listItem)
        {
            if (!(listItem is MenuNodeModel menuNode))
                return;

            // The converter's result for Content != null is cast to ViewStates, so nodes with and
            // without Content differ only by the state the converter returns; the icon is loaded
            // either way.
            Image.Visibility = (ViewStates)_visbilityConverter.Convert(menuNode.Content != null, null, null, CultureInfo.CurrentCulture);

            Functions.AddSvgImage(Image, menuNode.IconName, _colorService.GetColorString(Resource.Color.colorButtonBorder) , 50);
        }

    }
}
