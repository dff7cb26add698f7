// Stand-in for the server cluster's event log: the entry, its types and messages, and the store
// behind EventLogDB, kept by the server stand-in (Server.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace PELDEBEX.ServerCluster.Event.EventLog
{
    public enum EventLogType { Contact, Company, Project, Category, Calendar, Task, Document, Opportunity, User, Role, Group, Right }

    public enum EventLogMessageType { Recorded }

    public class EventLog
    {
        /// <summary>Separates the parameters in ParamData.</summary>
        public const string SEPERATOR = ";;";
        /// <summary>Starts a parameter that names an entity type, such as "Entity.Contact".</summary>
        public const string CHANGE_TYPE_TEXT = "Entity.";
        public const string PARAM = "{";
        public const string PARAM_END = "}";

        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public EventLogType Type { get; set; }
        /// <summary>When the entry was recorded, in UTC.</summary>
        public DateTime Timestamp { get; set; }
        /// <summary>The language key of the message text.</summary>
        public string MessageKey { get; set; }
        public string ParamData { get; set; }
    }

    public class EventLogDB
    {
        readonly Action m_save;
        internal readonly List<EventLog> Entries = new List<EventLog>();

        internal EventLogDB(Action save)
        {
            m_save = save;
        }

        /// <summary>The entries of the given users and types; an empty list means all of them.</summary>
        public IList<EventLog> ReadAllFiltered(IList<Guid> users, IList<int> types, Guid loginUserId)
        {
            lock (Entries)
                return Entries.Where(e => (users.Count == 0 || users.Contains(e.UserId))
                                       && (types.Count == 0 || types.Contains((int)e.Type))).ToList();
        }

        public void Delete(EventLog log)
        {
            lock (Entries)
                Entries.RemoveAll(e => e.Id == log.Id);
            m_save();
        }
    }
}
