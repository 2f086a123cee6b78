namespace GPSHandler
{
    /// <summary>
    /// Event fired when history event fulfills geo fences
    /// </summary>
    /// <param name="state">The state of how long the conditions are currently being fulfilled for</param>
    public delegate void ConditionMet(FenceConditionState state);
}
