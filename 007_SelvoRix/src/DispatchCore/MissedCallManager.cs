/*
 * Keeps an ordered list of missed calls, oldest first, with one entry per user, a size cap and the
 * currently selected user. Callers add entries with AddMissedCall and remove them with
 * RemoveMissedCall. Each change trims the list from the front, then makes sure the selection still
 * points at a listed user, falling back to the oldest entry or null. Subscribers learn about
 * changes through OnListChange and OnSelectedItemChange. Every access to the list goes through
 * lock (callList), and nested locking from helper calls works because C# monitors are re-entrant.
 */
using System.Collections.Generic;
using TurboVUi;

namespace DispatchCore
{
    public class MissedCallManager
    {
        /// <summary>
        /// Raised after an entry is added or removed, but not when an existing entry's audio event
        /// is refreshed or when the size setter trims the list.
        /// </summary>
        public event OnMissedCallListChangeDel OnListChange;
        public event OnMissedCallSelectedItemChangeDel OnSelectedItemChange;

        /// <summary>
        /// Index 0 holds the oldest call, because new calls are appended and trimming removes from
        /// index 0.
        /// </summary>
        private List<MissedCallHolder> callList = new List<MissedCallHolder>();
        private int callListMaxSize = 20;

        /// <summary>
        /// The selected user is not guaranteed to be listed until TrimListIfTooLarge or
        /// RemoveMissedCall re-checks it.
        /// </summary>
        private User selectedMissedCall = null;

        public MissedCallManager()
        {
            MissedCallListSize = 20;
        }

        #region GETTERS/SETTERS
        /// <summary>
        /// Setting the size trims right away. For example, shrinking from 20 entries to a limit of
        /// 5 removes the 15 oldest, and a value of 0 or less empties the list and clears the
        /// selection.
        /// </summary>
        public int MissedCallListSize
        {
            get
            {
                return callListMaxSize;
            }
            set
            {
                callListMaxSize = value;
                TrimListIfTooLarge();
            }
        }
        #endregion

        #region MISSED CALL MANAGEMENT

        /// <summary>
        /// Returns true only when a new entry was appended. For a user already listed, it returns
        /// false and only replaces that entry's audio event, which keeps the entry in its original
        /// position.
        /// </summary>
        public bool AddMissedCall(User user, AudioHistoryEventV2 audioEvent)
        {
            if (!DoesListContainUser(user))
            {
                lock (callList)
                {
                    callList.Add(new MissedCallHolder(user, audioEvent));
                }
                // Trimming drops from the front. If the list is already full, the oldest entries
                // are removed, while the call just added stays.
                TrimListIfTooLarge();

                // By this point the trim has already reselected if the selected call was dropped,
                // so OnSelectedItemChange can fire before OnListChange.
                if (OnListChange != null) OnListChange();

                // If the current item is null, it means this is the first missed call
                if (SelectedMissedCall == null)
                {
                    SelectFirstItem();
                }
                return true;
            }
            else
            {
                MissedCallHolder h = GetHolderFromUser(user);
                h.AudioEvent = audioEvent;
                return false;
            }
        }

        /// <summary>
        /// Removes every entry matching the user, not just the first one. It then moves the
        /// selection to the oldest remaining call, or to null, but only when the removed user was
        /// the one selected.
        /// </summary>
        public void RemoveMissedCall(User user)
        {
            bool modified = false;
            MissedCallHolder h;

            lock (callList)
            {
                // Searches again after each removal, so duplicate entries for the same user are
                // all cleared.
                for (h = GetHolderFromUser(user); h != null; h = GetHolderFromUser(user))
                {
                    modified = true;
                    callList.Remove(h);
                }
            }

            if (modified)
            {
                if (SelectedMissedCall != null)
                {
                    if (SelectedMissedCall.IsEqualTo(user))
                    {
                        SelectFirstItem();
                    }
                }
                if (OnListChange != null) OnListChange();
            }
        }

        public bool DoesListContainUser(User user)
        {
            return GetHolderFromUser(user) != null;
        }

        /// <summary>
        /// Returns the stored audio event, or null when the user is not in the list.
        /// </summary>
        public AudioHistoryEventV2 GetAudioIdFromUser(User user)
        {
            MissedCallHolder h = GetHolderFromUser(user);

            if (h != null)
            {
                return h.AudioEvent;
            }
            return null;
        }
        #endregion

        #region HIGHLIGHT ITEM MANAGEMENT

        /// <summary>
        /// Selects the first item which will always be the oldest call
        /// </summary>
        public void SelectFirstItem()
        {
            if (callList.Count > 0)
            {
                User user;
                lock (callList)
                {
                    user = callList[0].User;
                }
                SelectedMissedCall = user;
            }
            else
            {
                SelectedMissedCall = null;
            }
        }

        /// <summary>
        /// The setter raises OnSelectedItemChange only when the new user differs from the current
        /// one according to User.IsEqualTo, so assigning the same user again is silent.
        /// </summary>
        public User SelectedMissedCall
        {
            get
            {
                return selectedMissedCall;
            }
            set
            {
                if (!User.IsEqualTo(selectedMissedCall, value))
                {
                    selectedMissedCall = value;

                    if (OnSelectedItemChange != null) OnSelectedItemChange();
                }
            }
        }

        /// <summary>
        /// Returns a snapshot array in oldest-first order, so later changes to the list don't
        /// affect it.
        /// </summary>
        public User[] GetAllMissedCalls()
        {
            List<User> users = new List<User>();
            lock (callList)
            {
                foreach (MissedCallHolder h in callList)
                {
                    users.Add(h.User);
                }
            }
            return users.ToArray();
        }

        #endregion

        #region MISSED CALL OBJECT MANAGEMENT

        /// <summary>
        /// Does a linear scan and returns the first entry whose user matches by IsEqualTo, or null
        /// when none matches.
        /// </summary>
        private MissedCallHolder GetHolderFromUser(User user)
        {
            lock(callList)
            {
                foreach (MissedCallHolder h in callList)
                {
                    if (h.User.IsEqualTo(user)) return h;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the oldest entries from the front until the count is within the limit. A limit of
        /// zero or less empties the list.
        /// </summary>
        private void TrimListIfTooLarge()
        {
            lock (callList)
            {
                while (callList.Count > MissedCallListSize)
                {
                    callList.RemoveAt(0);
                }
            }
            // Trimming can drop the selected call. For example, with a limit of 20 and 20 entries
            // where the oldest is selected, adding a 21st entry removes index 0, and the selection
            // moves to the new oldest entry.
            if (SelectedMissedCall != null && !DoesListContainUser(SelectedMissedCall))
            {
                SelectFirstItem();
            }
        }

        #endregion
    }

    internal class MissedCallHolder
    {
        public TurboVUi.User User { get; private set; }
        /// <summary>
        /// This property is settable so that AddMissedCall can refresh an existing entry in place.
        /// </summary>
        public TurboVUi.AudioHistoryEventV2 AudioEvent { get; set; }

        public MissedCallHolder(User user, AudioHistoryEventV2 audioEvent)
        {
            User = user;
            AudioEvent = audioEvent;
        }


    }
}
