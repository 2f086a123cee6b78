/*
 * Keeps a lock-guarded list of geofence condition logic objects and feeds GPS position events to
 * them. The constructor fills one shared UserGPSStateManager with each individual Mototrbo radio's
 * last known position, and every logic added later is given that same state manager.
 * UpdateConditions first records the event in the state, then evaluates only the conditions that
 * contain the reporting user. Add and Remove raise their events after the list lock is released.
 */
using System;
using System.Collections.Generic;
using DispatchCore.UserManager;
using TurboVUi;

namespace GPSHandler
{
    public class GeoFenceConditionManager
    {
        /// <summary>
        /// Guarded by locking the list itself, and every member below takes that lock.
        /// </summary>
        private readonly List<AbstractFenceConditionLogic> fenceLogicList;
        private readonly UserGPSStateManager stateManager;


        #region Properties
        public event FenceConditionAdded OnFenceConditionAdded;
        public event FenceConditionRemoved OnFenceConditionRemove;
        #endregion

        #region Constructors

        public GeoFenceConditionManager(DispatchSubscriberList subscriberList)
        {
            fenceLogicList = new List<AbstractFenceConditionLogic>();
            stateManager = new UserGPSStateManager();
            DispatchSubscriberStatus[] statusList = subscriberList.GetAllUserStatuses();
            GPSHistoryEventV2 historyEvent;

            foreach (DispatchSubscriberStatus status in statusList)
            {
                // Only individual Mototrbo radios are tracked. Groups and other users are skipped,
                // both here and in UpdateConditions.
                if (status.User.isMototrboRadio && !status.User.isGroup)
                {
                    historyEvent = new GPSHistoryEventV2(status.LastUpdated, status.User, 0, 0, status.Latitude, status.Longitude, status.Speed);
                    stateManager.Add(historyEvent);
                }
            }
        }

        #endregion

        #region Public Methods

        public void UpdateConditions(GPSHistoryEventV2 historyEvent)
        {
            User user = historyEvent.user;

            if (user.isMototrboRadio && !user.isGroup)
            {
                // The state manager records this event before any condition is evaluated.
                stateManager.Add(historyEvent);

                AbstractFenceConditionLogic[] snapshot;

                lock (fenceLogicList)
                {
                    // Copying under the lock lets the conditions run without holding it, so an Add
                    // or Remove on another thread cannot change the list mid-loop.
                    snapshot = fenceLogicList.ToArray();
                }

                foreach (AbstractFenceConditionLogic logic in snapshot)
                {
                    if (logic.ContainsUser(user))
                    {
                        logic.IsUserMeetingCondition(historyEvent);
                    }
                }
            }
        }

        public void Add(AbstractFenceConditionLogic logic)
        {
            if (logic == null)
            {
                throw new ArgumentNullException("Condition cannot be null.");
            }

            lock (fenceLogicList)
            {
                // All added conditions share the one state manager built in the constructor.
                logic.UserStateManager = stateManager;

                fenceLogicList.Add(logic);
            }

            // Handlers run after the list lock has been released.
            if(OnFenceConditionAdded != null)
            {
                OnFenceConditionAdded(logic);
            }
        }

        public bool Contains(AbstractFenceConditionLogic logic)
        {
            if (logic == null)
            {
                return false;
            }

            lock (fenceLogicList)
            {
                return fenceLogicList.Contains(logic);
            }
        }

        public bool Remove(AbstractFenceConditionLogic logic)
        {
            bool success;

            if (logic == null)
            {
                return false;
            }

            lock (fenceLogicList)
            {
                success = fenceLogicList.Remove(logic);
            }

            // The event is raised only when something was actually removed. A null or absent logic
            // just returns false.
            if(OnFenceConditionRemove != null && success)
            {
                OnFenceConditionRemove(logic);
            }

            return success;
        }

        /// <summary>
        /// Returns a copy, so callers can iterate over it while the list changes.
        /// </summary>
        public AbstractFenceConditionLogic[] ToArray()
        {
            lock (fenceLogicList)
            {
                return fenceLogicList.ToArray();
            }
        }

        /// <summary>
        /// Raises no remove events and leaves the shared state manager as it is.
        /// </summary>
        public void Clear()
        {
            lock (fenceLogicList)
            {
                fenceLogicList.Clear();
            }
        }

        #endregion
    }
}
