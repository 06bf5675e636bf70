/*
 * Shows a scene row with the scene's icon and name, taken from the Scene object of a
 * SmartHomeSceneViewModel. OnBindListItem takes out Scene, subscribes to its PropertyChanged and
 * paints the views through InitValues. After that, IconResourceName and Name changes refresh the
 * icon and the text.
 */
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using Application.Core.MvvmApp.Services;

namespace VALNOTEC.Config.Two.Android.Adapters.SmartHome.Scene.ViewHolders
{
    public class SmartHomeSceneViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        readonly IColorService _colorService;
        /// <summary>
        /// Holds the Scene of the bound view model, which is what the handlers read from.
        /// </summary>
        SmartHomeSceneObservable _smartHomeScene;


        public ImageView Image { get; }
        public TextView DisplayName { get; }
        public View Label { get; }

        public SmartHomeSceneViewHolder(View view) : base(view)
        {
            // A null view leaves Image, DisplayName, Label and the color service null.
            if (view == null)
            {
                return;
            }

            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            Image = view.FindViewById<ImageView>(Resource.Id.ListItemIconButton);
            DisplayName = view.FindViewById<TextView>(Resource.Id.DisplayNameTextView);
            Label = view.FindViewById<View>(Resource.Id.ListItemLabel);
        }

        public void OnBindListItem(object listItem)
        {
            // Items that are not scene view models, and null, leave the holder as it was.
            if (!(listItem is SmartHomeSceneViewModel smartHomeScene))
            {
                return;
            }

            _smartHomeScene = smartHomeScene.Scene;

            // Unsubscribing first keeps one handler on the scene when it is bound again.
            _smartHomeScene.PropertyChanged -= ProprtyChangedAction;
            _smartHomeScene.PropertyChanged += ProprtyChangedAction;
            InitValues(_smartHomeScene);
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(_smartHomeScene.IconResourceName):
                    Functions.AddSvgImage(Image, _smartHomeScene.IconResourceName, _colorService.GetColorString(2130772588), 50);
                    break;
                case nameof(_smartHomeScene.Name):
                    // The scene's Name is shown in the view called DisplayName.
                    DisplayName.Text = _smartHomeScene.Name;
                    break;
            }
        }

        private void InitValues(SmartHomeSceneObservable scene)
        {
            Functions.AddSvgImage(Image, scene.IconResourceName, _colorService.GetColorString(2130772588), 50);
            DisplayName.Text = scene.Name;
            // The rule row label uses the same color id.
            Label.SetBackgroundResource(_colorService.GetColorId(2130772526));
        }
    }
}
