using System.Collections.Generic;
using ValneTia.Tasks;
using System;

namespace ValneTia.IO.Sockets.ObjectSockets
{
    /// <summary>
    /// Bidirectional dictionary.
    /// </summary>
    public class PairHash<T, R>
    {
        private Dictionary<T, R> THash = new Dictionary<T, R>();
        private Dictionary<R, T> RHash = new Dictionary<R, T>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public PairHash()
        {
            // Both maps are created empty by their initializers, so this call changes nothing at
            // construction.
            Clear();
        }

        /// <summary>
        /// Clear this dictionary.
        /// </summary>
        public void Clear()
        {
            lock (this)
            {
                THash.Clear();
                RHash.Clear();
            }
        }

        /// <summary>
        /// Add a Key Value pair.
        /// </summary>
        /// <param name="t"></param>
        /// <param name="r"></param>
        public void Add(T t, R r)
        {
            lock (this)
            {
                // A pair where either side is null is ignored without an error, because neither
                // map can hold a null key.
                if (t != null && r != null)
                {
                    // An existing key is overwritten in each map, and the old partner of either
                    // side loses its reverse entry.
                    T oldT;
                    R oldR;
                    if (THash.TryGetValue(t, out oldR))
                        RHash.Remove(oldR);
                    if (RHash.TryGetValue(r, out oldT))
                        THash.Remove(oldT);
                    THash[t] = r;
                    RHash[r] = t;
                }
            }
        }

        /// <summary>
        /// Removes a key and value.
        /// </summary>
        /// <param name="t"></param>
        public void Remove(T t)
        {
            lock (this)
            {
                // Get throws when t is not present, so removing an unknown key throws instead of
                // being ignored.
                R r = Get(t);
                if (t != null)
                    THash.Remove(t);
                if (r != null)
                    RHash.Remove(r);
            }
        }

        /// <summary>
        /// Removes a key and value.
        /// </summary>
        /// <param name="r"></param>
        public void Remove(R r)
        {
            lock (this)
            {
                // The reverse lookup throws the same way when r is not present.
                T t = Get(r);
                if (t != null)
                    THash.Remove(t);
                if (r != null)
                    RHash.Remove(r);
            }
        }

        /// <summary>
        /// Get a value using a key.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public R Get(T t)
        {
            if (t == null)
            {
                throw new ArgumentNullException("Key cannot be null.");
            }

            lock (this)
            {
                // The dictionary indexer throws KeyNotFoundException for a missing key; it never
                // returns default.
                return THash[t];
            }
        }

        /// <summary>
        /// Get a value using a key.
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public T Get(R r)
        {
            if (r == null)
            {
                throw new ArgumentNullException("Key cannot be null.");
            }

            lock (this)
            {
                return RHash[r];
            }
        }
    }
}
