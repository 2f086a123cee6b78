namespace GPSHandler
{
    /// <summary>
    /// Event fired when conditions have NOT been met in X amount of time
    /// </summary>
    /// <param name="state">The state of how long the conditions were fulfilled for</param>
    public delegate void ConditionFinished(FenceConditionState state);
}
