/*
 * Loads event log entries from the server's event log store and narrows them using the saved
 * filter settings. The filter's users and types go into the server query. Entries at or before the
 * given timestamp are then dropped, and a period setting can keep only entries from the last three
 * hours, today, this week or this month. The surviving entries are wrapped as tree-list event
 * args.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Config;
using PELDEBEX.Client.Framework.Generic;
using PELDEBEX.Library.BasePanels;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.ServerCluster.Common;
using PELDEBEX.ServerCluster.Event.EventLog;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Global;


namespace PELDEBEX.Event.LogPanel
{
    public class FilteredLoadWorker : LoadWorker<EventLog>
    {
        public FilteredLoadWorker(ITreeListHost<NewEventArgs<EventLog>> host) : base(host, ServerProvider.Server.EventLogDB, ItemType.EventLog)
        {
        }

        #region RETRIEVE FROM DB

        protected virtual IEnumerable<EventLog> GetItems(EventLogFilter filter)
        {
            return ServerProvider.Server.EventLogDB.ReadAllFiltered(filter.Users, filter.Types, Global.LoginUserId);
        }

        protected override IList<NewEventArgs<EventLog>> LoadDB(DateTime fromTimestamp)
        {
            var filter = EventLogFilter.InstanceOf();
            // Loads the saved settings into the filter, so the users, types and period read below
            // come from that configuration.
            filter.LoadConfig();
            // The comparison is strict, so an entry stamped exactly at fromTimestamp is not
            // returned again.
            var items = GetItems(filter).Where(i => i.Timestamp > fromTimestamp);
            var ls = new List<NewEventArgs<EventLog>>();
            foreach (var entry in items)
            {
                if (DoesPassFilter(filter.Timestamp, entry))
                {
                    ls.Add(GetArgs(entry));
                }
            }
            return ls;
        }

        protected virtual bool DoesPassFilter(string timeStampInput, EventLog entry)
        {
            // Any period id not listed here lets every entry through.
            if (timeStampInput == "6")
            {
                if (entry.Timestamp < DateTime.UtcNow.AddHours(-3))
                { return false; }
            }
            if (timeStampInput == "7")
            {
                // Every period check compares against DateTime.UtcNow.
                if (entry.Timestamp.DayOfYear != DateTime.UtcNow.DayOfYear || entry.Timestamp.Year != DateTime.UtcNow.Year)
                { return false; }
            }
            if (timeStampInput == "8")
            {
                if (!IsSameWeek(entry.Timestamp))
                { return false; }
            }
            if (timeStampInput == "9")
            {
                if (entry.Timestamp.Month != DateTime.UtcNow.Month || entry.Timestamp.Year != DateTime.UtcNow.Year)
                { return false; }
            }
            return true;
        }

        private int GetWeekValues(DateTime date)
        {
            // Gives the day-of-year of the Sunday that starts the date's week. For example, day 10
            // falling on a Wednesday (3) gives 7. Early in January the result can be zero or
            // negative.
            return date.DayOfYear - (int)date.DayOfWeek;
        }

        private bool IsSameWeek(DateTime timestamp)
        {
            var now = DateTime.UtcNow;
            var entryWeekValues = GetWeekValues(timestamp);
            var nowWeekValues = GetWeekValues(now);
            if (entryWeekValues == nowWeekValues && timestamp.Year == now.Year)
                return true;
            else if (entryWeekValues - new DateTime(timestamp.Year, 12, 31).DayOfYear == nowWeekValues && timestamp.Year == now.Year - 1)
            { return true; }
            else return false;
        }
        #endregion

    }
}
