// Stand-in for GMap.NET.Core (not served by NuGet): integer pixel/tile points and sizes.
namespace GMap.NET
{
    public struct GPoint
    {
        public GPoint(long x, long y)
        {
            X = x;
            Y = y;
        }

        public long X { get; set; }

        public long Y { get; set; }

        public void Offset(long dx, long dy)
        {
            X += dx;
            Y += dy;
        }
    }

    public struct GSize
    {
        public GSize(long width, long height)
        {
            Width = width;
            Height = height;
        }

        public long Width { get; set; }

        public long Height { get; set; }
    }
}
