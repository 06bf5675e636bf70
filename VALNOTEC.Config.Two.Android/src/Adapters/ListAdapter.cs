/*
 * Feeds a RecyclerView from a list of ListItemModel objects and picks one row layout and one view
 * holder for each model type. GetItemViewType maps each model to an integer code.
 * OnCreateViewHolder turns that code into an inflated layout through GetItemLayoutId and into a
 * holder through GetViewHolder, and OnBindViewHolder hands the model to the holder. A model that
 * carries child items gets its own nested ListAdapter on a RecyclerView inside the row. The
 * backing ObservableCollection is the shared state for all of these steps, so each mutator ends
 * with a RecyclerView notify call. Drag reordering and swipe removal come in through the
 * IItemTouchHelperAdapter methods.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.App;
using Android.Views;
using VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using Application.Core;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.ListModels.Checkable;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Decorators;
using HexTextListItemModel = Application.Core.MvvmApp.Models.ListModels.HexTextListItemModel;
using LabelListItemModel = Application.Core.MvvmApp.Models.ListModels.LabelListItemModel;
using PasswordTextListItemModel = Application.Core.MvvmApp.Models.ListModels.PasswordTextListItemModel;
using SerialTextListItemModel = Application.Core.MvvmApp.Models.ListModels.SerialTextListItemModel;
using SliderListItemModel = Application.Core.MvvmApp.Models.ListModels.SliderListItemModel;

// ReSharper disable once CheckNamespace
namespace VALNOTEC.Config.Two.Android.Adapters
{


    /// <summary>
    /// This class is also the adapter for its own nested child lists, which are always built with
    /// the one-argument constructor and so have no drag listener.
    /// </summary>
    public class ListAdapter : RecyclerView.Adapter, IItemTouchHelperAdapter
    {

        /// <summary>
        /// GetItemViewType returns these view-type codes, and GetItemLayoutId and GetViewHolder
        /// switch on them. A model type renders only if its code appears in all three methods. Each
        /// code must be unique because RecyclerView pools recycled holders by this value.
        /// </summary>
        public const int SerialTextListItemModelIndex = 1;
        public const int ComboBoxItemModelIndex = 2;
        public const int TextListItemModelIndex = 3;
        public const int CheckableListItemModelIndex = 4;
        public const int NumericListItemModelIndex = 5;
        public const int HeaderListItemModelIndex = 6;
        public const int PasswordTextListItemModelIndex = 7;
        public const int SliderListItemModelIndex = 8;
        public const int LabelListItemModelIndex = 9;
        public const int PhoneNumberListItemModelIndex = 10;
        public const int HexTextListItemModelIndex = 11;
        public const int ComboBoxWithIconItemModelIndex = 12;
        public const int GroupListItemModelIndex = 13;
        public const int TimeListItemModelIndex = 14;
        public const int ComboBoxTimeItemModelIndex = 15;
        public const int TouchCheckableListItemModelIndex = 16;
        public const int MonitoringSmsGrouperListItemModelIndex = 17;
        public const int MonitoringGroupListItemModelIndex = 18;
        public const int TextNumericListItemModelIndex = 19;
        public const int RadioButtonItemModelIndex = 20;
        public const int DaysOfWeekListItemModelIndex = 21;
        public const int RangeSliderListItemModelIndex = 22;

        /// <summary>
        /// Passed to most holders, and used as the context for nested divider decorations and
        /// layout managers.
        /// </summary>
        private readonly Activity _activity;
        /// <summary>
        /// Null when the one-argument constructor is used. GetViewHolder turns it into a true/false
        /// flag, and OnBindViewHolder passes it as is to the touch helper.
        /// </summary>
        private readonly IOnStartDragListener _dragStartListener;

        /// <summary>
        /// Backing list for every position lookup. It is not readonly because ChangeCollection can
        /// replace the instance.
        /// </summary>
        private ObservableCollection<ListItemModel> _items = new ObservableCollection<ListItemModel>();


        public ListAdapter(Activity activity)
        {
            _activity = activity;
        }

        public ListAdapter(Activity activity, IOnStartDragListener dragStartListener) : this(activity)
        {
            _dragStartListener = dragStartListener;
        }


        /// <summary>
        /// Each single add redraws the whole list, because NotifyDataSetChanged is raised rather
        /// than an item-level insert notification.
        /// </summary>
        public void Add(ListItemModel item)
        {
            _items.Add(item);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Appends in enumeration order and raises one notification after the loop, so adding 50
        /// items causes one rebind pass rather than 50.
        /// </summary>
        public void Add(ICollection<ListItemModel> items)
        {
            foreach (var logEvent in items)
            {
                _items.Add(logEvent);
            }

            NotifyDataSetChanged();
        }

        /// <summary>
        /// An ObservableCollection argument is kept by reference, so later edits the caller makes
        /// through its own reference change what the adapter shows. The adapter raises no
        /// notification for those edits. Any other list is copied into a new collection.
        /// </summary>
        public void ChangeCollection(IList<ListItemModel> items)
        {
            if (items is ObservableCollection<ListItemModel> collection)
            {
                _items = collection;
            }
            else
            {
                _items = new ObservableCollection<ListItemModel>(items);
            }

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Empties the current instance, which after ChangeCollection may be the caller's own
        /// collection.
        /// </summary>
        public void Clear()
        {
            _items.Clear();

            NotifyDataSetChanged();
        }

        /// <summary>
        /// ElementAt uses the IList indexer here, so an out-of-range position throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ListItemModel GetItem(int position)
        {
            return _items.ElementAt(position);
        }


        /// <summary>
        /// Case order matters because a type switch takes the first pattern that matches. A model
        /// type that derives from another listed type must come before its base, or it gets the
        /// base's code. A model that matches no case yields -1, which has no layout or holder case
        /// below.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            var item = _items.ElementAt(position);

            switch (item)
            {
                case TextNumericListItemModel _:
                    return TextNumericListItemModelIndex;
                case RangeSliderListItemModel _:
                    return RangeSliderListItemModelIndex;
                case MonitoringGroupListItemModel _:
                    return MonitoringGroupListItemModelIndex;
                case TouchCheckableListItemModel _:
                    return TouchCheckableListItemModelIndex;
                case SerialTextListItemModel _:
                    return SerialTextListItemModelIndex;
                case ComboBoxTimeItemModel _:
                    return ComboBoxTimeItemModelIndex;
                case ComboBoxWithIconItemModel _:
                    return ComboBoxWithIconItemModelIndex;
                case ComboBoxListItemModel _:
                    return ComboBoxItemModelIndex;
                case PhoneNumberListItemModel _:
                    return PhoneNumberListItemModelIndex;
                case HexTextListItemModel _:
                    return HexTextListItemModelIndex;
                case TextListItemModel _:
                    return TextListItemModelIndex;
                case CheckableListItemModel _:
                    return CheckableListItemModelIndex;
                case NumericListItemModel _:
                    return NumericListItemModelIndex;
                case HeaderListItemModel _:
                    return HeaderListItemModelIndex;
                case PasswordTextListItemModel _:
                    return PasswordTextListItemModelIndex;
                case SliderListItemModel _:
                    return SliderListItemModelIndex;
                case LabelListItemModel _:
                    return LabelListItemModelIndex;
                case GroupListItemModel _:
                    return GroupListItemModelIndex;
                case GroupExpanderListItemModel _:
                    return MonitoringSmsGrouperListItemModelIndex;
                case TimeListItemModel _:
                    return TimeListItemModelIndex;
                case RadioButtonItemModel _:
                    return RadioButtonItemModelIndex;
                case DaysOfWeekListItemModel _:
                    return DaysOfWeekListItemModelIndex;
                default:
                    return -1;
            }
        }


        /// <summary>
        /// Inflates with attachToRoot false because RecyclerView attaches the row itself, while
        /// parent still supplies the layout params.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemLayoutId = GetItemLayoutId(viewType);
            var view = LayoutInflater.From(parent.Context).Inflate(itemLayoutId, parent, false);

            return GetViewHolder(view, viewType);
        }


        /// <summary>
        /// RecyclerView calls this again whenever a recycled holder is reused, so everything here
        /// repeats for the same view. Holders that do not implement IBindableViewHolder, and rows
        /// whose item is null, are left untouched and keep whatever they showed before.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is IBindableViewHolder bindable)
            {
                var item = _items.ElementAt(position);

                if (item == null)
                {
                    return;
                }

                bindable.OnBindListItem(item);
                // Runs after the holder's own bind, so the nested list is set up on a row that is
                // already bound.
                AddAdapterToChildren(holder.ItemView, item);

                // The touch listener is replaced on each bind so that the helper refers to the
                // current holder. Without a drag listener, the helper receives null.
                if (holder is TouchCheckableListItemViewHolder viewHolder)
                {
                    viewHolder.MoveImage.SetOnTouchListener(new TouchListenerHelper(viewHolder, _dragStartListener));
                }
            }
        }

        /// <summary>
        /// Reads the current collection, so a swap made by ChangeCollection is reflected.
        /// </summary>
        public override int ItemCount => _items.Count;

        /// <summary>
        /// Covers the codes that GetItemViewType returns. Any other code gives -1.
        /// </summary>
        private int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case SerialTextListItemModelIndex: return Resource.Layout.item_serial_text_list_layout;
                case ComboBoxItemModelIndex: return Resource.Layout.item_combo_box_layout;
                case ComboBoxWithIconItemModelIndex: return Resource.Layout.item_combo_box_with_icon_layout;
                case TextListItemModelIndex: return Resource.Layout.item_text_list_layout;
                case CheckableListItemModelIndex: return Resource.Layout.item_checkable_list_layout;
                case NumericListItemModelIndex: return Resource.Layout.item_numeric_list_layout;
                case HeaderListItemModelIndex: return Resource.Layout.item_header_list_layout;
                case PasswordTextListItemModelIndex: return Resource.Layout.item_password_list_layout;
                case SliderListItemModelIndex: return Resource.Layout.item_slider_list_layout;
                case LabelListItemModelIndex: return Resource.Layout.item_label_list_layout;
                case PhoneNumberListItemModelIndex: return Resource.Layout.item_phone_number_list_layout;
                case HexTextListItemModelIndex: return Resource.Layout.item_hex_text_list_layout;
                case GroupListItemModelIndex: return Resource.Layout.item_group_list_layout;
                case ComboBoxTimeItemModelIndex: return Resource.Layout.item_combo_box_time_layout;
                case TouchCheckableListItemModelIndex: return Resource.Layout.item_touch_checkable_layout;
                case MonitoringSmsGrouperListItemModelIndex: return Resource.Layout.item_monitoring_sms_grouper_layout;
                case TimeListItemModelIndex: return Resource.Layout.item_time_list_layout;
                case MonitoringGroupListItemModelIndex: return Resource.Layout.item_monitoring_group_layout;
                case TextNumericListItemModelIndex: return Resource.Layout.item_text_numeric_list_layout;
                case RadioButtonItemModelIndex: return Resource.Layout.item_radio_item_layout;
                case DaysOfWeekListItemModelIndex: return Resource.Layout.item_days_of_week_list_layout;
                case RangeSliderListItemModelIndex: return Resource.Layout.item_range_slider_layout;
                default: return -1;
            }
        }

        /// <summary>
        /// Most holders receive _activity, and the label, header, checkable and radio-button
        /// holders are built from the view alone. An unmatched code leaves holder null, and null is
        /// returned.
        /// </summary>
        private RecyclerView.ViewHolder GetViewHolder(View view, int viewType)
        {
            RecyclerView.ViewHolder holder = null;

            switch (viewType)
            {
                case TouchCheckableListItemModelIndex:
                    // The second argument tells the holder whether a drag listener exists.
                    holder = new TouchCheckableListItemViewHolder(view, _dragStartListener != null);
                    break;
                case CheckableListItemModelIndex:
                    holder = new CheckableListItemViewHolder(view);
                    break;
                case ComboBoxItemModelIndex:
                    holder = new ComboBoxListItemViewHolder(view, _activity);
                    break;
                case HexTextListItemModelIndex:
                    holder = new HexTextListItemViewHolder(view, _activity);
                    break;
                case ComboBoxWithIconItemModelIndex:
                    holder = new ComboBoxWithIconListItemViewHolder(view, _activity);
                    break;
                case NumericListItemModelIndex:
                    holder = new NumericListItemViewHolder(view, _activity);
                    break;
                case HeaderListItemModelIndex:
                    holder = new HeaderListItemViewHolder(view);
                    break;
                case PhoneNumberListItemModelIndex:
                    holder = new PhoneNumberListItemViewHolder(view, _activity);
                    break;
                case TextListItemModelIndex:
                    holder = new TextListItemViewHolder(view, _activity);
                    break;
                case SliderListItemModelIndex:
                    holder = new SliderListItemViewHolder(view, _activity);
                    break;
                case PasswordTextListItemModelIndex:
                    holder = new PasswordTextListItemViewHolder(view, _activity);
                    break;
                case SerialTextListItemModelIndex:
                    holder = new SerialTextListItemViewHolder(view, _activity);
                    break;
                case LabelListItemModelIndex:
                    holder = new LabelListItemViewHolder(view);
                    break;
                case GroupListItemModelIndex:
                    holder = new GroupListItemViewHolder(view, _activity);
                    break;
                case ComboBoxTimeItemModelIndex:
                    holder = new ComboBoxTimeItemViewHolder(view, _activity);
                    break;
                case MonitoringSmsGrouperListItemModelIndex:
                    holder = new MonitoringSmsGrouperListItemModelViewHolder(view, _activity);
                    break;
                case TimeListItemModelIndex:
                    holder = new TimeItemViewHolder(view, _activity);
                    break;
                case MonitoringGroupListItemModelIndex:
                    holder = new MonitoringGroupListItemModelViewHolder(view, _activity);
                    break;
                case TextNumericListItemModelIndex:
                    holder = new TextNumericListItemViewHolder(view, _activity);
                    break;
                case RadioButtonItemModelIndex:
                    holder = new RadioButtonItemModelViewHolder(view);
                    break;
                case DaysOfWeekListItemModelIndex:
                    holder = new DaysOfWeekListItemModelViewHolder(view, _activity);
                    break;
                case RangeSliderListItemModelIndex:
                    holder = new RangeSliderListItemModelViewHolder(view, _activity);
                    break;
            }

            return holder;
        }

        /// <summary>
        /// Runs on each bind for rows that have children. It builds a fresh child adapter filled
        /// from item.Items and installs it on the row's nested RecyclerView with id
        /// list_recycler_view. Items must be non-null, because Count is read first. A row without
        /// that view is skipped after the decoration object has been created.
        /// </summary>
        private void AddAdapterToChildren(View view, ListItemModel item)
        {
            if (item.Items.Count == 0)
            {
                return;
            }

            var itemDecoration = new DividerItemDecoration(_activity);

            var childRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.list_recycler_view);

            if (childRecyclerView == null)
            {
                return;
            }

            // The child adapter gets no drag listener, so touch-checkable rows inside nested lists
            // receive a false drag flag.
            var childListAdapter = new ListAdapter(_activity);

            childListAdapter.Add(item.Items);

            // A divider decoration is added on every call, including rebinds of the same row.
            childRecyclerView.AddItemDecoration(itemDecoration);
            childRecyclerView.SetAdapter(childListAdapter);
            // Turning off nested scrolling leaves the scroll gesture to the outer list.
            childRecyclerView.NestedScrollingEnabled = false;



            // AutoMeasureEnabled lets the nested list size itself to its rows inside the parent
            // row.
            var childLayoutManager = new LinearLayoutManager(_activity)
            {
                AutoMeasureEnabled = true
            };

            childRecyclerView.SetLayoutManager(childLayoutManager);
        }

        /// <summary>
        /// Called after a swipe. Remove deletes the first element equal to the one at this
        /// position, and NotifyItemRemoved animates only that row instead of redrawing the whole
        /// list.
        /// </summary>
        public void OnItemDismiss(int position)
        {
            _items.Remove(_items.ElementAt(position));
            NotifyItemRemoved(position);
        }

        /// <summary>
        /// ObservableCollection.Move removes the item and then reinserts it: with A, B, C, moving 0
        /// to 2 gives B, C, A. NotifyItemMoved animates the shift, and returning true reports the
        /// move as accepted.
        /// </summary>
        public bool OnItemMove(int fromPosition, int toPosition)
        {
            _items.Move(fromPosition, toPosition);
            NotifyItemMoved(fromPosition, toPosition);
            return true;
        }
    }
}
