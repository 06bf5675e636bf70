/*
 * Shows a rule row with the rule's icon and display name, read from the Rule object that a
 * SmartHomeRuleViewModel carries. OnBindListItem takes out Rule, subscribes to its PropertyChanged
 * and paints all views through InitValues. After that, an IconResourceName change redraws the icon
 * and a DisplayName change replaces the text. Other properties are ignored.
 */
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice;
using MvvmCross;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Services;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.Adapters.SmartHome.Rule.ViewHolders
{
    public class SmartHomeRuleViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        readonly BoolToVisibilityHiddenConverter _boolToVisibilityHidden;
        readonly IColorService _colorService;
        /// <summary>
        /// Holds the SmartHomeRuleObservable taken from the bound item's Rule property.
        /// </summary>
        SmartHomeRuleObservable _smartHomeRuleViewModel;


        public ImageView Image { get; }
        public TextView DisplayName { get; }
        public View Label { get; }

        public SmartHomeRuleViewHolder(View view) : base(view)
        {
            // A null view leaves all views and the color service unset.
            if (view == null)
            {
                return;
            }

            _boolToVisibilityHidden = new BoolToVisibilityHiddenConverter();
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            Image = view.FindViewById<ImageView>(Resource.Id.ListItemIconButton);
            DisplayName = view.FindViewById<TextView>(Resource.Id.DisplayNameTextView);
            Label = view.FindViewById<View>(Resource.Id.ListItemLabel);
        }

        public void OnBindListItem(object listItem)
        {
            // Items of other types, and null, are skipped without touching the views.
            if (!(listItem is SmartHomeRuleViewModel smartHomeRuleViewModel))
            {
                return;
            }

            _smartHomeRuleViewModel = smartHomeRuleViewModel.Rule;
            
            // Removing first keeps exactly one subscription when the same rule is bound again.
            _smartHomeRuleViewModel.PropertyChanged -= ProprtyChangedAction;
            _smartHomeRuleViewModel.PropertyChanged += ProprtyChangedAction;
            InitValues(_smartHomeRuleViewModel);
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(_smartHomeRuleViewModel.IconResourceName):
                    Functions.AddSvgImage(Image, _smartHomeRuleViewModel.IconResourceName, _colorService.GetColorString(2130772588), 50);
                    break;
                case nameof(_smartHomeRuleViewModel.DisplayName):
                    DisplayName.Text = _smartHomeRuleViewModel.DisplayName;
                    break;

            }
        }

        private void InitValues(SmartHomeRuleObservable rule)
        {
            Functions.AddSvgImage(Image, rule.IconResourceName, _colorService.GetColorString(2130772588), 50);
            DisplayName.Text = rule.DisplayName;
            // The scene row label uses the same color id; the action and device trigger rows use a
            // different one.
            Label.SetBackgroundResource(_colorService.GetColorId(2130772526));
        }
    }
}
