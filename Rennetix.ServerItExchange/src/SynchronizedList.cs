/*
 * Wraps a List<T> so that each single operation runs under a lock on the wrapper itself, which
 * SyncRoot exposes. A sequence of calls, such as a Contains check followed by an Add, is atomic
 * only if the caller holds lock(SyncRoot) around all of it; the lock is reentrant, so the inner
 * calls still work.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;

#endregion Using directives

namespace Rennetix.ServerItExchange
{
    public class SynchronizedList<T> : IList<T>
    {
        public Object SyncRoot { get { return this; } }

        public int IndexOf(T item)
        {
            lock (SyncRoot)
            {
                return m_oList.IndexOf(item);
            }
        }

        public void Insert(int index, T item)
        {
            lock (SyncRoot)
            {
                m_oList.Insert(index, item);
            }
        }

        public void RemoveAt(int index)
        {
            lock (SyncRoot)
            {
                m_oList.RemoveAt(index);
            }
        }

        public T this[int index]
        {
            get
            {
                lock (SyncRoot)
                {
                    return m_oList[index];
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    m_oList[index] = value;
                }
            }
        }

        public void Add(T item)
        {
            lock (SyncRoot)
            {
                m_oList.Add(item);
            }
        }

        public void Clear()
        {
            lock (SyncRoot)
            {
                m_oList.Clear();
            }
        }

        public bool Contains(T item)
        {
            lock (SyncRoot)
            {
                return m_oList.Contains(item);
            }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (SyncRoot)
            {
                m_oList.CopyTo(array, arrayIndex);
            }
        }

        public int Count
        {
            get
            {
                lock (SyncRoot)
                {
                    return m_oList.Count;
                }
            }
        }

        public bool IsReadOnly
        {
            get
            {
                lock (SyncRoot)
                {
                    return false;
                }
            }
        }

        public bool Remove(T item)
        {
            lock (SyncRoot)
            {
                return m_oList.Remove(item);
            }
        }

        /// <summary>
        /// The lock covers only getting the enumerator, not the iteration. A List&lt;T&gt;
        /// enumerator throws InvalidOperationException if the list changes while it is being
        /// iterated, so callers that iterate while other threads write must hold SyncRoot or
        /// iterate a copy.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            lock (SyncRoot)
            {
                return m_oList.GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            lock (SyncRoot)
            {
                return m_oList.GetEnumerator();
            }
        }

        /// <summary>
        /// The inner list is never exposed, so every access goes through the locked members above.
        /// </summary>
        private List<T> m_oList = new List<T>();
    }
}
