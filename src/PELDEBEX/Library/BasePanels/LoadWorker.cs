using System;
using System.Collections.Generic;
using System.Threading;
using PELDEBEX.Client.Framework.Generic;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.ServerCluster.Common;

namespace PELDEBEX.Library.BasePanels
{
    /// <summary>Loads a panel's items from the server.</summary>
    public abstract class LoadWorker<T>
    {
        static int s_lastUid;
        readonly ITreeListHost<NewEventArgs<T>> m_host;
        readonly ItemType m_itemType;

        protected LoadWorker(ITreeListHost<NewEventArgs<T>> host, object db, ItemType itemType)
        {
            m_host = host;
            m_itemType = itemType;
        }

        /// <summary>The items newer than <paramref name="fromTimestamp"/>, as list rows.</summary>
        protected abstract IList<NewEventArgs<T>> LoadDB(DateTime fromTimestamp);

        /// <summary>All items.</summary>
        public IList<NewEventArgs<T>> Load()
        {
            return LoadDB(DateTime.MinValue);
        }

        /// <summary>The list row of <paramref name="item"/>, with a UID of its own.</summary>
        public NewEventArgs<T> GetArgs(T item)
        {
            return new NewEventArgs<T>
            {
                Item = item,
                UID = m_itemType + "." + Interlocked.Increment(ref s_lastUid),
                ParentID = string.Empty,
                ImageIndex = m_host.ImageIndex,
            };
        }
    }
}
