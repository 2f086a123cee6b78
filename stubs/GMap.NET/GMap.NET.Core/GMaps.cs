// Stand-in for GMap.NET.Core (not served by NuGet): the tile manager shared by every map control:
// access mode, the memory cache of decoded tiles, and the primary/secondary SQLite tile caches.
using System;
using System.Drawing;
using System.IO;
using GMap.NET.Internals;

namespace GMap.NET
{
    public interface PureImageCache
    {
        /// <summary>
        /// The stored image bytes of one tile, or null when the cache does not hold it.
        /// </summary>
        byte[] GetImageFromCache(int type, GPoint pos, int zoom);

        /// <summary>
        /// Deletes the tiles cached before date, of one map type or (type null) of all; returns
        /// how many were deleted.
        /// </summary>
        int DeleteOlderThan(DateTime date, int? type);
    }

    public class GMaps
    {
        public static readonly GMaps Instance = new GMaps();

        GMaps()
        {
            Mode = AccessMode.ServerAndCache;
            MemoryCache = new MemoryCache();
            // The user's own cache, and a machine-wide one read when the user's lacks a tile.
            PrimaryCache = new SQLitePureImageCache(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GMap.NET"));
            SecondaryCache = new SQLitePureImageCache(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "GMap.NET"));
        }

        public AccessMode Mode { get; set; }

        public MemoryCache MemoryCache { get; private set; }

        /// <summary>
        /// Set to null to keep tiles out of the disk cache.
        /// </summary>
        public PureImageCache PrimaryCache { get; set; }

        public PureImageCache SecondaryCache { get; set; }

        /// <summary>
        /// Copies the tiles of another cache file (an exported offline map) into the primary cache.
        /// False if the file cannot be read as a tile cache or there is no SQLite primary cache.
        /// </summary>
        public bool ImportFromGMDB(string file)
        {
            SQLitePureImageCache cache = PrimaryCache as SQLitePureImageCache;
            return cache != null && cache.Import(file);
        }

        /// <summary>
        /// No tile server can be reached, so no download into the cache is ever running and there
        /// is nothing to stop.
        /// </summary>
        public void CancelTileCaching()
        {
        }

        /// <summary>
        /// A tile of the given provider type from memory, else from the disk caches (unless the mode
        /// is ServerOnly); null when none holds it.
        /// </summary>
        public Image GetTile(int type, GPoint pos, int zoom)
        {
            Image image = MemoryCache.Get(type, pos, zoom);
            if (image != null || Mode == AccessMode.ServerOnly)
            {
                return image;
            }
            foreach (PureImageCache cache in new[] { PrimaryCache, SecondaryCache })
            {
                try
                {
                    byte[] data = cache == null ? null : cache.GetImageFromCache(type, pos, zoom);
                    if (data != null)
                    {
                        image = Image.FromStream(new MemoryStream(data));
                        MemoryCache.Add(type, pos, zoom, image);
                        return image;
                    }
                }
                catch (Exception)
                {
                    // A cache file that is locked, not a tile cache, or holds a bad image gives
                    // an empty tile rather than a failed paint.
                }
            }
            return null;
        }
    }
}
