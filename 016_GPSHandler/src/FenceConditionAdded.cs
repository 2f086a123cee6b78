namespace GPSHandler
{
    /// <summary>
    /// Invoked when a fence condition has been added
    /// </summary>
    /// <param name="fenceCondition">The new fence condition that was added</param>
    public delegate void FenceConditionAdded( AbstractFenceConditionLogic fenceCondition );
}
