/*
 * Feeds a RecyclerView with ListItemModel rows, using a smaller set of item types and inline
 * layouts and holder variants for several of them. GetItemViewType maps a model to a code.
 * OnCreateViewHolder inflates the layout chosen by GetItemLayoutId and builds the holder returned
 * by GetViewHolder. OnBindViewHolder hands the model to the holder and builds a nested
 * ListInlineAdapter for the row's child list. An optional button given at construction is passed
 * on to numeric rows, and the items live in a private List that only Add and Clear change.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using Application.Core.MvvmApp.Models.ListModels;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using VALNOTEC.Config.Two.Android.Decorators;
using HexTextListItemModel = Application.Core.MvvmApp.Models.ListModels.HexTextListItemModel;
using LabelListItemModel = Application.Core.MvvmApp.Models.ListModels.LabelListItemModel;
using PasswordTextListItemModel = Application.Core.MvvmApp.Models.ListModels.PasswordTextListItemModel;
using SerialTextListItemModel = Application.Core.MvvmApp.Models.ListModels.SerialTextListItemModel;
using SliderListItemModel = Application.Core.MvvmApp.Models.ListModels.SliderListItemModel;

// ReSharper disable once CheckNamespace

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class ListInlineAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// These codes have the same values as ListAdapter's codes for the same model types. Gaps
        /// such as 14 and 16 to 18 are types this adapter does not render. Each code must also
        /// appear in GetItemLayoutId and GetViewHolder.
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
        public const int ComboBoxTimeItemModelIndex = 15;
        public const int TextNumericListItemModelIndex = 19;

        private readonly Activity _activity;
        /// <summary>
        /// Optional. Only numeric inline holders receive it, and nested child adapters are built
        /// without it.
        /// </summary>
        private readonly Button _positiveButton;
        /// <summary>
        /// A List behind the ICollection, so ElementAt indexes directly. It is readonly because the
        /// instance is never swapped.
        /// </summary>
        private readonly ICollection<ListItemModel> _items = new List<ListItemModel>();


        public ListInlineAdapter(Activity activity, Button positiveButton = null)
        {
            _positiveButton = positiveButton;
            _activity = activity;
        }


        /// <summary>
        /// Each add triggers a refresh of the whole list.
        /// </summary>
        public void Add(ListItemModel obj)
        {
            _items.Add(obj);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Raises one notification for the whole batch rather than one per item.
        /// </summary>
        public void Add(ICollection<ListItemModel> logEvents)
        {
            foreach (var logEvent in logEvents)
            {
                _items.Add(logEvent);
            }

            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _items.Clear();
            NotifyDataSetChanged();
        }

        public ListItemModel GetItem(int position)
        {
            return _items.ElementAt(position);
        }

        /// <summary>
        /// Ids equal positions, so an id names a slot rather than a particular model.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// The first matching case wins, so a derived model type must precede its base. Types not
        /// listed, such as touch-checkable, time or radio-button models, return -1.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            var item = _items.ElementAt(position);

            switch (item)
            {
                case TextNumericListItemModel _:
                    return TextNumericListItemModelIndex;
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
                default:
                    return -1;
            }
        }


        /// <summary>
        /// Inflates with attachToRoot false because RecyclerView attaches the row itself.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemLayoutId = GetItemLayoutId(viewType);
            var view = LayoutInflater.From(parent.Context).Inflate(itemLayoutId, parent, false);

            return GetViewHolder(view, viewType);
        }


        /// <summary>
        /// Holders that do not implement IBindableViewHolder are neither bound nor given a child
        /// list.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is IBindableViewHolder bindable)
            {
                var item = _items.ElementAt(position);

                bindable.OnBindListItem(item);
                // This runs on every bind, including rebinds of recycled holders. Each call sets
                // a fresh child adapter on the same nested RecyclerView, while the divider
                // decoration is added only once.
                AddAdapterToChildren(holder.ItemView, item);
            }
        }

        public override int ItemCount => _items.Count;

        /// <summary>
        /// Serial, text, numeric, password and text-numeric rows use inline layouts, and the other
        /// types share ListAdapter's layouts.
        /// </summary>
        private int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case SerialTextListItemModelIndex: return Resource.Layout.item_serial_text_list_inline_layout;
                case ComboBoxItemModelIndex: return Resource.Layout.item_combo_box_layout;
                case ComboBoxWithIconItemModelIndex: return Resource.Layout.item_combo_box_with_icon_layout;
                case TextListItemModelIndex: return Resource.Layout.item_text_list_inline_layout;
                case CheckableListItemModelIndex: return Resource.Layout.item_checkable_list_layout;
                case NumericListItemModelIndex: return Resource.Layout.item_numeric_list_inline_layout;
                case HeaderListItemModelIndex: return Resource.Layout.item_header_list_layout;
                case PasswordTextListItemModelIndex: return Resource.Layout.item_password_list_inline_layout;
                case SliderListItemModelIndex: return Resource.Layout.item_slider_list_layout;
                case LabelListItemModelIndex: return Resource.Layout.item_label_list_layout;
                case PhoneNumberListItemModelIndex: return Resource.Layout.item_phone_number_list_layout;
                case HexTextListItemModelIndex: return Resource.Layout.item_hex_text_list_layout;
                case GroupListItemModelIndex: return Resource.Layout.item_group_list_layout;
                case ComboBoxTimeItemModelIndex: return Resource.Layout.item_combo_box_time_layout;
                case TextNumericListItemModelIndex: return Resource.Layout.item_text_numeric_list_inline_layout;
                default: return -1;
            }
        }

        /// <summary>
        /// NumericListItemInlineViewHolder is the only holder that gets _positiveButton. An
        /// unmatched code returns null.
        /// </summary>
        private RecyclerView.ViewHolder GetViewHolder(View view, int viewType)
        {
            RecyclerView.ViewHolder holder = null;

            switch (viewType)
            {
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
                    holder = new NumericListItemInlineViewHolder(view, _activity, _positiveButton);
                    break;
                case HeaderListItemModelIndex:
                    holder = new HeaderListItemViewHolder(view);
                    break;
                case PhoneNumberListItemModelIndex:
                    holder = new PhoneNumberListItemViewHolder(view, _activity);
                    break;
                case TextListItemModelIndex:
                    holder = new TextListItemInlineViewHolder(view, _activity);
                    break;
                case SliderListItemModelIndex:
                    holder = new SliderListItemViewHolder(view, _activity);
                    break;
                case PasswordTextListItemModelIndex:
                    holder = new PasswordTextListItemInlineViewHolder(view, _activity);
                    break;
                case SerialTextListItemModelIndex:
                    holder = new SerialTextListItemInlineViewHolder(view, _activity);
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
                case TextNumericListItemModelIndex:
                    holder = new TextNumericListItemInlineViewHolder(view, _activity);
                    break;
            }

            return holder;
        }

        /// <summary>
        /// There is no empty-items check here, so each bound row containing list_recycler_view gets
        /// a child adapter, even one with zero children.
        /// </summary>
        private void AddAdapterToChildren(View view, ListItemModel item)
        {
            var itemDecoration = new DividerItemDecoration(_activity);
            
            var childRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.list_recycler_view);

            if (childRecyclerView == null)
            {
                return;
            }

            // The child adapter is built without a positive button, so numeric rows inside nested
            // lists receive none.
            var childListAdapter = new ListInlineAdapter(_activity);

            childListAdapter.Add(item.Items);

            // The count check keeps repeated binds from stacking dividers on the same nested list.
            if (childRecyclerView.ItemDecorationCount == 0)
            {
                childRecyclerView.AddItemDecoration(itemDecoration);
            }
            childRecyclerView.SetAdapter(childListAdapter);
            // With nested scrolling off, the scroll gesture goes to the outer list.
            childRecyclerView.NestedScrollingEnabled = false;

            

            // AutoMeasureEnabled lets the child list size itself to its rows.
            var childLayoutManager = new LinearLayoutManager(_activity)
            {
                AutoMeasureEnabled = true
            };

            childRecyclerView.SetLayoutManager(childLayoutManager);
        }
    }
}
