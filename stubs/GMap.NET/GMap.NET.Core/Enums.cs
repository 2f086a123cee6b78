// Stand-in for GMap.NET.Core (not served by NuGet): modes and the map control's event delegates.
namespace GMap.NET
{
    /// <summary>
    /// Where tiles come from: the tile server, the server with the cache, or the cache alone.
    /// </summary>
    public enum AccessMode
    {
        ServerOnly,
        ServerAndCache,
        CacheOnly,
    }

    public enum MouseWheelZoomType
    {
        MousePositionAndCenter,
        MousePositionWithoutCenter,
        ViewCenter,
    }

    public delegate void MapDrag();

    public delegate void MapZoomChanged();
}
