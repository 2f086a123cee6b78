namespace GPSHandler
{
    /// <summary>
    /// Invoked when a fence condition has been removed
    /// </summary>
    /// <param name="fenceCondition">The new fence condition that has been removed</param>
    public delegate void FenceConditionRemoved( AbstractFenceConditionLogic fenceCondition );
}
