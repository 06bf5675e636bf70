/*
 * Shows one user row for a UserBaseViewModel and keeps it current while that user changes. The
 * constructor finds the child views once and gives the nested partition list its own
 * PartitionInfoAdapter and margin decoration. OnBindListItem stores the bound UserObservable,
 * subscribes to its PropertyChanged and fills every view through InitValues. After that,
 * ProprtyChangedAction refreshes only the view that matches the changed property, reading from the
 * stored _user, so _user must be set before any change event arrives.
 */
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Services;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.PartitionInfo;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using FunctionsApp = Application.Core.Utils.Functions;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class AdminViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly IColorService _colorService;
        private readonly PartitionInfoAdapter _adapter;

        /// <summary>
        /// The user bound most recently. Change events are answered from this field, not from the
        /// event's sender.
        /// </summary>
        private UserObservable _user;

        public ImageView Image { get; }
        public TextView DisplayName { get; }
        public TextView Category { get; }
        public RecyclerView PartitionInfo { get; }
        public View Label { get; }

        public AdminViewHolder(View view) : base(view)
        {
            // A null view skips all lookups and leaves the color service, the adapter and the view
            // properties unset.
            if (view == null) return;
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();

            Image = view.FindViewById<ImageView>(Resource.Id.icon);
            DisplayName = view.FindViewById<TextView>(Resource.Id.display_name);
            Category = view.FindViewById<TextView>(Resource.Id.category);
            PartitionInfo = view.FindViewById<RecyclerView>(Resource.Id.partition_info);
            Label = view.FindViewById(Resource.Id.label);

            MarginItemDecoration itemDecoration = new MarginItemDecoration();
            _adapter = new PartitionInfoAdapter();
            PartitionInfo.AddItemDecoration(itemDecoration);
            PartitionInfo.SetAdapter(_adapter);
        }

        public void OnBindListItem(object listItem)
        {
            if (!(listItem is UserBaseViewModel baseViewModel))
            {
                return;
            }

            _user = baseViewModel.User;
            // Removing the handler before adding it keeps a single subscription when the same user
            // is bound again, so one change does not update the views twice.
            _user.PropertyChanged -= ProprtyChangedAction;
            _user.PropertyChanged += ProprtyChangedAction;
            InitValues(baseViewModel.User);
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(UserObservable.DisplayName):
                    DisplayName.Text = _user.DisplayName;
                    break;
                case nameof(UserObservable.Category):
                    // Turns the category enum into its description text through the shared helper.
                    Category.Text = FunctionsApp.EnumDescriptionToString(_user.Category);
                    break;
                case nameof(UserObservable.PartitionInfo):
                    // Replaces the nested list's items with the user's current partition info.
                    _adapter.ChangeCollection(_user.PartitionInfo);
                    break;
            }
        }

        private void InitValues(UserObservable user)
        {
            // The icon is tinted with the activated control color.
            Functions.AddSvgImage(Image, user.IconResourceName, _colorService.GetColorString(Resource.Color.color_control_activated), 50);
            DisplayName.Text = user.DisplayName;
            Category.Text = FunctionsApp.EnumDescriptionToString(user.Category);
            _adapter.ChangeCollection(user.PartitionInfo);
            // Every row of this type gets a label strip with the blue color resource.
            Label.SetBackgroundResource(_colorService.GetColorId(Resource.Color.blue));
        }
    }
}
