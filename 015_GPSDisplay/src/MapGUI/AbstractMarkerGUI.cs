/*
 * Base class for map markers that sit at a latitude/longitude and report the pixel rectangle they
 * cover. The position is stored as geographic coordinates and converted to screen coordinates
 * through the map on every read, so the bounds follow panning and zooming without being updated.
 * Subclasses set Width and Height, and RenderOffset then shifts the box relative to the anchor
 * point.
 */
using System;
using System.Drawing;

using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;

namespace GPSDisplay.MapGUI
{
    public abstract class AbstractMarkerGUI : AbstractRenderable, IDisposable
    {
        private PointLatLng position;
        private Point renderOffset;

        /// <summary>
        /// These stay zero until a subclass sets them, so the bounds are an empty rectangle at the
        /// anchor point.
        /// </summary>
        private int width = 0;
        private int height = 0;

        public AbstractMarkerGUI(GMapControl map)
            : base(map)
        {
        }

        public Point RenderOffset
        {
            get { return this.renderOffset; }
            set { this.renderOffset = value; }
        }

        public PointLatLng Position
        {
            get { return this.position; }
            set { this.position = value; }
        }

        public GPoint LocalPosition
        {
            get { return Map.FromLatLngToLocal(position); }
        }

        public int Width
        {
            get { return width; }
            protected set { width = value; }
        }

        public int Height
        {
            get { return height; }
            protected set { height = value; }
        }

        public override Rectangle InvadateBounds
        {
            get { return LocalBounds(); }
        }

        protected Rectangle LocalBounds()
        {
            GPoint localPosition = Map.FromLatLngToLocal(position);
            GPoint localBottomR = new GPoint(localPosition.X + Width, localPosition.Y + Height);

            // The long coordinates are truncated to int. For example, anchor (100, 50), size 16x20
            // and offset (-8, -20) give left 92, top 30, right 108, bottom 50.
            Rectangle bounds = Rectangle.FromLTRB((int)localPosition.X, (int)localPosition.Y, (int)localBottomR.X, (int)localBottomR.Y);
            bounds.Offset(RenderOffset);
            return bounds;
        }
    }
}
