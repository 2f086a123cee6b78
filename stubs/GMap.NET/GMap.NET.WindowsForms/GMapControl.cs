// Stand-in for GMap.NET.WindowsForms (not served by NuGet): a WinForms map control that shows
// cached tiles of the chosen provider (empty tiles where none is cached: the tile servers cannot
// be reached), pans with the drag button, zooms with the wheel, and converts between lat/lng and
// control pixels with the Mercator projection. Callers draw their markers, routes and polygons in
// its Paint event, which is raised after the tiles are painted.
using System;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET.MapProviders;
using GMap.NET.Projections;

namespace GMap.NET.WindowsForms
{
    public class GMapControl : UserControl
    {
        PointLatLng position;
        double zoom;
        int minZoom = 2;
        int maxZoom = 17;
        GMapProvider mapProvider = GMapProviders.EmptyProvider;
        Point dragStart;
        GPoint dragStartCenter;
        bool mouseDown;

        public event MapDrag OnMapDrag;
        public event MapZoomChanged OnMapZoomChanged;

        /// <summary>
        /// Windows lets any thread invalidate a window, and the map's users redraw it from their GPS
        /// and route threads; Mono's controls do not, so another thread's invalidation is passed to
        /// the control's own thread.
        /// </summary>
        public new void Invalidate()
        {
            if (InvokeRequired && IsHandleCreated) BeginInvoke((MethodInvoker)base.Invalidate);
            else base.Invalidate();
        }

        public new void Invalidate(Rectangle rc)
        {
            if (InvokeRequired && IsHandleCreated) BeginInvoke((MethodInvoker)(() => base.Invalidate(rc)));
            else base.Invalidate(rc);
        }

        public GMapControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            CanDragMap = true;
            DragButton = MouseButtons.Right;
            EmptyTileColor = Color.Navy;
            EmptyTileText = "No map tile here.";
            FillEmptyTiles = true;
            CenterPen = new Pen(Color.Red, 1);
            MouseWheelZoomType = MouseWheelZoomType.MousePositionAndCenter;
        }

        public GMaps Manager { get { return GMaps.Instance; } }

        public GMapProvider MapProvider
        {
            get { return mapProvider; }
            set { mapProvider = value; Redraw(); }
        }

        MercatorProjection Projection { get { return mapProvider.Projection; } }

        int Level { get { return (int)zoom; } }

        public PointLatLng Position
        {
            get { return position; }
            set { position = value; Redraw(); }
        }

        /// <summary>
        /// The zoom level, kept between MinZoom and MaxZoom; tiles are drawn at its whole part.
        /// </summary>
        public double Zoom
        {
            get { return zoom; }
            set
            {
                double clamped = Math.Max(minZoom, Math.Min(maxZoom, value));
                if (clamped != zoom)
                {
                    zoom = clamped;
                    Redraw();
                    if (OnMapZoomChanged != null)
                    {
                        OnMapZoomChanged();
                    }
                }
            }
        }

        public int MinZoom
        {
            get { return minZoom; }
            set { minZoom = value; }
        }

        public int MaxZoom
        {
            get { return maxZoom; }
            set { maxZoom = value; }
        }

        public bool CanDragMap { get; set; }

        public MouseButtons DragButton { get; set; }

        public bool IsDragging { get; private set; }

        public MouseWheelZoomType MouseWheelZoomType { get; set; }

        public bool DisableFocusOnMouseEnter { get; set; }

        /// <summary>
        /// While true the control does not repaint itself after a change of position, zoom or
        /// provider.
        /// </summary>
        public bool HoldInvalidation { get; set; }

        /// <summary>
        /// Draws the cross at the centre of the map; null draws none.
        /// </summary>
        public Pen CenterPen { get; set; }

        public string EmptyTileText { get; set; }

        public Color EmptyTileColor { get; set; }

        public bool FillEmptyTiles { get; set; }

        public bool ShowTileGridLines { get; set; }

        // Set by the callers' designers to the values below; the stand-in keeps them and draws the
        // map unrotated, in colour, with every layer the callers paint.
        public float Bearing { get; set; }
        public bool GrayScaleMode { get; set; }
        public bool NegativeMode { get; set; }
        public int LevelsKeepInMemmory { get; set; }
        public bool MarkersEnabled { get; set; }
        public bool PolygonsEnabled { get; set; }
        public bool RoutesEnabled { get; set; }
        public int RetryLoadTile { get; set; }
        public Color SelectedAreaFillColor { get; set; }

        void Redraw()
        {
            if (!HoldInvalidation)
            {
                Invalidate();
            }
        }

        GPoint CenterPixel { get { return Projection.FromLatLngToPixel(position, Level); } }

        public GPoint FromLatLngToLocal(PointLatLng point)
        {
            GPoint p = Projection.FromLatLngToPixel(point, Level);
            GPoint c = CenterPixel;
            return new GPoint(p.X - c.X + Width / 2, p.Y - c.Y + Height / 2);
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            GPoint c = CenterPixel;
            return Projection.FromPixelToLatLng(c.X + x - Width / 2, c.Y + y - Height / 2, Level);
        }

        /// <summary>
        /// Centres the map on rect and sets the deepest zoom (within MinZoom..MaxZoom) at which
        /// the whole of it fits in the control.
        /// </summary>
        public bool SetZoomToFitRect(RectLatLng rect)
        {
            int fit = minZoom;
            for (int z = maxZoom; z > minZoom; z--)
            {
                GPoint tl = Projection.FromLatLngToPixel(rect.LocationTopLeft, z);
                GPoint br = Projection.FromLatLngToPixel(rect.LocationRightBottom, z);
                if (br.X - tl.X <= Width && br.Y - tl.Y <= Height)
                {
                    fit = z;
                    break;
                }
            }
            Position = rect.LocationMiddle;
            Zoom = fit;
            return true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            int tileSize = (int)Projection.TileSize.Width;
            long tiles = Projection.GetTileMatrixSize(Level);
            GPoint c = CenterPixel;
            long originX = Width / 2 - c.X;
            long originY = Height / 2 - c.Y;
            long firstX = Math.Max(0, -originX / tileSize);
            long firstY = Math.Max(0, -originY / tileSize);
            using (Font font = new Font(FontFamily.GenericSansSerif, 9f))
            using (Brush emptyBrush = new SolidBrush(EmptyTileColor))
            using (StringFormat centered = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                for (long tx = firstX; tx < tiles && originX + tx * tileSize < Width; tx++)
                {
                    for (long ty = firstY; ty < tiles && originY + ty * tileSize < Height; ty++)
                    {
                        Rectangle r = new Rectangle((int)(originX + tx * tileSize), (int)(originY + ty * tileSize), tileSize, tileSize);
                        if (!e.ClipRectangle.IntersectsWith(r))
                        {
                            continue;
                        }
                        Image tile = Manager.GetTile(mapProvider.DbId, new GPoint(tx, ty), Level);
                        if (tile != null)
                        {
                            g.DrawImage(tile, r);
                        }
                        else if (FillEmptyTiles)
                        {
                            g.FillRectangle(emptyBrush, r);
                            g.DrawString(EmptyTileText, font, Brushes.White, r, centered);
                        }
                        if (ShowTileGridLines)
                        {
                            g.DrawRectangle(Pens.White, r);
                            g.DrawString(Level + "/" + tx + "/" + ty, font, Brushes.White, r.X + 2, r.Y + 2);
                        }
                    }
                }
            }
            if (CenterPen != null)
            {
                int x = Width / 2, y = Height / 2;
                g.DrawLine(CenterPen, x - 5, y, x + 5, y);
                g.DrawLine(CenterPen, x, y - 5, x, y + 5);
            }
            base.OnPaint(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            if (!DisableFocusOnMouseEnter)
            {
                Focus();
            }
            base.OnMouseEnter(e);
        }

        // CanDragMap is read after the callers' MouseDown handlers and on every move, since they
        // turn it off to drag their own handles instead of the map.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (CanDragMap && e.Button == DragButton)
            {
                mouseDown = true;
                dragStart = e.Location;
                dragStartCenter = CenterPixel;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (mouseDown && CanDragMap && (IsDragging || e.Location != dragStart))
            {
                IsDragging = true;
                position = Projection.FromPixelToLatLng(dragStartCenter.X - (e.X - dragStart.X),
                    dragStartCenter.Y - (e.Y - dragStart.Y), Level);
                Redraw();
                if (OnMapDrag != null)
                {
                    OnMapDrag();
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == DragButton)
            {
                mouseDown = false;
                IsDragging = false;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (MouseWheelZoomType != MouseWheelZoomType.ViewCenter)
            {
                // Keeps the lat/lng under the cursor in place, or (MousePositionAndCenter) brings
                // it to the centre.
                PointLatLng under = FromLocalToLatLng(e.X, e.Y);
                GPoint offset = new GPoint(e.X - Width / 2, e.Y - Height / 2);
                Zoom = Level + Math.Sign(e.Delta);
                if (MouseWheelZoomType == MouseWheelZoomType.MousePositionAndCenter)
                {
                    Position = under;
                }
                else
                {
                    GPoint p = Projection.FromLatLngToPixel(under, Level);
                    Position = Projection.FromPixelToLatLng(p.X - offset.X, p.Y - offset.Y, Level);
                }
            }
            else
            {
                Zoom = Level + Math.Sign(e.Delta);
            }
            base.OnMouseWheel(e);
        }
    }
}
