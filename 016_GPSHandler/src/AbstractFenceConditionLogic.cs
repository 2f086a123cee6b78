using System;
using System.Collections.Generic;
using System.Linq;
using SelvoRix;
using TurboVUi;

namespace GPSHandler
{
    /// <summary>
    /// One fence condition (a FenceConditionFileSettings on a fence). GeoFenceConditionManager
    /// passes it the fixes of the users it applies to; it raises OnConditionMet while the
    /// condition holds and OnConditionFinished when it stops.
    /// </summary>
    public abstract class AbstractFenceConditionLogic
    {
        protected readonly FenceConditionStateManager conditionStateManager = new FenceConditionStateManager();

        public event ConditionMet OnConditionMet;
        public event ConditionFinished OnConditionFinished;

        protected AbstractFenceConditionLogic(IGeoFence fence, FenceConditionFileSettings data)
        {
            this.Fence = fence;
            this.FenceConditionData = data;
        }

        public IGeoFence Fence { get; private set; }

        protected FenceConditionFileSettings FenceConditionData { get; private set; }

        /// <summary>
        /// The latest fixes of every radio, shared by all conditions of a GeoFenceConditionManager.
        /// </summary>
        public UserGPSStateManager UserStateManager { get; set; }

        public abstract BoolWrapper IsUserMeetingCondition(GPSHistoryEventV2 gpsEvent);

        public bool ContainsUser(User user)
        {
            return FenceConditionData.applyToAllUsers || FenceConditionData.users.Contains(user);
        }

        protected void RaiseConditionMet(FenceConditionState state)
        {
            if (OnConditionMet != null) OnConditionMet(state);
        }

        protected void RaiseConditionFinished(FenceConditionState state)
        {
            if (OnConditionFinished != null) OnConditionFinished(state);
        }
    }

    /// <summary>
    /// The open condition states of one fence condition, one per set of users.
    /// </summary>
    public class FenceConditionStateManager
    {
        private readonly List<FenceConditionState> states = new List<FenceConditionState>();

        public FenceConditionState GetStateFor(User[] users)
        {
            lock (states)
            {
                return states.FirstOrDefault(s => s.Users.SequenceEqual(users));
            }
        }

        public void AddState(FenceConditionState state)
        {
            lock (states)
            {
                states.Add(state);
            }
        }

        public void RemoveState(User[] users)
        {
            lock (states)
            {
                states.RemoveAll(s => s.Users.SequenceEqual(users));
            }
        }
    }

    /// <summary>
    /// One period in which a condition holds for its users; a new period gets a new UniqueID.
    /// </summary>
    public class FenceConditionState
    {
        public FenceConditionState(AbstractFenceConditionLogic fenceLogic, FenceConditionFileSettings fenceCondition, User[] users)
        {
            this.FenceLogic = fenceLogic;
            this.FenceCondition = fenceCondition;
            this.Users = users;
            this.UniqueID = Guid.NewGuid().ToString();
        }

        public string UniqueID { get; private set; }
        public AbstractFenceConditionLogic FenceLogic { get; private set; }
        public FenceConditionFileSettings FenceCondition { get; private set; }
        public User[] Users { get; private set; }
        public DateTime ConditionMetAt { get; set; }
        public TimeSpan ConditionMetFor { get; set; }
        public double lat1, lat2, lon1, lon2;
    }

    /// <summary>
    /// A condition's result for one fix, with the time since when it holds.
    /// </summary>
    public class BoolWrapper
    {
        public BoolWrapper(bool value, DateTime? timeConditionMet)
        {
            this.Value = value;
            this.TimeConditionMet = timeConditionMet;
        }

        public bool Value { get; private set; }
        public DateTime? TimeConditionMet { get; private set; }
    }

    /// <summary>
    /// CompositeFenceCheck's record per user: an event is due while the requirements are met and
    /// have held for the persistence time.
    /// </summary>
    public class BoolTimestamp
    {
        public BoolTimestamp(bool conditionRequirementsMet, DateTime timestamp)
        {
            this.ConditionRequirementsMet = conditionRequirementsMet;
            this.Timestamp = timestamp;
        }

        public bool ConditionRequirementsMet { get; set; }
        public bool ConditionPersistenceMet { get; set; }
        public DateTime Timestamp { get; set; }
        public GPSHistoryEventV2 GPSHistoryEvent { get; set; }

        public bool ShouldRaiseEvent
        {
            get { return ConditionRequirementsMet && ConditionPersistenceMet; }
        }
    }
}
