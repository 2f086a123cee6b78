/*
 * Draws a small white, black-outlined square centred on a map coordinate. The square's screen
 * rectangle is worked out on each call from Position and RenderOffset, and both Render overloads
 * draw into it.
 */
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace GPSDisplay.MapGUI
{
    public class VertexHandle : MarkerGUI
    {
        private Size size;

        public VertexHandle(GMapControl map, PointLatLng p) : this(map, p.Lat, p.Lng)
        {
        }
        /// <summary>
        /// The base class gets a null image, which sets Width and Height to zero, so they are set
        /// back to the 10-pixel handle size here.
        /// </summary>
        public VertexHandle(GMapControl map, double lat, double lng) : base(map, null, lat, lng)
        {
            size = new Size(10, 10);
            Width = 10;
            Height = 10;
            RenderOffset = new Point(-5, -5); //Center the vertex handle on the point
        }

        public Size Size
        {
            get
            {
                return size;
            }
            set
            {
                this.size = value;
                // Integer division: a 7x7 size gives an offset of (-3,-3).
                RenderOffset = new Point(-this.size.Width/2, -this.size.Height/2); //Center the vertex handle on the point
            }
        }

        public override Rectangle InvadateBounds
        {
            get
            {
                // Worked out from Position on every read, so the square follows map pans and
                // zooms.
                GPoint p = this.Map.FromLatLngToLocal(this.Position);
                Rectangle r = new Rectangle((int)p.X, (int)p.Y, Size.Width, Size.Height);
                r.Offset(RenderOffset);
                return r;
            }
        }

        /// <summary>
        /// Overridden because the base Render(g) draws nothing when the image is null.
        /// </summary>
        public override void Render(System.Drawing.Graphics g)
        {
            Render(g, 0, 0, Width, Height);
        }

        /// <summary>
        /// The x, y, w and h arguments are ignored.
        /// </summary>
        public override void Render(Graphics g, long x, long y, long w, long h)
        {
            g.FillRectangle(Brushes.White, InvadateBounds);
            g.DrawRectangle(Pens.Black, InvadateBounds);
        }
    }
}
