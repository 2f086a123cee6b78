/*
 * Combines several fence conditions into one and turns the combined answer into per-user met and
 * finished events. CheckAllConditionsMet asks every child condition about the GPS event, ANDs
 * their answers and keeps the latest time any child reports. IsUserMeetingCondition then tracks,
 * per user in lastMetConditionHash, when the combined answer last changed, compares that age with
 * FenceConditionData.persistenceMS, and keeps a FenceConditionState for the user in
 * conditionStateManager until the finished branch removes it.
 */
using System;
using System.Collections.Generic;
using TurboVUi;
using SelvoRix;

namespace GPSHandler
{
    /**
     *  Aggregates multiple AbstractFenceConditionLogic conditions 
     *  into a single composite AbstractFenceConditionLogic condition.
     * 
     *  Technically we may make more than one call to RaiseConditionMet
     *  in the IsUserMeetingCondition closure, but I'm not too worried
     *  about it.
     */
    public class CompositeFenceCheck : AbstractFenceConditionLogic
    {
        /// <summary>
        /// Child conditions, held in a list of their own so later changes to the caller's sequence
        /// do not alter this composite.
        /// </summary>
        List<AbstractFenceConditionLogic> fenceConditions;
        /// <summary>
        /// Per-user record of the last combined answer, the time it last changed, the persistence
        /// flags and the last GPS event seen.
        /// </summary>
        UserHash<BoolTimestamp> lastMetConditionHash;


        public CompositeFenceCheck(IGeoFence fence, FenceConditionFileSettings data, IEnumerable<AbstractFenceConditionLogic> fenceChecks)
            : base(fence, data)
        {
            if (fenceChecks == null)
            {
                throw new ArgumentNullException("Fence checks cannot be null in composite fence.");
            }
            if (data == null)
            {
                throw new ArgumentNullException("Fence data cannot be null in composite fence.");
            }

            fenceConditions = new List<AbstractFenceConditionLogic>();
            fenceConditions.AddRange(fenceChecks);
            lastMetConditionHash = new UserHash<BoolTimestamp>();
        }



        /// <summary>
        /// Every child is asked, with no early exit, so a false child does not stop later children
        /// from seeing the event. An empty list gives true with no time. Example: children
        /// reporting 10:00:03 and 10:00:07 give 10:00:07.
        /// </summary>
        private BoolWrapper CheckAllConditionsMet(GPSHistoryEventV2 gpsEvent)
        {
            bool result = true;
            DateTime lastTimestamp = DateTime.MinValue;

            foreach (AbstractFenceConditionLogic condition in fenceConditions)
            {
                BoolWrapper res = condition.IsUserMeetingCondition(gpsEvent);
                result &= res.Value;
                if (res.TimeConditionMet != null &&
                    lastTimestamp < res.TimeConditionMet)
                {
                    lastTimestamp = (DateTime)res.TimeConditionMet;
                }
            }
            BoolWrapper bw = null;
            // DateTime.MinValue means no child reported a time, and in that case the result
            // carries null rather than MinValue.
            if (lastTimestamp != DateTime.MinValue)
            {
                bw = new BoolWrapper(result, lastTimestamp);
            }
            else
            {
                bw = new BoolWrapper(result, null);
            }

            return bw;
        }

        public override BoolWrapper IsUserMeetingCondition(GPSHistoryEventV2 gpsEvent)
        {
            if (gpsEvent == null)
            {
                throw new ArgumentNullException("GPSEvent cannot be null.");
            }

            bool allConditionsMet = false;
            DateTime metTimeStamp = DateTime.MinValue;

            BoolWrapper bw = CheckAllConditionsMet(gpsEvent);
            allConditionsMet = bw.Value;
            // When no child supplied a time, the event's own timestamp is used as the moment of
            // the combined answer.
            if (bw.TimeConditionMet != null)
            {
                metTimeStamp = (DateTime)(bw.TimeConditionMet);
            }
            else
            {
                metTimeStamp = gpsEvent.timestamp;
            }

            // The first event for a user seeds the record with the current answer, so the
            // comparison below sees no change and the age is measured from this event's time.
            if (lastMetConditionHash[gpsEvent.user] == null)
            {
                lastMetConditionHash[gpsEvent.user] = new BoolTimestamp(allConditionsMet, metTimeStamp);
            }

            BoolTimestamp lastBool = lastMetConditionHash[gpsEvent.user];
            // The record's Timestamp moves only when the combined answer flips, so it holds the
            // start of the current run of true or false answers.
            if (allConditionsMet != lastBool.ConditionRequirementsMet)
            {
                lastBool.Timestamp = metTimeStamp;
            }

            // Example: the answer became true at 10:00:00 and this event is at 10:00:06, so ts is
            // 6000 ms; with persistenceMS of 5000, persistence counts as met.
            TimeSpan ts = (gpsEvent.timestamp - lastBool.Timestamp);

            // A user seen for the first time gets a new state that is registered at once and
            // stamped with this event's met time.
            FenceConditionState state = conditionStateManager.GetStateFor(new User[] { gpsEvent.user });
            if (state == null)
            {
                state = new FenceConditionState(this, FenceConditionData, new User[] { gpsEvent.user });
                conditionStateManager.AddState(state);
                state.ConditionMetAt = metTimeStamp;
            }
            // Read before the fields below are rewritten, so it holds the flag as of the previous
            // event; comparing it with the new value lets the else branch detect the flag going
            // from set to clear.
            bool persistenceWasMet = lastBool.ShouldRaiseEvent;

            bool persistence = ts.TotalMilliseconds >= FenceConditionData.persistenceMS;
            lastBool.ConditionRequirementsMet = allConditionsMet;
            lastBool.ConditionPersistenceMet = persistence;
            lastBool.GPSHistoryEvent = gpsEvent;

            //if we reached the time threshold for persistence, the event is new, i.e. the user
            //hadn't met the condition at some earlier time
            //therefore raise the condition-met event
            if (lastBool.ShouldRaiseEvent)
            {
                // Both latitude slots and both longitude slots take the single position of the
                // event just stored.
                state.ConditionMetFor = ts;
                state.lat1 = lastBool.GPSHistoryEvent.lat;
                state.lat2 = lastBool.GPSHistoryEvent.lat;
                state.lon1 = lastBool.GPSHistoryEvent.lon;
                state.lon2 = lastBool.GPSHistoryEvent.lon;
                RaiseConditionMet(state);
                // Only this branch reports true, carrying the combined met time; every other path
                // returns false with no time.
                return new BoolWrapper(true, metTimeStamp);
            }
            else
            {
                if (persistenceWasMet)
                {
                    state.ConditionMetFor = ts;
                    state.lat1 = lastBool.GPSHistoryEvent.lat;
                    state.lat2 = lastBool.GPSHistoryEvent.lat;
                    state.lon1 = lastBool.GPSHistoryEvent.lon;
                    state.lon2 = lastBool.GPSHistoryEvent.lon;
                    // The state is removed before RaiseConditionFinished, so the user's next met
                    // run starts with a newly built state.
                    conditionStateManager.RemoveState(new User[] { gpsEvent.user });
                    RaiseConditionFinished(state);
                }
            }

            return new BoolWrapper(false, null);
        }
    }
}
