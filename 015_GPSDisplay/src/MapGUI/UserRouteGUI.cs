/*
 * Draws a route's GPS points as a stroked polyline on a GMap control and caches both the
 * screen-space path and its bounding rectangle. Map drags, zoom changes and the route's completion
 * event only set a dirty flag. The cached path and bounds are rebuilt lazily, either when
 * InvadateBounds is read or when Render runs while the item is visible. Each rebuild projects the
 * points with the map's current view, so a cache is valid only for the view it was built in.
 * Dispose releases the pen and path and detaches from the route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;
using System.Drawing.Drawing2D;
using GPSHandler;

namespace GPSDisplay.MapGUI
{
    public class UserRouteGUI : AbstractRenderable
    {

        #region Private Members
        /// <summary>
        /// When true, bounds and GraphicsPath are stale and must be rebuilt before use; it starts
        /// true so the first render builds them.
        /// </summary>
        private bool isDirty;
        private Rectangle bounds;

        private double strokeWidth;

        private Pen pathPen;
        #endregion

        public UserRouteGUI(GMapControl map, RoutePath routePath)
            : base(map)
        {
            this.RoutePath = routePath;
            this.GraphicsPath = new GraphicsPath();
            this.PathPen = new Pen(Color.Black);
            this.PathPen.EndCap = LineCap.Round;
            this.PathPen.StartCap = LineCap.Round;
            this.PathPen.LineJoin = LineJoin.Round;
            // This is set after PathPen because the setter only applies the width to a pen that
            // already exists.
            this.StrokeWidth = 10;

            // Panning or zooming moves every local pixel coordinate, so both handlers invalidate
            // the cache.
            Map.OnMapDrag += new MapDrag(Map_OnMapDrag);
            Map.OnMapZoomChanged += new MapZoomChanged(Map_OnMapZoomChanged);

            this.isDirty = true;
        }

        #region Private Methods        
        /// <summary>
        /// Forces the cached path and bounds to be rebuilt on the next bounds read or render.
        /// </summary>
        public void MarkDirty()
        {
            isDirty = true;
        }

        void Map_OnMapZoomChanged()
        {
            UpdateGUI();
        }

        void Map_OnMapDrag()
        {
            UpdateGUI();
        }

        private void UpdateGUI()
        {
            isDirty = true;
        }

        /// <summary>
        /// Links consecutive projected points with line segments and skips a segment when two
        /// points land on the same pixel. For example, pixels (5,5), (5,5), (8,9) produce one line
        /// from (5,5) to (8,9). A route with a single point yields an empty path.
        /// </summary>
        private void UpdateGraphicsPath()
        {
            if (RoutePath != null)
            {
                List<TimestampGPSPoint> pathPoints = RoutePath.Points;
                
                GPoint? lastPoint = null;
                
                // Clears segments built for an earlier view before the new ones are added.
                this.GraphicsPath.Reset();
                foreach (TimestampGPSPoint point in pathPoints)
                {
                    GPoint localPoint = Map.FromLatLngToLocal(point.Point);
                    if (lastPoint != null)
                    {
                        GPoint lastLocal = lastPoint.Value;
                        if (lastLocal.X != localPoint.X || lastLocal.Y != localPoint.Y)
                        {
                            this.GraphicsPath.AddLine(
                                (float)lastLocal.X,
                                (float)lastLocal.Y,
                                (float)localPoint.X,
                                (float)localPoint.Y
                            );
                        }
                    }
                    lastPoint = localPoint;
                }
            }
        }

        /// <summary>
        /// Unions a 1x1 rectangle at each projected point. For example, points at (10,20) and
        /// (15,18) give Rectangle(10,18,6,3).
        /// </summary>
        private void UpdateBounds()
        {
            if (RoutePath != null)
            {
                Rectangle? rect = null;
               
                foreach (TimestampGPSPoint point in RoutePath.Points)
                {
                    GPoint localPoint = Map.FromLatLngToLocal(point.Point);
                    if (rect != null)
                    {
                        rect = Rectangle.Union(rect.Value, new Rectangle((int)localPoint.X, (int)localPoint.Y, 1, 1));
                    }
                    else
                    {
                        rect = new Rectangle((int)localPoint.X, (int)localPoint.Y, 1, 1);
                    }
                }

                if (rect != null)
                {
                    bounds = rect.Value;
                }
                else
                {
                    // A route with no points has empty bounds.
                    bounds = Rectangle.Empty;
                }
            }
        }

        /// <summary>
        /// Reading this property has a side effect: it rebuilds the cache when it is dirty.
        /// </summary>
        public override Rectangle InvadateBounds
        {
            get
            {
                if (this.isDirty)
                {
                    UpdateBounds();
                    UpdateGraphicsPath();
                    this.isDirty = false;
                }
                return bounds;
            }
        }

        /// <summary>
        /// Hit-testing uses the bounding rectangle, so any point inside the box counts, even one
        /// far from the drawn line.
        /// </summary>
        public override bool Contains(int x, int y)
        {
            return InvadateBounds.Contains(x, y);
        }

        public double StrokeWidth
        {
            get { return strokeWidth; }
            // The value is stored even when there is no pen yet; it is pushed to the pen only if
            // one exists.
            set
            {
                strokeWidth = value;
                if (pathPen != null)
                {
                    pathPen.Width = (float)value;
                }
            }
        }

        private double CalcDistance(GPoint p1, GPoint p2)
        {
            long dx = p1.X - p2.X;
            long dy = p1.Y - p2.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        public Pen PathPen
        {
            get { return pathPen; }
            // A pen assigned here keeps its own width; StrokeWidth changes only the pen present
            // when StrokeWidth is set.
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Path pen cannot be null.");
                }
                this.pathPen = value; 
            }
        }

        /// <summary>
        /// This is an optional pen drawn under the main path; when it is null, no border is drawn.
        /// </summary>
        public Pen PathBorderPen { get; set; }

        #endregion

        RoutePath routePath = null;
        public RoutePath RoutePath
        {
            get { return routePath; }
            // Moves the completion handler from the old route to the new one, so only the current
            // route can mark this item dirty; setting null just detaches.
            set
            {
                if (routePath != null)
                {
                    routePath.OnRouteUpdatesComplete -= new RouteUpdatesComplete(routePath_OnRouteUpdatesComplete);
                }

                routePath = value;

                if (routePath != null)
                {
                    routePath.OnRouteUpdatesComplete += new RouteUpdatesComplete(routePath_OnRouteUpdatesComplete);
                }
            }
        }

        void routePath_OnRouteUpdatesComplete(RoutePath path)
        {
            UpdateGUI();
        }
        
        private GraphicsPath GraphicsPath { get; set; }

        /// <summary>
        /// Nothing is rebuilt or drawn while the item is hidden. The border is drawn first so the
        /// main pen paints over its centre.
        /// </summary>
        public override void Render(Graphics g)
        {
            if (IsVisible)
            {
                if (this.isDirty)
                {
                    UpdateBounds();
                    UpdateGraphicsPath();
                    this.isDirty = false;
                }
                if (this.PathBorderPen != null)
                {

                    g.DrawPath(this.PathBorderPen, GraphicsPath);
                }
                g.DrawPath(this.PathPen, GraphicsPath);
            }
        }

        public override void Dispose()
        {
            PathPen.Dispose();
            pathPen = null;
            GraphicsPath.Dispose();
            GraphicsPath = null;

            // Going through the setter removes the completion handler from the route.
            RoutePath = null;
        }
    }
}
