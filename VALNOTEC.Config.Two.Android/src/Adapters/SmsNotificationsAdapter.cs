/*
 * Lists SMS notification entries in a RecyclerView, with group selection inherited from
 * GroupSelectingAdapter. The entries are SmsNotificationModel or TransmitterSmsNotificationModel
 * items, held as plain objects. Both model types map to one view type, one layout and
 * SmsNotificationsViewHolder, and the holder branches on the concrete type to show the icon, the
 * phone number and the event groups. On each bind the adapter hands the item to the holder and
 * wires a tap and a long press. In selection mode the tap toggles selection; otherwise it opens
 * the item for editing. The holder keeps a detach action so that it listens to only one model at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Services;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using FFImageLoading.Views;
using MvvmCross;
using static AndroidX.RecyclerView.Widget.RecyclerView;
using Object = Java.Lang.Object;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    /// <summary>
    /// Items are plain objects so that both model types fit in one list; type checks tell them
    /// apart.
    /// </summary>
    public class SmsNotificationAdapter : GroupSelectingAdapter<object>
    {
        public const int SmsNotificationIndex = 1;

        private readonly Action<object> _editAuthorizedPhoneNumberCommand;

        public SmsNotificationAdapter(
            Action<object> editAuthorizedPhoneNumberCommand,
            RecyclerView recyclerView,
            Action<RecyclerView> startSelecting)
            : base(recyclerView, startSelecting)
        {
            _editAuthorizedPhoneNumberCommand = editAuthorizedPhoneNumberCommand;
            _recyclerView = recyclerView;
        }

        /// <summary>
        /// Any object is accepted here, but one that is neither model type gets view type -1.
        /// </summary>
        public void Add(object smsNotificationModel)
        {
            Items.Add(smsNotificationModel);
            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<object> smsNotificationModels)
        {
            // The caller's collection becomes Items, taken by reference.
            Items = smsNotificationModels;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        public object GetItem(int position)
        {
            return Items.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            var item = Items.ElementAt(position);
            // Both model types share view type 1, so they use the same layout and holder, and
            // their differences are handled in the holder.
            if (item is SmsNotificationModel || item is TransmitterSmsNotificationModel)
            {
                return SmsNotificationIndex;
            }

            return -1;
        }

        public override void OnBindViewHolder(ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            if (holder is IBindableViewHolder bindableViewHolder)
            {
                var item = Items.ElementAt(position);
                bindableViewHolder.OnBindListItem(item);

                // Removing the handlers first keeps one of each on a holder that is bound many
                // times.
                holder.ItemView.Click -= EditEvent;
                holder.ItemView.Click += EditEvent;

                holder.ItemView.LongClick -= StartSelectingEvent;
                holder.ItemView.LongClick += StartSelectingEvent;
            }
        }

        public override ViewHolder CreateViewHolder(View view, int viewType)
        {
            ViewHolder viewHolder = null;

            switch (viewType)
            {
                case SmsNotificationIndex:
                    viewHolder = new SmsNotificationsViewHolder(view);
                    break;
            }

            return viewHolder;
        }

        public override int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case SmsNotificationIndex:
                    return Resource.Layout.ListItemSmsNotification;
            }

            return -1;
        }

        public override int ItemCount => Items.Count;

        private void EditEvent(object sender, EventArgs e)
        {
            // The item is looked up before the mode check, so both branches work from the same
            // position.
            var position = _recyclerView.GetChildAdapterPosition((View)sender);
            var item = Items.ElementAt(position);
            if (IsSelectingMode())
            {
                Select(position, (View)sender);
            }
            else if (FastClickLock.CanClick())
            {
                // The command receives the item as a plain object, whichever model type it is.
                _editAuthorizedPhoneNumberCommand.Invoke(item);
            }
        }
    }

    /// <summary>
    /// Shows one SMS notification row for either model type, re-subscribing to the bound model's
    /// PropertyChanged on each bind.
    /// </summary>
    public class SmsNotificationsViewHolder : ViewHolder, IBindableViewHolder
    {
        private readonly IColorService _colorService;
        /// <summary>
        /// Unsubscribes the handler added by the last bind. A closure is used because the model it
        /// must unsubscribe from may be of either type.
        /// </summary>
        private Action _detachModel;

        public ImageViewAsync Image { get; }
        public TextView PhoneNumber { get; }
        public TextView EventsGroups { get; }
        public View Label { get; }

        /// <summary>
        /// With a null view construction stops early, and every property stays null.
        /// </summary>
        public SmsNotificationsViewHolder(View view) : base(view)
        {
            if (view == null)
            {
                return;
            }

            // Resolved from the MvvmCross IoC container for use in InitValues.
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();

            Image = view.FindViewById<ImageViewAsync>(Resource.Id.Image);
            PhoneNumber = view.FindViewById<TextView>(Resource.Id.PhoneNumberTextView);
            EventsGroups = view.FindViewById<TextView>(Resource.Id.EventsGroupsTextView);
            Label = view.FindViewById(Resource.Id.Label);
        }

        public void OnBindListItem(object listItem)
        {
            // The handler of the previously bound model is removed before the new one is added.
            _detachModel?.Invoke();
            _detachModel = null;

            // Only these two types get a handler; for any other object _detachModel stays null.
            if (listItem is SmsNotificationModel smsNotificationModel)
            {
                // Each handler updates only the TextView whose property changed; nameof gives the
                // bare names, such as "PhoneNumber".
                PropertyChangedEventHandler handler = (sender, args) =>
                {
                    switch (args.PropertyName)
                    {
                        case nameof(smsNotificationModel.PhoneNumber):
                            PhoneNumber.Text = smsNotificationModel.PhoneNumber;
                            break;
                        case nameof(smsNotificationModel.EventsGroupsText):
                            EventsGroups.Text = smsNotificationModel.EventsGroupsText;
                            break;
                    }
                };
                smsNotificationModel.PropertyChanged += handler;
                // The closure captures this model and this handler, so the next detach removes
                // exactly this subscription.
                _detachModel = () => smsNotificationModel.PropertyChanged -= handler;
            }
            else if (listItem is TransmitterSmsNotificationModel transmitterSmsNotification)
            {
                PropertyChangedEventHandler handler = (sender, args) =>
                {
                    switch (args.PropertyName)
                    {
                        case nameof(transmitterSmsNotification.PhoneNumber):
                            PhoneNumber.Text = transmitterSmsNotification.PhoneNumber;
                            break;
                        case nameof(transmitterSmsNotification.EventsGroupsText):
                            EventsGroups.Text = transmitterSmsNotification.EventsGroupsText;
                            break;
                    }
                };
                transmitterSmsNotification.PropertyChanged += handler;
                _detachModel = () => transmitterSmsNotification.PropertyChanged -= handler;
            }

            // The views are filled from the item's current values after the subscription is set
            // up.
            InitValues(listItem);
        }

        private void InitValues(object listItem)
        {
            if (listItem is SmsNotificationModel smsNotificationModel)
            {
                Functions.AddSvgImage(Image, smsNotificationModel.IconResourceName, _colorService.GetColorString(Resource.Attribute.colorControlNormal), 50);

                PhoneNumber.Text = smsNotificationModel.PhoneNumber;
                EventsGroups.Text = smsNotificationModel.EventsGroupsText;
            }
            else if (listItem is TransmitterSmsNotificationModel transmitterSmsNotification)
            {
                // Both model types get the same icon tint and size.
                Functions.AddSvgImage(Image, transmitterSmsNotification.IconResourceName, _colorService.GetColorString(Resource.Attribute.colorControlNormal), 50);

                PhoneNumber.Text = transmitterSmsNotification.PhoneNumber;
                EventsGroups.Text = transmitterSmsNotification.EventsGroupsText;
            }

            // The label colour uses itemSettingsTransmitterItemColor for every item, whichever
            // model type it is.
            Label.SetBackgroundResource(_colorService.GetColorId(Resource.Attribute.itemSettingsTransmitterItemColor));
        }
    }
}
