/*
 * Keeps a one-to-one pairing between keys of two types, with one Hashtable per direction so either
 * side can find its partner. Every operation locks the instance. Add drops any old pairing of
 * either key, so the two tables stay mirror images.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Shared
{
    public class PairHash<T,R>
    {
        private Hashtable THash = new Hashtable();
        private Hashtable RHash = new Hashtable();

        public PairHash()
        {
            Clear();
        }

        public void Clear()
        {
            lock (this)
            {
                THash.Clear();
                RHash.Clear();
            }
        }

        public void Add(T t, R r)
        {
            lock (this)
            {
                // A pair with a null side is ignored silently.
                if( t != null && r != null )
                {
                    // After Add(k,"a"), a call to Add(k,"b") unlinks "a" here, so only "b" maps
                    // back to k.
                    if (THash[t] != null) RHash.Remove(THash[t]);
                    if (RHash[r] != null) THash.Remove(RHash[r]);
                    THash[t] = r;
                    RHash[r] = t;
                }
            }            
        }

        public void Remove(T t)
        {
            lock (this)
            {
                // Monitor locks are re-entrant, so calling the locking Get inside this lock does
                // not block.
                R r = Get(t);
                if (t != null) THash.Remove(t);
                if (r != null) RHash.Remove(r);
            } 
        }

        public void Remove(R r)
        {
            lock (this)
            {
                T t = Get(r);
                if (t != null) THash.Remove(t);
                if (r != null) RHash.Remove(r);
            }            
        }

        /// <summary>
        /// An absent key yields the Hashtable's null, cast to R.
        /// </summary>
        public R Get(T t)
        {
            if (t == null)
            {
                throw new ArgumentNullException("Key cannot be null.");                
            }

            lock (this)
            {
                return (R)(THash[t]);
            }
        }

        public T Get(R r)
        {
            if (r == null)
            {
                throw new ArgumentNullException("Key cannot be null.");
            }

            lock (this)
            {
                return (T)(RHash[r]);
            }
        }
    }
}
