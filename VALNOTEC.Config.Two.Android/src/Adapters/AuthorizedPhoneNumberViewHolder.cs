/*
 * Binds one authorized phone number row to an AuthorizedPhoneNumberModel and keeps the row's two
 * text views in step with later changes to that model. On each bind the holder drops its
 * PropertyChanged subscription on the model it showed before, then subscribes to the new one.
 * Because of this order, a recycled holder only ever reacts to the model it currently shows.
 * InitValues then copies the icon, both texts and the label background once. After that, the
 * handler refreshes only PhoneNumber and PhoneNumberText when those properties change.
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

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class AuthorizedPhoneNumberViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        /// <summary>
        /// Resolved from the MvvmCross container in the constructor and used on every bind for the
        /// icon tint and label color.
        /// </summary>
        private readonly IColorService _colorService;
        /// <summary>
        /// The model whose PropertyChanged event currently holds _propertyChangedHandler; it is
        /// null before the first bind and after binding a non-model item.
        /// </summary>
        private AuthorizedPhoneNumberModel _boundModel;
        private PropertyChangedEventHandler _propertyChangedHandler;

        public AuthorizedPhoneNumberViewHolder(View view) : base(view)
        {
            // With a null view the holder keeps the base construction only, and the color service
            // and all view properties stay null.
            if (view == null)
            {
                return;
            }

            _colorService = Mvx.IoCProvider.Resolve<IColorService>();

            Image = view.FindViewById<ImageView>(Resource.Id.Image);
            PhoneNumber = view.FindViewById<TextView>(Resource.Id.PhoneNumber);
            PhoneNumberText = view.FindViewById<TextView>(Resource.Id.PhoneNumberText);
            Label = view.FindViewById(Resource.Id.Label);
        }

        public ImageView Image { get; }

        public TextView PhoneNumber { get; }
        public TextView PhoneNumberText { get; }

        public View Label { get; }

        public void OnBindListItem(object listItem)
        {
            var authorizedPhoneNumberModel = listItem as AuthorizedPhoneNumberModel;

            // Unsubscribing before the type check means that binding null or another type also
            // detaches the holder from its old model.
            if (_boundModel != null)
            {
                _boundModel.PropertyChanged -= _propertyChangedHandler;
                _boundModel = null;
            }

            if (authorizedPhoneNumberModel == null)
            {
                return;
            }

            // Subscribes on every bind after removing the handler from the previously bound model,
            // so only the current model updates this holder.
            _propertyChangedHandler = (sender, args) =>
                                     {
                                         switch (args.PropertyName)
                                         {
                                             case nameof(authorizedPhoneNumberModel.PhoneNumber):
                                                 PhoneNumber.Text = authorizedPhoneNumberModel.PhoneNumber;
                                                 break;
                                             case nameof(authorizedPhoneNumberModel.PhoneNumberText):
                                                 PhoneNumberText.Text = authorizedPhoneNumberModel.PhoneNumberText;
                                                 break;
                                         }
                                     };
            _boundModel = authorizedPhoneNumberModel;
            _boundModel.PropertyChanged += _propertyChangedHandler;
            
            InitValues(authorizedPhoneNumberModel);
        }

        private void InitValues(AuthorizedPhoneNumberModel authorizedPhoneNumberModel)
        {
            // Draws the model's SVG icon tinted with the Red color at size 50; SvgImagePool caches
            // the result per icon name and color.
            Functions.AddSvgImage(Image, authorizedPhoneNumberModel.IconResourceName, _colorService.GetColorString(Resource.Color.Red), 50);
            PhoneNumber.Text = authorizedPhoneNumberModel.PhoneNumber;
            PhoneNumberText.Text = authorizedPhoneNumberModel.PhoneNumberText;
            // The label background is reset on every bind, so a recycled row does not keep a
            // background set for an earlier item.
            Label.SetBackgroundResource(_colorService.GetColorId(Resource.Color.control_normal));
        }
    }
}
