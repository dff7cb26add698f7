/*
 * Loads event log entries for a tree-list host and narrows them by the settings the filter form
 * saves. LoadDB reloads the shared EventLogFilter, fetches entries through GetItems, keeps only
 * those newer than the given timestamp, and then applies the time-range test in DoesPassFilter.
 * That test uses IsThisWeek and GetStartOfWeek for the weekly range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PELDEBEX.Library.BasePanels;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework.Generic;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Language;
using PELDEBEX.Client.Access.Cache;
using PELDEBEX.Client.Config;
using PELDEBEX.Client.Global;
using WinForm = System.Windows.Forms;
using PELDEBEX.ServerCluster.Event.EventLog;
using PELDEBEX.ServerCluster.Common;

namespace Event.LogPanel.Components
{
    public class FilteredLoadWorker : LoadWorker<EventLog>
    {
        public FilteredLoadWorker(ITreeListHost<NewEventArgs<EventLog>> host) : base(host, ServerProvider.Server.EventLogDB, ItemType.EventLog)
        {
        }

        protected virtual IEnumerable<EventLog> GetItems(EventLogFilter filter)
        {
            // Users and types are narrowed by this server call, so only the time range is checked
            // on the client.
            return ServerProvider.Server.EventLogDB.ReadAllFiltered(filter.Users, filter.Types, PELDEBEX.Client.Global.Global.LoginUserId);
        }
        protected override IList<NewEventArgs<EventLog>> LoadDB(DateTime fromTimestamp)
        {
            // Reloaded on every call so that settings saved since the last load take effect.
            EventLogFilter filter = EventLogFilter.InstanceOf();
            filter.LoadConfig();
            // The comparison is strictly newer, so an entry stamped exactly at fromTimestamp is
            // skipped.
            IEnumerable<EventLog> entries = GetItems(filter).Where(i => i.Timestamp > fromTimestamp);
            List<NewEventArgs<EventLog>> list = new List<NewEventArgs<EventLog>>();
            foreach (EventLog entry in entries)
            {
                if (DoesPassFilter(filter.Timestamp, entry))
                    list.Add(GetArgs(entry));
            }
            return list;
        }
        protected virtual bool DoesPassFilter(string timeStampInput, EventLog entry)
        {
            // The range is matched by its displayed text against the same localized strings the
            // form lists; any other text, such as All, matches no branch and lets every entry
            // through.
            if (timeStampInput == LanguageService.GetString("EventLog.Filter.Last3Hours"))
                if (entry.Timestamp < DateTime.UtcNow.AddHours(-3)) return false;

            if (timeStampInput == LanguageService.GetString("EventLog.Filter.Today"))
                if (entry.Timestamp.DayOfYear != DateTime.UtcNow.DayOfYear
                 || entry.Timestamp.Year != DateTime.UtcNow.Year) return false;

            if (timeStampInput == LanguageService.GetString("EventLog.Filter.ThisWeek"))
                if (IsThisWeek(entry.Timestamp) == false) return false;

            if (timeStampInput == LanguageService.GetString("EventLog.Filter.ThisMonth"))
                if (entry.Timestamp.Month != DateTime.UtcNow.Month
                  || entry.Timestamp.Year != DateTime.UtcNow.Year) return false;

            return true;
        }


        private int GetStartOfWeek(DateTime input)
        {
            // Returns the day of year of the Sunday that starts the input's week (Sunday has
            // DayOfWeek 0). Early January can give zero or less, e.g. Wednesday 3 January gives 3
            // - 3 = 0.
            return (input.DayOfYear - (int)input.DayOfWeek);
        }

        private bool IsThisWeek(DateTime input)
        {
            DateTime nowInUTC = DateTime.UtcNow;
            int inputStartOfWeek = GetStartOfWeek(input);
            int nowStartOfWeek = GetStartOfWeek(nowInUTC);

            if ((inputStartOfWeek == nowStartOfWeek) && (input.Year == nowInUTC.Year))
                return true;
            else if (inputStartOfWeek - new DateTime(input.Year, 12, 31).DayOfYear == nowStartOfWeek
                && input.Year == (nowInUTC.Year - 1)
                )
                return true;
            else
                return false;
        }
    }
}
