using System;
using GMap.NET.WindowsForms;
using GPSHandler;
using TurboVUi;

namespace GPSDisplay.MapGUI
{
    /// <summary>
    /// A history pin on a user's path: the event, when it was received, and the route it ends.
    /// </summary>
    public class HistoryEventMarker : MarkerGUI
    {
        public HistoryEventMarker(GMapControl map, ImageWrapper image, HistoryEventV2 evt, DateTime utcReceived, GPSRoute route)
            : base(map, image)
        {
            HistoryEvent = evt;
            UtcReceived = utcReceived;
            Route = route;
        }

        public HistoryEventV2 HistoryEvent { get; private set; }
        public DateTime UtcReceived { get; private set; }
        public GPSRoute Route { get; set; }
    }
}
