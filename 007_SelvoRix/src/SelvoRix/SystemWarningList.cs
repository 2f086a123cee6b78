using System;
using System.Collections.Generic;
using System.Linq;
using FileLogLib;

namespace SelvoRix
{
    /// <summary>
    /// This class stores a list of SystemWarningMessages that the DispatchCore can set. These messages
    /// will show up in the Dispatch GUI when they are set.
    /// </summary>
    public class SystemWarningList
    {
        /// <summary>
        /// Every access to this set goes through lock(this) so the timer threads and the GUI can
        /// share it.
        /// </summary>
        HashSet<SystemWarningMessage> warnings = new HashSet<SystemWarningMessage>();

        public event Action OnListChanged;

        public SystemWarningList()
        {
        }

        public void Clear()
        {
            // Does nothing and fires no event when the list is already empty.
            if (warnings.Count > 0)
            {
                FileLog.Warning("Cleared All Warnings");
                lock (this)
                {
                    warnings.Clear();
                }
                // The event is raised outside the lock so handlers that call GetWarnings cannot
                // deadlock with the lock holder.
                if (OnListChanged != null) OnListChanged();
            }
        }

        /// <summary>
        /// This function will clear all warnings of the specified type
        /// </summary>
        /// <param name="warning"></param>
        public void Clear(SystemWarningType warning)
        {
            bool changed = false;
            lock (this)
            {
                int warningsRemoved = warnings.RemoveWhere((s) => s.Warning == warning);
                if (warningsRemoved > 0)
                {
                    FileLog.Warning("ClearWarnings: " + warning);
                    changed = true;
                }
            }

            if (changed)
            {
                if (OnListChanged != null) OnListChanged();
            }
        }

        /// <summary>
        /// This function sets a specific type of warning with a specified message.
        /// An event is fired if the message was added to the collection.
        /// </summary>
        /// <param name="warning"></param>
        /// <param name="message"></param>
        public void SetWarning(SystemWarningType warning, string message)
        {
            bool changed = false;
            lock (this)
            {
                SystemWarningMessage warningMessage = new SystemWarningMessage(warning, message);
                FileLog.Warning("SetWarning: " + warningMessage.ToString());

                //HashSet.Add() won't add it if it's already in the collection.
                if (!warnings.Contains(warningMessage))
                {
                    warnings.Add(warningMessage);
                    changed = true;
                }
            }
            if (changed)
            {
                if (OnListChanged != null) OnListChanged();
            }
        }

        /// <summary>
        /// This function returns a list of all the SystemWarningMessages in this collection.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SystemWarningMessage> GetWarnings()
        {
            lock (this)
            {
                // Returns a copy so callers can loop over it while other threads change the set.
                return warnings.ToArray();
            }
        }
    }
}
