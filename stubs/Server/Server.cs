// Stand-in for the server cluster, which is another program. It runs in the client's process on
// a plain XML data file of users and event log entries: the file is read at start and written
// after each change, and each entry that appears in it from outside is announced as Recorded.
// Its sign-in takes the first user of the data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using PELDEBEX.ServerCluster.Event.EventLog;

namespace PELDEBEX.ServerCluster.Client
{
    public enum AccessRight { Delete }

    public class User
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public IList<AccessRight> Rights { get; set; }
    }

    public class Server
    {
        readonly string m_dataFile;
        readonly HashSet<Guid> m_known = new HashSet<Guid>();
        readonly Timer m_watch;
        string m_text;

        public Server(string dataFile)
        {
            m_dataFile = Path.GetFullPath(dataFile);
            EventLogDB = new EventLogDB(Save);
            m_text = File.ReadAllText(m_dataFile);
            var data = XElement.Parse(m_text);
            Users = data.Elements("user").Select(u => new User
            {
                Id = (Guid)u.Attribute("id"),
                Name = (string)u.Attribute("name"),
                Rights = ((string)u.Attribute("rights") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(r => (AccessRight)Enum.Parse(typeof(AccessRight), r)).ToList(),
            }).ToList();
            TakeNewEntries(data);
            m_watch = new Timer(delegate { Watch(); }, null, 300, 300);
        }

        public IList<User> Users { get; private set; }
        public EventLogDB EventLogDB { get; private set; }

        /// <summary>A message to the clients: the item and what happened to it.</summary>
        public event Action<object, Enum> MessageSent;

        /// <summary>Signs in as the first user of the data and answers that user's id.</summary>
        public Guid SignIn()
        {
            return Users.First().Id;
        }

        public bool HasRight(Guid userId, AccessRight right)
        {
            return Users.Any(u => u.Id == userId && u.Rights.Contains(right));
        }

        List<EventLog> TakeNewEntries(XElement data)
        {
            var added = data.Elements("entry").Select(e => new EventLog
            {
                Id = (Guid)e.Attribute("id"),
                UserId = (Guid)e.Attribute("user"),
                Type = (EventLogType)Enum.Parse(typeof(EventLogType), (string)e.Attribute("type")),
                Timestamp = XmlConvert.ToDateTime((string)e.Attribute("time"), XmlDateTimeSerializationMode.Utc),
                MessageKey = (string)e.Attribute("message"),
                ParamData = (string)e.Attribute("params") ?? "",
            }).Where(e => m_known.Add(e.Id)).ToList();
            EventLogDB.Entries.AddRange(added);
            return added;
        }

        void Save()
        {
            lock (EventLogDB.Entries)
            {
                var data = new XElement("server",
                    Users.Select(u => new XElement("user", new XAttribute("id", u.Id), new XAttribute("name", u.Name),
                        new XAttribute("rights", string.Join(" ", u.Rights)))),
                    EventLogDB.Entries.Select(e => new XElement("entry", new XAttribute("id", e.Id), new XAttribute("user", e.UserId),
                        new XAttribute("type", e.Type), new XAttribute("time", XmlConvert.ToString(e.Timestamp, XmlDateTimeSerializationMode.Utc)),
                        new XAttribute("message", e.MessageKey), new XAttribute("params", e.ParamData))));
                m_text = data.ToString();
                File.WriteAllText(m_dataFile, m_text);
            }
        }

        /// <summary>Looks for entries that another program wrote into the data file.</summary>
        void Watch()
        {
            List<EventLog> added;
            lock (EventLogDB.Entries)
            {
                try
                {
                    var text = File.ReadAllText(m_dataFile);
                    if (text == m_text)
                        return;
                    added = TakeNewEntries(XElement.Parse(text));
                    m_text = text;
                }
                catch (Exception e) when (e is IOException || e is XmlException)
                {
                    return; // being written: read again on the next turn
                }
            }
            foreach (var entry in added)
                if (MessageSent != null)
                    MessageSent(entry, EventLogMessageType.Recorded);
        }
    }
}
