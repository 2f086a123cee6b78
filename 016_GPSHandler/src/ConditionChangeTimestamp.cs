using System;

namespace GPSHandler
{
    /// <summary>
    /// Tracks a boolean condition and the time it last changed.
    /// </summary>
    public class ConditionChangeTimestamp
    {
        /// <summary>
        /// Null only until the constructor runs, which always sets it, so TimeInCondition counts
        /// from construction until the first change.
        /// </summary>
        private DateTime? conditionLastChangedTimestamp;
        /// <summary>
        /// The timestamp of the last change in condition
        /// </summary>
        public DateTime? ConditionLastChangedTimestamp
        {
            get { return conditionLastChangedTimestamp; }
            private set { this.conditionLastChangedTimestamp = value; }
        }

        private DateTime? lastUpdated;
        /// <summary>
        /// The last time this object's UpdateCondition was called
        /// </summary>
        public DateTime? LastUpdated
        {
            get { return lastUpdated; }
            private set { this.lastUpdated = value; }
        }

        private bool currentCondition;
        /// <summary>
        /// The current condition as last updated
        /// </summary>
        public bool CurrentCondition
        {
            get { return currentCondition; }
            private set { currentCondition = value; }
        }

        /// <summary>
        /// The total time that the condition has been in its current state
        /// </summary>
        public TimeSpan TimeInCondition
        {
            get
            {
                // A change timestamp later than the local clock is reset to now, so this getter
                // can modify state and then reports zero.
                if (ConditionLastChangedTimestamp != null)
                {
                    DateTime utcNow = DateTime.Now;
                    DateTime tsLastChanged = ConditionLastChangedTimestamp.Value;

                    // Valid time sample
                    if (utcNow >= tsLastChanged)
                    {
                        TimeSpan totalsince = utcNow - tsLastChanged;
                        return totalsince;
                    }
                    
                    // Something invalid, correct by setting it to whatever now is.
                    this.ConditionLastChangedTimestamp = utcNow;
                }
                return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Update the current condition and record the timestamp if it has changed compare to previous value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="conditionTimestamp"></param>
        public void UpdateCondition(bool value, DateTime conditionTimestamp)
        {
            // Refreshed on every call, even when the value is unchanged.
            LastUpdated = DateTime.Now;
            if (value != this.CurrentCondition)
            {
                this.CurrentCondition = value;
                // The caller's timestamp is recorded only on a change, so repeating the same value
                // keeps the original start time.
                ConditionLastChangedTimestamp = conditionTimestamp;
            }
        }

        public ConditionChangeTimestamp() : this(false) { }

        public ConditionChangeTimestamp(bool initialCondition)
        {
            this.CurrentCondition = initialCondition;
            // Uses the local clock, so compare against it with DateTime.Now rather than UTC.
            this.ConditionLastChangedTimestamp = DateTime.Now;
        }
    }
}
