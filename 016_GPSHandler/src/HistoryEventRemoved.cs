using System.Linq;

namespace GPSHandler
{
    /// <summary>
    /// Invoked when a history event has been removed from Gps history
    /// </summary>
    /// <param name="history">The history that the event has been removed from</param>
    /// <param name="historyEvent">The history event that was removed</param>
    public delegate void HistoryEventRemoved(RoutePath history, GPSPositionedHistoryEvent historyEvent);
}
