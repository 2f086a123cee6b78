using System;
using System.Collections.Generic;
using System.Linq;

namespace DBManagerLib
{
    /// <summary>
    /// Event called when a key is removed
    /// </summary>
    public delegate void KeyRemoved<TKey, TValue>(TKey key, TValue value);

    /// <summary>
    /// Least recently used cache.
    /// </summary>
    public class LRUCache<TKey, TValue> : IDisposable
    {
        /// <summary>
        /// This fires when a key is removed from the cache
        /// </summary>
        public event KeyRemoved<TKey, TValue> OnKeyRemoved;

        /// <summary>
        /// Holds the map to keys
        /// </summary>
        private readonly Dictionary<TKey, TValue> cache;

        /// <summary>
        /// Holds the key list
        /// </summary>
        private readonly LinkedList<TKey> keyList;

        /// <summary>
        /// The max capacity.
        /// </summary>
        private readonly int capacity;

        /// <summary>
        /// Finalizer that disposes the cache
        /// </summary>
        ~LRUCache()
        {
            // Runs Dispose on the finalizer thread, so cached IDisposable values and OnKeyRemoved
            // handlers may run there too.
            Dispose();
        }

        /// <summary>
        /// Cleanup active cache
        /// </summary>
        public void Dispose()
        {
            // Suppresses finalization first, so a second disposal only clears an already empty
            // cache.
            GC.SuppressFinalize(this);
            ClearAllItems();
        }

        /// <summary>
        /// Removes a key from the cache
        /// </summary>
        /// <param name="key">keyt o remove</param>
        /// <returns>The removed object</returns>
        public TValue Remove(TKey key)
        {
            if (cache.ContainsKey(key))
            {
                // LinkedList.Remove searches the list, so removal costs time in proportion to the
                // number of entries.
                keyList.Remove(key);
                TValue removedValue = cache[key];
                cache.Remove(key);
                if (this.OnKeyRemoved != null)
                {
                    // Fires before the value is disposed, so handlers still see a usable object.
                    this.OnKeyRemoved(key, removedValue);
                }

                var disp = removedValue as IDisposable;
                if (disp != null)
                {
                    // The cache owns its values. Every removal path disposes them, including
                    // eviction and ClearAllItems, so callers must not keep using an evicted value.
                    disp.Dispose();
                }
                return removedValue;
            }
            // A missing key gives default(TValue), which for value types cannot be told apart from
            // a stored default.
            return default(TValue);
        }

        /// <summary>
        /// Gets the count of items in the cache
        /// </summary>
        public int Count
        {
            get
            {
                return this.cache.Count;
            }
        }

        /// <summary>
        /// Constructs a new cache with a max capacity
        /// </summary>
        /// <param name="maxCapcity">The max capacity</param>
        public LRUCache(int maxCapcity)
        {
            this.capacity = maxCapcity;
            this.cache = new Dictionary<TKey, TValue>();
            this.keyList = new LinkedList<TKey>();
        }

        /// <summary>
        /// Clears all items on the cache
        /// </summary>
        public void ClearAllItems()
        {
            // Iterates over a copy because Remove changes keyList during the loop.
            foreach (TKey key in this.keyList.ToArray())
            {
                this.Remove(key);
            }

            this.cache.Clear();
            this.keyList.Clear();
        }

        /// <summary>
        /// The get/set
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public TValue this[TKey key]
        {
            get
            {
                // A null key returns the default value instead of throwing, unlike the setter.
                if (key != null && this.cache.ContainsKey(key))
                {
                    keyList.Remove(key);
                    // A read moves the key to the front. The back of the list is therefore always
                    // the eviction candidate.
                    keyList.AddFirst(key);
                    return this.cache[key];
                }
                else
                {
                    return default(TValue);
                }
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException("Null values are not allowed.");
                if (key == null)
                    throw new ArgumentNullException("Null keys are not allowed.");
                if (this.cache.ContainsKey(key))
                {
                    this.keyList.Remove(key);
                    this.keyList.AddFirst(key);
                }
                else
                {
                    this.keyList.AddFirst(key);
                    // With a capacity of 0 or less, the new key is evicted at once and the value
                    // is then still stored in the cache without a list entry.
                    while (this.keyList.Count > this.capacity)
                    {
                        TKey lastKey = this.keyList.Last.Value;
                        this.Remove(lastKey);
                    }
                }
                // Replacing the value of an existing key does not dispose the old value and does
                // not fire OnKeyRemoved.
                this.cache[key] = value;
            }
        }
    }
}
