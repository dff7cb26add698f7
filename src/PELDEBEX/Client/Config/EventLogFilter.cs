using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace PELDEBEX.Client.Config
{
    /// <summary>
    /// The event log's filter: the users, types and period to show. It is kept in the user's
    /// settings folder, so that the choice lasts from one start to the next.
    /// </summary>
    public class EventLogFilter
    {
        static readonly EventLogFilter s_instance = new EventLogFilter();

        EventLogFilter()
        {
            Users = new List<Guid>();
            Types = new List<int>();
            Timestamp = string.Empty;
        }

        public static EventLogFilter InstanceOf()
        {
            return s_instance;
        }

        /// <summary>The users whose entries are shown; empty for all.</summary>
        public IList<Guid> Users { get; set; }
        /// <summary>The EventLogType values shown; empty for all.</summary>
        public IList<int> Types { get; set; }
        /// <summary>The period shown, as the panel saved it.</summary>
        public string Timestamp { get; set; }

        static string FileName
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PELDEBEX", "EventLogFilter.xml"); }
        }

        public void LoadConfig()
        {
            var data = File.Exists(FileName) ? XElement.Load(FileName) : new XElement("filter");
            Users = data.Elements("user").Select(u => (Guid)u).ToList();
            Types = data.Elements("type").Select(t => (int)t).ToList();
            Timestamp = (string)data.Attribute("timestamp") ?? string.Empty;
        }

        public void SaveConfig()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            new XElement("filter", new XAttribute("timestamp", Timestamp ?? string.Empty),
                Users.Select(u => new XElement("user", u)), Types.Select(t => new XElement("type", t))).Save(FileName);
        }
    }
}
