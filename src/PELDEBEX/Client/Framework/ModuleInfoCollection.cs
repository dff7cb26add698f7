using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Framework.Attributes;

namespace PELDEBEX.Client.Framework
{
    /// <summary>The modules of the program: the [Module] panels, and who handles which server message.</summary>
    public class ModuleInfoCollection
    {
        readonly List<Tuple<Type, object, Func<object, object, EventArgs, EventArgs>>> m_handlers =
            new List<Tuple<Type, object, Func<object, object, EventArgs, EventArgs>>>();

        public static readonly ModuleInfoCollection DefaultModule = new ModuleInfoCollection();

        /// <summary>The panels that the main window shows.</summary>
        public static IEnumerable<Type> Panels
        {
            get { return typeof(ModuleInfoCollection).Assembly.GetTypes().Where(t => t.IsDefined(typeof(ModuleAttribute), false)); }
        }

        /// <summary>Has <paramref name="handler"/> called for each server message <paramref name="message"/> about a <typeparamref name="TItem"/>.</summary>
        public void AddSupportedEvent<TItem, TMessage>(TMessage message, Func<object, object, EventArgs, EventArgs> handler)
        {
            lock (m_handlers)
                m_handlers.Add(Tuple.Create(typeof(TItem), (object)message, handler));
        }

        /// <summary>Hands a message that the server sent to the handlers registered for it.</summary>
        public void OnServerMessage(object item, Enum message)
        {
            List<Func<object, object, EventArgs, EventArgs>> handlers;
            lock (m_handlers)
                handlers = m_handlers.Where(h => h.Item1.IsInstanceOfType(item) && h.Item2.Equals(message)).Select(h => h.Item3).ToList();
            foreach (var handler in handlers)
                handler(message, item, EventArgs.Empty);
        }
    }
}
