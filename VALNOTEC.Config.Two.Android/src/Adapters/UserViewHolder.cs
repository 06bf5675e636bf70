/*
 * Shows one user row for a UserBaseViewModel and keeps it in step with the bound UserObservable.
 * The constructor looks up the child views once and attaches a PartitionInfoAdapter with a margin
 * decoration to the nested partition list. Each bind moves the PropertyChanged subscription from
 * the user shown before to the new one, then fills all views through InitValues. After that,
 * ProprtyChangedAction updates only the view tied to the changed property, reading from _user.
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
    public class UserViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly IColorService _colorService;
        private readonly PartitionInfoAdapter _adapter;

        /// <summary>
        /// The user currently shown. It is the source for change updates and the object whose
        /// handler is removed on the next bind.
        /// </summary>
        private UserObservable _user;

        public ImageView Image { get; }
        public TextView DisplayName { get; }
        public TextView Category { get; }
        public RecyclerView PartitionInfo { get; }
        public View Label { get; }

        public UserViewHolder(View view) : base(view)
        {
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
            // Items of other types return early and keep the previous user and subscription.
            if (!(listItem is UserBaseViewModel baseViewModel))
            {
                return;
            }

            // A recycled holder stops listening to the user it showed before. Otherwise that
            // user's later changes would overwrite this row while it shows someone else.
            if (_user != null) _user.PropertyChanged -= ProprtyChangedAction;
            _user = baseViewModel.User;
            // When the same user is bound again, removing the handler first keeps a single
            // subscription, so each change updates the views once.
            _user.PropertyChanged -= ProprtyChangedAction;
            _user.PropertyChanged += ProprtyChangedAction;
            InitValues(baseViewModel.User);
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            // Any other property name is ignored. The icon and label are only set on bind.
            switch (args.PropertyName)
            {
                case nameof(UserObservable.DisplayName):
                    DisplayName.Text = _user.DisplayName;
                    break;
                case nameof(UserObservable.Category):
                    Category.Text = FunctionsApp.EnumDescriptionToString(_user.Category);
                    break;
                case nameof(UserObservable.PartitionInfo):
                    _adapter.ChangeCollection(_user.PartitionInfo);
                    break;
            }
        }

        private void InitValues(UserObservable user)
        {
            Functions.AddSvgImage(Image, user.IconResourceName, _colorService.GetColorString(Resource.Color.color_control_activated), 50);
            DisplayName.Text = user.DisplayName;
            Category.Text = FunctionsApp.EnumDescriptionToString(user.Category);
            _adapter.ChangeCollection(user.PartitionInfo);
            // Every user row gets the blue label.
            Label.SetBackgroundResource(_colorService.GetColorId(Resource.Color.blue));
        }
    }
}
