namespace GPSHandler
{
    /// <summary>
    /// Invoked when a new history element was added to the history
    /// </summary>
    /// <param name="history">The routepath the element was added to</param>
    /// <param name="historyEvent">The history event added</param>
    public delegate void HistoryEventAdded(RoutePath history, GPSPositionedHistoryEvent historyEvent);
}
