/*
 * Event handler signatures for placemarker changes, map type choices and preset view selection.
 */
using SelvoRix;

namespace GPSDisplay
{
    public delegate void AllPlacemarkerCleared();

    public delegate void MapTypeSelected(MapType mapType);

    public delegate void PlacemarkerAdded(PlacemarkerData data);

    public delegate void PlacemarkerRemoved(PlacemarkerData data);

    public delegate void PresetSelected(ViewItem preset);
}
