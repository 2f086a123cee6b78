/*
 * Enumerations for quick report kinds, street view layouts, and text alignment around a point.
 */
namespace GPSDisplay
{
    public enum QuickReport
    {
        Location = 0,
        Stop = 1
    }

    public enum StreetViewType
    {
        /// <summary>
        /// Explicit values; only their names are used here.
        /// </summary>
        HalfMapHalfStreet = 11,
        MostlyStreetView = 12
    }

    public enum TextHorizontalAlign
    {
        Left = 0,
        Center = 1,
        Right = 2
    }

    public enum TextVerticalAlign
    {
        /// <summary>
        /// Vertical placement relative to the anchor point.
        /// </summary>
        Above = 0,
        Center = 1,
        Below = 2
    }
}
