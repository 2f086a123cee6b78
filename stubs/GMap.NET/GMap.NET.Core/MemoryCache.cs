// Stand-in for GMap.NET.Core (not served by NuGet): decoded tiles kept in memory.
using System.Collections.Generic;
using System.Drawing;

namespace GMap.NET.Internals
{
    public class MemoryCache
    {
        const int Capacity = 512;
        readonly Dictionary<string, Image> tiles = new Dictionary<string, Image>();

        static string Key(int type, GPoint pos, int zoom)
        {
            return type + "/" + zoom + "/" + pos.X + "/" + pos.Y;
        }

        public Image Get(int type, GPoint pos, int zoom)
        {
            lock (tiles)
            {
                Image image;
                tiles.TryGetValue(Key(type, pos, zoom), out image);
                return image;
            }
        }

        public void Add(int type, GPoint pos, int zoom, Image image)
        {
            lock (tiles)
            {
                if (tiles.Count >= Capacity)
                {
                    Clear();
                }
                tiles[Key(type, pos, zoom)] = image;
            }
        }

        public void Clear()
        {
            // The images are left to the collector: a paint on another thread may still draw one.
            lock (tiles)
            {
                tiles.Clear();
            }
        }
    }
}
