/*
 * Shows one SMS custom message as a RecyclerView row: an icon drawn from the model's icon resource
 * name, the message text, and a label backed by the theme's warning color. Each bind first
 * detaches the handler from the previously bound model, then attaches a new one. This way a
 * recycled holder reacts only to changes in its current item, and old items no longer call into
 * this row.
 */
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Services;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.Models;
using MvvmCross;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace VALNOTEC.Config.Two.Android
{
  public class SmsCustomMessageViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
  {
    readonly IColorService _colorService;
    SmsCustomMessageModel _boundModel;
    PropertyChangedEventHandler _propertyChangedHandler;
    
    public ImageView Image { get; }
    public TextView Value { get; }
    public View Label { get; }

    public SmsCustomMessageViewHolder(View view) : base(view)
    {
      if (view == null) return;
      
      _colorService = Mvx.IoCProvider.Resolve<IColorService>();
      Image = view.FindViewById<ImageView>(Resource.Id.image);
      Value = view.FindViewById<TextView>(Resource.Id.value);
      Label = view.FindViewById<View>(Resource.Id.label);
    }
    
    public void OnBindListItem(object listItem)
    {
      // Must run before rebinding, or the earlier model would keep updating this recycled row's
      // text.
      if (_boundModel != null && _propertyChangedHandler != null)
        _boundModel.PropertyChanged -= _propertyChangedHandler;
      _boundModel = null;
      _propertyChangedHandler = null;

      SmsCustomMessageModel smsCustomMessageModel = listItem as SmsCustomMessageModel;
      
      // Items of another type leave the holder unbound, with whatever the views last showed.
      if (smsCustomMessageModel == null) return;
      
      // Reacts only to Message changes; other property changes do not refresh the row.
      _propertyChangedHandler = (sender, args) =>
      {
        switch (args.PropertyName)
        {
          case nameof(SmsCustomMessageModel.Message):
          {
            Value.Text = smsCustomMessageModel.Message;
            break;
          }
        }
      };
      smsCustomMessageModel.PropertyChanged += _propertyChangedHandler;
      _boundModel = smsCustomMessageModel;
      // Fills the views after subscribing, so the row shows current values even before any change
      // event arrives.
      InitValues(smsCustomMessageModel);
    }
    
    private void InitValues(SmsCustomMessageModel smsCustomMessageModel)
    {
      // The icon is tinted with the color string resolved from the primaryContrastColor theme
      // attribute.
      Utils.Functions.AddSvgImage(Image, smsCustomMessageModel.IconResourceName, _colorService.GetColorString(VALNOTEC.Config.Two.Android.Resource.Attribute.primaryContrastColor), 50);
      
      Value.Text = smsCustomMessageModel.Message;
      
      // Resolves the warningColor theme attribute to a resource id and uses it as the label's
      // background.
      Label.SetBackgroundResource (_colorService.GetColorId(VALNOTEC.Config.Two.Android.Resource.Attribute.warningColor));
    }
  }
}
