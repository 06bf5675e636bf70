using System;

namespace Application.Core.Domain.Monitor
{
    /// <summary>
    /// List group header for log events of one day, identified by date and ID.
    /// </summary>
    public class LogEventGroup : IListGroupItem
    {
        public DateTime Date { get; set; }
        public string GroupTitle => Date.ToShortDateString();

        public long GroupId { get; set; }

        /// <summary>
        /// Group of one calendar day; its ID is the day number, so groups of the same day are equal.
        /// </summary>
        public LogEventGroup(DateTime date)
            : this(date, (int)(date.Date.Ticks / TimeSpan.TicksPerDay))
        {
        }

        public LogEventGroup(DateTime date, int id)
        {
            Date = date;
            GroupId = id;
        }

        /// <summary>
        /// Equal when both the date and the ID match. Other types fall back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is LogEventGroup objGroup)
            {
                return objGroup.Date == Date && objGroup.GroupId == GroupId;
            }
            return base.Equals(obj);
        }

        public override string ToString()
        {
            return Date.ToShortDateString();
        }

        /// <summary>
        /// Hash based on the date and the ID, consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return Date.GetHashCode() ^ GroupId.GetHashCode();
        }
    }
}
