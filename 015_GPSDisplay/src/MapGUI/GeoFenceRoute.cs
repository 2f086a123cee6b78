using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using GMap.NET;
using GMap.NET.WindowsForms;
using SelvoRix;

namespace GPSDisplay.MapGUI
{
    /// <summary>
    /// A route geofence drawn as its segments' lines; in edit mode the line is dashed.
    /// </summary>
    public class GeoFenceRoute : AbstractRenderable
    {
        private GeoFenceRouteData routeData;
        private bool editMode;

        public GeoFenceRoute(GMapControl map, GeoFenceRouteData routeData)
            : this(map, routeData, false)
        {
        }

        public GeoFenceRoute(GMapControl map, GeoFenceRouteData routeData, bool editMode)
            : base(map)
        {
            this.routeData = routeData;
            this.editMode = editMode;
            StrokePen = new Pen(routeData.Color, 3f);
        }

        protected Pen StrokePen { get; set; }

        public override Rectangle InvadateBounds
        {
            get { return Map.ClientRectangle; }
        }

        public override void Render(Graphics g)
        {
            if (!IsVisible || StrokePen == null)
                return;
            using (Pen pen = (Pen)StrokePen.Clone())
            {
                pen.Width = 3f;
                if (editMode)
                    pen.DashStyle = DashStyle.Dash;
                foreach (RouteData segment in routeData.RouteSegmentsCopy)
                {
                    List<Point> points = new List<Point>();
                    foreach (PointDoubleData p in segment.Points)
                    {
                        GPoint local = Map.FromLatLngToLocal(new PointLatLng(p.x, p.y));
                        points.Add(new Point((int)local.X, (int)local.Y));
                    }
                    if (points.Count > 1)
                        g.DrawLines(pen, points.ToArray());
                }
            }
        }

        public override void Dispose()
        {
            if (StrokePen != null)
            {
                StrokePen.Dispose();
                StrokePen = null;
            }
        }
    }
}
