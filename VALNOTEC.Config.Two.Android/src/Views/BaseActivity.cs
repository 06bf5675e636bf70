/*
 * Base activity for view-model-backed screens that shows SnackBarMessage messages from the
 * MvvmCross messenger as themed snackbars. The subscription is made in OnCreate and disposed in
 * OnDestroy, so messages are only shown while the activity exists.
 */
using VALNOTEC.Config.Two.Android.Utils;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.Snackbar;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using System;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Services;

namespace VALNOTEC.Config.Two.Android.Views
{
    public class BaseActivity<T> : MvxAppCompatActivity<T> where T : class, IMvxViewModel
    {
        private MvxSubscriptionToken _snackbarMessageSubscriptionToken;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var mvxMessenger = MvvmCross.Mvx.IoCProvider.Resolve<IMvxMessenger>();
            // A strong subscription keeps ShowSnackbar alive until the token is disposed. Without
            // the Dispose in OnDestroy, a destroyed activity would go on receiving messages.
            // Handlers run on the main thread, so touching views is allowed.
            _snackbarMessageSubscriptionToken = mvxMessenger.SubscribeOnMainThread<SnackBarMessage>(ShowSnackbar, MvxReference.Strong);
        }
        
        protected override void OnDestroy()
        {
            base.OnDestroy();
            _snackbarMessageSubscriptionToken.Dispose();
        }
        
        private void ShowSnackbar(SnackBarMessage message)
        {
            var colorService = MvvmCross.Mvx.IoCProvider.Resolve<IColorService>();
            
            var container = FindViewById(Resource.Id.content);
            // If the layout has no view with this id, the message is dropped without showing
            // anything.
            if (container == null)
            {
                return;
            }
            
            var snackbar = Snackbar.Make(container, message.SnackBarMessageModel.Message, Snackbar.LengthLong);
            // Colours come from theme attributes through IColorService, so the snackbar follows
            // the active theme.
            var color = Resources.GetColor(colorService.GetColorId(Resource.Attribute.Background1));
            var snackbarLayout = snackbar.View;
            // Padding is cleared so the text view's background colour fills the whole snackbar.
            snackbarLayout.SetPadding(0, 0, 0, 0);

            var textView = (TextView)snackbarLayout.FindViewById(Resource.Id.snackbar_text);
            textView.SetBackgroundColor(color);
            textView.SetTextColor(Resources.GetColor(colorService.GetColorId(Resource.Attribute.SecondaryText)));

            snackbar.Show();
        }
    }
}
