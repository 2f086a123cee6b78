/*
 * Fence condition judged over a group of users rather than event by event, so the per-event check
 * throws NotImplementedException. Callers report a met condition through
 * RaiseConditionMet(User[]), which reuses the group's stored state or builds one whose duration
 * comes from fenceConditionChangeTracker, then hands it to the base RaiseConditionMet.
 */
using System;
using TurboVUi;
using SelvoRix;

namespace GPSHandler
{
    public class FenceCongestedCheck : AbstractFenceConditionLogic
    {
        private FenceConditionFileSettings cond;
        

        ConditionChangeTimestamp fenceConditionChangeTracker;

        public FenceCongestedCheck(IGeoFence fence, FenceConditionFileSettings condition)
            : base(fence, condition)
        {
            cond = condition;
            fenceConditionChangeTracker = new ConditionChangeTimestamp();
        }

        public override BoolWrapper IsUserMeetingCondition(GPSHistoryEventV2 user)
        {
            throw new NotImplementedException(this.GetType().Name + " is not met on a user-by-user basis.");
        }

        public void RaiseConditionMet(User[] users)
        {
            FenceConditionState state = conditionStateManager.GetStateFor(users);
            if (state == null)
            {
                state = new FenceConditionState(this, FenceConditionData, users);
                state.ConditionMetFor = fenceConditionChangeTracker.TimeInCondition;
            }
            base.RaiseConditionMet(state);
        }
    }
}
