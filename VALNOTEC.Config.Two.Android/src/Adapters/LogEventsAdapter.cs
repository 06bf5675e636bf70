/*
 * Feeds a RecyclerView with LogEvent rows and date headers, and every position indexes into one
 * collection of events. Rows are inflated from the validation-log item layout. Each bind writes
 * the event's text and time and a tinted SVG icon. Header support comes through
 * IStickyHeaderAdapter: GetHeaderId gives the event's group id for a position, and the header
 * holder shows that event's date. Every method that changes the items calls NotifyDataSetChanged,
 * so the whole list redraws after each change.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Application.Core.Domain.Monitor;
using Application.Core.MvvmApp.Services;
using CA.Ixmenix.Widget.Recyclerview.Decoration;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewHolders;
using Java.Lang;
using Mvx = MvvmCross.Mvx;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class LogEventsAdapter : RecyclerView.Adapter, IStickyHeaderAdapter
    {
        private readonly IAndroidApplicationContext _applicationContext;
        private readonly IColorService _colorService;

        /// <summary>
        /// Starts empty, so ItemCount is 0 until Add or ChangeCollection is called.
        /// </summary>
        private ICollection<LogEvent> _items = new List<LogEvent>();

        public LogEventsAdapter()
        {
            _applicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
        }

        public void Add(LogEvent obj)
        {
            _items.Add(obj);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Adds all events first and notifies once, rather than once per event.
        /// </summary>
        public void Add(ICollection<LogEvent> logEvents)
        {
            foreach (var logEvent in logEvents)
            {
                _items.Add(logEvent);
            }
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Keeps the caller's collection itself, not a copy, so later Add and Clear calls change
        /// that same collection.
        /// </summary>
        public void ChangeCollection(ICollection<LogEvent> logEvents)
        {
            _items = logEvents;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _items.Clear();
            NotifyDataSetChanged();
        }

        public LogEvent GetItem(int position)
        {
            // ElementAt indexes directly when the collection is a list and otherwise walks it from
            // the start. A position outside 0..Count-1 throws.
            return _items.ElementAt(position);
        }

        public override long GetItemId(int position)
        {
            // Ids are just positions, so an item's id changes when items before it are added or
            // removed.
            return position;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_validation_log, parent, false);
            return new LogEventViewHolder(itemView);
        }

        public override int ItemCount => _items.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = (LogEventViewHolder)holder;
            if (viewHolder == null)
            {
                return;
            }

            LogEvent logItem = _items.ElementAt(position);

            viewHolder.Content.Text = logItem.Text;
            viewHolder.Time.Text = logItem.Time;

            var imageColor = _colorService.GetColorId(logItem.ImageColor);
            // When the color service gives 0 for the event's color, the method stops here. The
            // text and time are set, but the icon is not redrawn.
            if (imageColor == 0) return;
            // Looks up the color resource's string value and passes it to AddSvgImage as the tint.
            var resource = _applicationContext.MainActivity.Resources.GetString(imageColor);
            Functions.AddSvgImage(viewHolder.Image, logItem.ImageResourceName, resource, 50);
        }

        public long GetHeaderId(int position)
        {
            // Positions whose events share a group give the same header id. For example, events of
            // group 7 at positions 3 to 5 all return 7.
            return GetItem(position).Group.GroupId;
        }

        public void OnBindHeaderViewHolder(Java.Lang.Object holder, int position)
        {
            var viewHolder = (LogHeaderViewHolder)holder;
            if (viewHolder == null)
            {
                return;
            }

            var item = GetItem(position);
            // The header text is the date of the event at the given position.
            viewHolder.Header.Text = item.Date;
        }

        Java.Lang.Object IStickyHeaderAdapter.OnCreateHeaderViewHolder(ViewGroup parent)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_validation_log_header, parent, false);
            return new LogHeaderViewHolder(itemView);
        }
    }
}
