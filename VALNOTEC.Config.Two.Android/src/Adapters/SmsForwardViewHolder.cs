/*
 * Binds one SMS forward entry to a list row: an icon, the sender and the recipient with their
 * texts, and a coloured label. OnBindListItem first detaches from the model bound before. It then
 * subscribes to the new model's PropertyChanged, so later edits to one of the four text properties
 * update the matching TextView. Last, it fills every view from the model's current values.
 * _boundModel and _propertyChangedHandler hold what must be unsubscribed on the next bind.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Services;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.Models;
using MvvmCross;
using System.ComponentModel;
using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class SmsForwardViewHolder : ViewHolder, IBindableViewHolder
    {
        private readonly IColorService _colorService;
        private SmsForwardModel _boundModel;
        private PropertyChangedEventHandler _propertyChangedHandler;

        public ImageView Image { get; }
        public TextView Sender { get; }
        public TextView SenderText { get; }
        public TextView Recipient { get; }
        public TextView RecipientText { get; }
        public View Label { get; }

        public SmsForwardViewHolder(View view) : base(view)
        {
            // With a null view the constructor stops early, and the color service and every view
            // property stay null.
            if (view == null)
            {
                return;
            }

            // The color service is resolved from the MvvmCross IoC container rather than passed
            // in.
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();

            Label = view.FindViewById(Resource.Id.Label);
            Image = view.FindViewById<ImageView>(Resource.Id.Image);
            Sender = view.FindViewById<TextView>(Resource.Id.SenderTextView);
            SenderText = view.FindViewById<TextView>(Resource.Id.SenderTextTextView);
            Recipient = view.FindViewById<TextView>(Resource.Id.RecipientTextView);
            RecipientText = view.FindViewById<TextView>(Resource.Id.RecipientTextTextView);
        }

        public void OnBindListItem(object listItem)
        {
            if (_boundModel != null)
            {
                _boundModel.PropertyChanged -= _propertyChangedHandler;
                _boundModel = null;
            }

            // Anything other than an SmsForwardModel leaves the holder with no model subscribed.
            if (!(listItem is SmsForwardModel smsForwardModel))
            {
                return;
            }

            // The handler from the previous bind is removed first, so only the model shown now
            // writes to this holder's views.
            _propertyChangedHandler = (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    // nameof gives the bare member name, so this case matches a PropertyChanged
                    // raised with "Sender".
                    case nameof(smsForwardModel.Sender):
                        Sender.Text = smsForwardModel.Sender;
                        break;
                    case nameof(smsForwardModel.SenderText):
                        SenderText.Text = smsForwardModel.SenderText;
                        break;
                    case nameof(smsForwardModel.Recipient):
                        Recipient.Text = smsForwardModel.Recipient;
                        break;
                    case nameof(smsForwardModel.RecipientText):
                        RecipientText.Text = smsForwardModel.RecipientText;
                        break;
                }
            };
            // The model is saved together with the handler so the next bind can remove exactly
            // this handler.
            _boundModel = smsForwardModel;
            smsForwardModel.PropertyChanged += _propertyChangedHandler;

            InitValues(smsForwardModel);
        }

        private void InitValues(SmsForwardModel smsForwardModel)
        {
            // The icon is tinted with the theme's colorControlNormal color, which is looked up
            // through the color service.
            Functions.AddSvgImage(Image, smsForwardModel.IconResourceName, _colorService.GetColorString(Resource.Attribute.colorControlNormal), 50);

            Sender.Text = smsForwardModel.Sender;
            SenderText.Text = smsForwardModel.SenderText;
            Recipient.Text = smsForwardModel.Recipient;
            RecipientText.Text = smsForwardModel.RecipientText;

            // The label background comes from the theme's itemSettingsItemColor attribute.
            Label.SetBackgroundResource(_colorService.GetColorId(Resource.Attribute.itemSettingsItemColor));
        }
    }
}
