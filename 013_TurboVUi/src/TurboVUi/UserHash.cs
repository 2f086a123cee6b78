/*
 * Maps users to values of type T, keeping five separate dictionaries keyed by a ulong and choosing
 * one from the user's flags: group radios, other radios, clients or admins, MDC users and
 * everything else. Every public method except the non-generic enumerator takes a lock on the
 * instance, and each routes a user through the same if-chain, so a user must keep the flags and
 * name it had when stored to be found again. Clients and admins with a name are keyed by the
 * name's hash code instead of their id. Enumeration works on a snapshot built from the stored
 * keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CustomSerializer;
using mototrbo_lib.XCMP;

namespace TurboVUi
{
    public class UserHash<T> : IEnumerable<KeyValuePair<User, T>>
    {
        /// <summary>
        /// Walks a fixed array of pairs; the array is a snapshot, so later changes to the hash do
        /// not affect it.
        /// </summary>
        private class UserHashEnumerator : IEnumerator<KeyValuePair<User, T>>
        {
            public UserHashEnumerator(KeyValuePair<User, T>[] pairs)
            {
                this.pairs = pairs;
                this.index = -1;
            }

            /// <summary>
            /// Valid only after MoveNext has returned true; before that the index is -1 and reading
            /// Current throws.
            /// </summary>
            public KeyValuePair<User, T> Current
            {
                get { return pairs[index]; }
            }

            /// <summary>
            /// After Dispose, pairs is null and MoveNext throws.
            /// </summary>
            public void Dispose()
            {
                index = -1;
                pairs = null;
            }

            object IEnumerator.Current
            {
                get { return pairs[index]; }
            }

            public bool MoveNext()
            {
                index++;
                return index < pairs.Length;
            }

            public void Reset()
            {
                index = -1;
            }

            private int index;

            private KeyValuePair<User, T>[] pairs;
        }

        public UserHash()
        {
            groupUserHash = new Dictionary<ulong, T>();
            digitalUserHash = new Dictionary<ulong, T>();
            analogUserHash = new Dictionary<ulong, T>();
            pcUserHash = new Dictionary<ulong, T>();
            unknownHash = new Dictionary<ulong, T>();
        }

        /// <summary>
        /// Empties all five dictionaries under one lock, so no locked reader sees a partial clear.
        /// </summary>
        public void Clear() {
            lock (this) {
                groupUserHash.Clear();
                digitalUserHash.Clear();
                analogUserHash.Clear();
                pcUserHash.Clear();
                unknownHash.Clear();
            }
        }

        readonly Dictionary<ulong, T> groupUserHash;
        readonly Dictionary<ulong, T> digitalUserHash;
        readonly Dictionary<ulong, T> analogUserHash;
        readonly Dictionary<ulong, T> pcUserHash;
        readonly Dictionary<ulong, T> unknownHash;
        
        /// <summary>
        /// Reading with a null user returns default(T) through ContainsKey; writing with a null
        /// user throws ArgumentNullException.
        /// </summary>
        public T this[User user]
        {
            get { return GetValue(user); }
            set {
                if (user == null) {
                    throw new ArgumentNullException("cannot use null key.");
                }
                SetValue(user, value);
            }
        }

        public T GetValue(User user) {
            lock (this) {
                // ContainsKey locks this again, which is allowed because Monitor locks are
                // reentrant. Checking first makes a missing key return default(T) instead of
                // throwing KeyNotFoundException.
                if (ContainsKey(user))
                {
                    // The group test must come before the plain radio test, because a group radio
                    // also has isMototrboRadio set.
                    if (user.isGroup && user.isMototrboRadio)
                    {
                        return groupUserHash[user.id];
                    }
                    else if (user.isMototrboRadio)
                    {
                        return digitalUserHash[user.id];
                    }
                    else if (user.isClient || user.isAdmin)
                    {
                        // A client or admin without a name is keyed by id, otherwise by the name's
                        // hash; a negative hash such as -1 becomes 18446744073709551615 when cast
                        // to ulong.
                        if (string.IsNullOrEmpty(user.name)) { 
                            return pcUserHash[user.id]; 
                        }
                        return pcUserHash[(ulong)user.name.GetHashCode()];
                    }
                    else if (user.isMDC)
                    {
                        return analogUserHash[user.id];
                    }
                    else 
                    {
                        return unknownHash[user.id];
                    }
                }
                return default(T);
            }
        }

        /// <summary>
        /// Adds or overwrites; the flags pick the dictionary in the same order as GetValue, so a
        /// stored value is found again only by a user with the same flags and name.
        /// </summary>
        public void SetValue(User user, T value) {
            lock (this) {
                if (user.isGroup && user.isMototrboRadio) {
                    groupUserHash[user.id] = value;
                }
                else if (user.isMototrboRadio) {
                    digitalUserHash[user.id] = value;
                }
                else if (user.isAdmin || user.isClient) { 
                    pcUserHash[string.IsNullOrEmpty(user.name) ? user.id : (ulong)user.name.GetHashCode()] = value;
                }
                else if (user.isMDC) {
                    analogUserHash[(uint)user.id] = value;
                }
                else {
                    unknownHash[user.id] = value;
                }
            }
        }

        /// <summary>
        /// Returns false for null rather than throwing, which the indexer getter relies on.
        /// </summary>
        public bool ContainsKey(User user)
        {
            if (user == null) return false;
            lock (this) {
                if (user.isGroup && user.isMototrboRadio)
                {
                    return groupUserHash.ContainsKey(user.id);
                }
                else if (user.isMototrboRadio)
                {
                    return digitalUserHash.ContainsKey(user.id);
                }
                else if (user.isAdmin || user.isClient)
                {
                    if (string.IsNullOrEmpty(user.name)) {
                        return pcUserHash.ContainsKey(user.id);
                    }
                    int id = user.name.GetHashCode();
                    return pcUserHash.ContainsKey((ulong)id);
                }
                else if (user.isMDC)
                {
                    return analogUserHash.ContainsKey(user.id);
                }
                else
                {
                    return unknownHash.ContainsKey(user.id);
                }
            }
        }

        /// <summary>
        /// Copies the values in a fixed order, group, digital radio, analog, client and unknown,
        /// each starting at the sum of the counts before it; with 2 group and 3 digital entries,
        /// analog values start at index 5.
        /// </summary>
        public T[] GetValues()
        {
            lock (this) {
                int count = groupUserHash.Values.Count + digitalUserHash.Values.Count + analogUserHash.Values.Count + pcUserHash.Count + unknownHash.Values.Count;
                T[] arr = new T[count];
                groupUserHash.Values.CopyTo(arr, 0);
                digitalUserHash.Values.CopyTo(arr, groupUserHash.Values.Count);
                analogUserHash.Values.CopyTo(arr, groupUserHash.Values.Count + digitalUserHash.Values.Count);
                pcUserHash.Values.CopyTo(arr, groupUserHash.Values.Count + digitalUserHash.Values.Count + analogUserHash.Count);
                unknownHash.Values.CopyTo(arr, groupUserHash.Values.Count + digitalUserHash.Values.Count + analogUserHash.Count + pcUserHash.Count);
                return arr;
            }
        } // GetValues

        /// <summary>
        /// Rebuilds a User for each stored key with an empty name; only the key and the dictionary
        /// it came from carry over.
        /// </summary>
        public User[] GetAllUsers() {
            List<User> list = new List<User>();
            lock (this) {
                // Group keys become known-user radio ids with isGroup set to true.
                foreach (ulong id in groupUserHash.Keys) {                    
                    User u = User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.XCMP_CALLCTRL_ADDR_TYPE_KNOWN_USER, id, "");
                    u.isGroup = true;
                    list.Add(u);
                }
                foreach (ulong id in digitalUserHash.Keys) {
                    list.Add(User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.XCMP_CALLCTRL_ADDR_TYPE_KNOWN_USER, id, ""));
                }
                foreach (ulong id in analogUserHash.Keys) {
                    list.Add(User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.XCMP_CALLCTRL_ADDR_TYPE_ANALOG, id, ""));   
                }
                // For named clients this key is the name's hash, so the rebuilt client id is that
                // hash, not the original id.
                foreach (ulong id in pcUserHash.Keys) {
                    list.Add(User.CreateClientId(id, ""));
                }
                // Unknown users are rebuilt with CreateUnknownId and then given the stored id.
                foreach (ulong id in unknownHash.Keys) {
                    User u = User.CreateUnknownId();
                    u.id = id;
                    list.Add(u);
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Returns false for null or for a user with no entry in its routed dictionary.
        /// </summary>
        public bool Remove(User user) {
            if (user == null) {
                return false;
            }
            lock (this) {
                if (user.isGroup && user.isMototrboRadio) {
                    return groupUserHash.Remove(user.id);
                }
                else if (user.isMototrboRadio) {
                    return digitalUserHash.Remove(user.id);
                }
                else if (user.isAdmin || user.isClient) {
                    if (string.IsNullOrEmpty(user.name)) {
                        return pcUserHash.Remove(user.id);
                    }
                    return pcUserHash.Remove((ulong)user.name.GetHashCode());
                }
                else if (user.isMDC) {
                    return analogUserHash.Remove(user.id);
                }
                else {
                    return unknownHash.Remove(user.id);
                }
            }            
        }

        /// <summary>
        /// Builds the whole snapshot under the lock, looking each value up through the indexer with
        /// the rebuilt user; GetAllUsers and the indexer take the same lock again.
        /// </summary>
        public IEnumerator<KeyValuePair<User, T>> GetEnumerator()
        {
            lock (this) {
                User[] users = GetAllUsers();
                KeyValuePair<User, T>[] pairs = new KeyValuePair<User, T>[users.Length];
                for (int i = 0; i < pairs.Length; i++) {
                    pairs[i] = new KeyValuePair<User, T>(users[i], this[users[i]]);
                }
                return new UserHashEnumerator(pairs);
            }
        }

        /// <summary>
        /// Same snapshot as the generic version, but without an outer lock, so the key list and
        /// each value lookup are locked separately.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() {
            User[] users = this.GetAllUsers();
            KeyValuePair<User, T>[] pairs = new KeyValuePair<User, T>[users.Length];
            for (int i = 0; i < pairs.Length; i++) {
                pairs[i] = new KeyValuePair<User, T>(users[i], this[users[i]]);
            }
            return new UserHashEnumerator(pairs);
        }
    }
}
