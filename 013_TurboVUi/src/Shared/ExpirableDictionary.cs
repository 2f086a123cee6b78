using System;
using System.Collections.Generic;
using System.Threading;

namespace Shared
{
    /// <summary>
    /// A dictionary whose items each live for their own life span. Every maintenance interval the
    /// expired items are handed to OnItemExpired, outside the lock; an item is removed unless a
    /// handler clears remove, in which case it is offered again on the next round.
    /// </summary>
    public class ExpirableDictionary<K, V>
    {
        private class Entry
        {
            public V Value;
            public DateTime Expires;
        }

        private readonly Dictionary<K, Entry> items = new Dictionary<K, Entry>();
        private readonly Timer timer;

        public event OnItemExpireDel<K, V> OnItemExpired;

        public ExpirableDictionary(TimeSpan maintenanceInterval)
        {
            timer = new Timer(Maintenance, null, maintenanceInterval, maintenanceInterval);
        }

        /// <summary>
        /// Adds the item, or replaces the one held under key, to live for lifeSpan from now.
        /// </summary>
        public void AddItem(K key, V value, TimeSpan lifeSpan)
        {
            lock (items)
            {
                items[key] = new Entry() { Value = value, Expires = DateTime.Now + lifeSpan };
            }
        }

        public bool RemoveItem(K key)
        {
            lock (items)
            {
                return items.Remove(key);
            }
        }

        public bool ContainsKey(K key)
        {
            lock (items)
            {
                return items.ContainsKey(key);
            }
        }

        /// <summary>
        /// The value held under key, or default(V) when there is none.
        /// </summary>
        public V GetValue(K key)
        {
            lock (items)
            {
                Entry entry;
                return items.TryGetValue(key, out entry) ? entry.Value : default(V);
            }
        }

        public V[] GetValues()
        {
            lock (items)
            {
                List<V> values = new List<V>();
                foreach (Entry entry in items.Values)
                {
                    values.Add(entry.Value);
                }
                return values.ToArray();
            }
        }

        /// <summary>
        /// Lets the item under key live for lifeSpan from now; false when there is none.
        /// </summary>
        public bool ResetItemLifeSpan(K key, TimeSpan lifeSpan)
        {
            lock (items)
            {
                Entry entry;
                if (!items.TryGetValue(key, out entry))
                {
                    return false;
                }
                entry.Expires = DateTime.Now + lifeSpan;
                return true;
            }
        }

        public void Clear()
        {
            lock (items)
            {
                items.Clear();
            }
        }

        private void Maintenance(object state)
        {
            List<KeyValuePair<K, Entry>> expired = new List<KeyValuePair<K, Entry>>();
            DateTime now = DateTime.Now;
            lock (items)
            {
                foreach (KeyValuePair<K, Entry> pair in items)
                {
                    if (pair.Value.Expires <= now)
                    {
                        expired.Add(pair);
                    }
                }
            }

            foreach (KeyValuePair<K, Entry> pair in expired)
            {
                bool remove = true;
                OnItemExpireDel<K, V> handler = OnItemExpired;
                if (handler != null)
                {
                    handler(pair.Key, pair.Value.Value, ref remove);
                }
                if (remove)
                {
                    lock (items)
                    {
                        // Only the entry that expired goes: one added or renewed meanwhile stays.
                        Entry current;
                        if (items.TryGetValue(pair.Key, out current) && current == pair.Value && current.Expires <= now)
                        {
                            items.Remove(pair.Key);
                        }
                    }
                }
            }
        }
    }
}
