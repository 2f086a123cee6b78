using System;

namespace GPSHandler
{
    /// <summary>
    /// A handler for when a positioned event has finished its timer - should be when the status changes
    /// </summary>
    /// <param name="status">The status that has changed</param>
    /// <param name="lat">The last lat of the event</param>
    /// <param name="lon">The last lon of the event</param>
    /// <param name="stoppedFor">How long it was stopped for</param>
    public delegate void ExitStoppedState(SubscriberGPSStatusEventArgs status, float lat, float lon, TimeSpan stoppedFor);
}
