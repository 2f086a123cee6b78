using System;
using System.Collections.Generic;
using System.Drawing;
using GMap.NET.WindowsForms;
using GPSHandler;
using SelvoRix;

namespace GPSDisplay.MapGUI {

    /// <summary>
    /// GeoFenceRouteEdit controls the interactive edit process for a geofence.
    /// It organizes descrete <see cref="RouteData"/> objects into a single 
    /// "geofence" from the perspective of a user.
    ///
    /// Note that there you can directly modify the <see cref="GeoFenceRouteData"/>, eg: by
    /// modifying the results of GeoFenceRouteData.RouteSegmentsCopy. In doing so it may cause
    /// some routes to become incomplete and recalculation may become necessary to fill in the
    /// bits. Because of this, it's best to leave this until it's needed so that any changes
    /// related to the places the user wants to drop points don't need to be refreshed
    /// multiple times.
    /// </summary>
    public class GeoFenceRouteEdit : GeoFenceRoute, IHitTestGroup, IDisposable{
        /// <summary>
        /// Pending route request for each segment. It is guarded by requestLock, which
        /// RouteCallback also takes. An existing entry is cancelled and removed before a new one is
        /// added, because Dictionary.Add throws on a duplicate key.
        /// </summary>
        Dictionary<RouteData, RouteRequest> requestMap;
        private readonly object requestLock = new object();

        /// <summary>
        /// There is one handle per segment start, plus one for the final segment's end, so N
        /// segments give N+1 handles. Handle i sits at segments[i].FirstPoint and at
        /// segments[i-1].LastPoint.
        /// </summary>
        List<VertexHandle> vertexHandles = new List<VertexHandle>();

        RouteRequestManager routeRequestManager;

        /// <summary>
        /// The GeoFenceRouteData that this uses to populate its source.
        /// </summary>
        public GeoFenceRouteData GeoFenceRouteData { get; set; }

        /// <summary>
        /// Create a GeoFenceRouteEdit instance using the the specified parameters.
        /// </summary>
        /// <param name="map">The <code>GMapControl</code> that this object will be rendered on.</param>
        /// <param name="geofence">The geofence that this will display</param>
        public GeoFenceRouteEdit(GMapControl map, RouteRequestManager requestManager, GeoFenceRouteData routeData) : this(map, requestManager, routeData, false) { }

        /// <summary>
        /// Create a GeoFenceRouteEdit instance using the the specified parameters.
        /// </summary>
        /// <param name="map">The <code>GMapControl</code> that this object will be rendered on.</param>
        /// <param name="geofence">The geofence that this will display</param>
        /// <param name="editMode">If set to true, an edit pen will be used. If set to false, a normal pen
        /// will be used.</param>
        public GeoFenceRouteEdit(GMapControl map, RouteRequestManager requestManager, GeoFenceRouteData routeData, bool editMode)
            : base(map, routeData, editMode) {
            GeoFenceRouteData = routeData;
            routeRequestManager = requestManager;
            requestMap = new Dictionary<RouteData, RouteRequest>();
            // Must follow the assignments above, because UpdateGeoFence reads GeoFenceRouteData.
            UpdateGeoFence();
        }
        

        ~GeoFenceRouteEdit() {
            Dispose();
        }

        /// <summary>
        /// Updates this control's internal data based on the GeoFenceRouteData
        /// information.
        /// </summary>
        public void UpdateGeoFence() {
            // Pending requests are cancelled and forgotten first, because their segments are about
            // to be replaced by a fresh read of GeoFenceRouteData. A late callback for one of them
            // finds IsCanceled set and applies nothing.
            lock (requestLock) {
                foreach (RouteData data in requestMap.Keys) {
                    requestMap[data].Cancel();
                }
                requestMap.Clear();
            }

            // The previous pen is disposed before it is replaced, so repeated updates do not
            // accumulate GDI pen handles.
            if (StrokePen != null) {
                StrokePen.Dispose();
            }
            StrokePen = new Pen(GeoFenceRouteData.Color);
            StrokePen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
            StrokePen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
            StrokePen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
            vertexHandles.Clear();

            // Example: segments A→B, B→C, C→D produce handles A, B, C, D. An empty list produces
            // no handles. PointDoubleData x is the latitude and y is the longitude.
            List<RouteData> segments = GeoFenceRouteData.RouteSegmentsCopy;
            for (int i = 0; i < segments.Count; i++) {
                RouteData data = segments[i];
                VertexHandle vertex = new VertexHandle(Map, new GMap.NET.PointLatLng(data.FirstPoint.x, data.FirstPoint.y));
                vertexHandles.Add(vertex);
                if (i == segments.Count - 1) {
                    VertexHandle lastVertex = new VertexHandle(Map, new GMap.NET.PointLatLng(data.LastPoint.x, data.LastPoint.y));
                    vertexHandles.Add(lastVertex);
                }
            }
        }

        /// <summary>
        /// Renders the geofence and its vertices.
        /// </summary>
        /// <param name="g">The Graphics to plot on.</param>
        public override void Render(Graphics g) {
            // Handles are drawn after the line so they stay on top of it.
            base.Render(g);
            foreach (VertexHandle vertex in vertexHandles) {
                vertex.Render(g);
            }
        }

        /// <summary>
        /// Cancels all route requests for the provided RouteData.
        /// </summary>
        /// <param name="route"></param>
        void CancelRouteRequestsFor(RouteData route) {
            CancelRoutesFor(new RouteData[] { route });
        }

        /// <summary>
        /// Cancel all route requests for the provided routes.
        /// </summary>
        /// <param name="routes">The RouteDatas to remove from the route requests.</param>
        void CancelRoutesFor(IEnumerable<RouteData> routes) {
            lock (requestLock) {
                foreach (RouteData route in routes) {
                    if (requestMap.ContainsKey(route)) {
                        requestMap[route].Cancel();
                        requestMap.Remove(route);
                    }
                }
            }
        }

        

        /// <summary>
        /// Releases a vertex to a point, thereby removing that vertex and
        /// creating a new vertex at the point specified. The geofence will
        /// be adjusted accordingly.
        /// </summary>
        /// <param name="vertex"></param>
        /// <param name="point"></param>
        public void ReleaseVertex(IRenderable vertex, GMap.NET.PointLatLng point) {
            // vertex must be a handle returned by HitTest on this object. Anything else fails the
            // cast or is not found in vertexHandles.
            VertexHandle handle = (VertexHandle)vertex;
            handle.Position = point;
            int index = vertexHandles.IndexOf(handle);

            //Recalculate overall GeoFenceRouteData for this geofence
            List<RouteData> segments = GeoFenceRouteData.RouteSegmentsCopy;
            // Each branch puts straight two-point segments in place of the affected ones.
            // RouteCallback later fills in the road-following points. The first handle only starts
            // segment 0.
            if (index == 0) {
                PointDoubleData lastPoint = GeoFenceRouteData.RouteSegmentsCopy[0].LastPoint;
                List<PointDoubleData> points = new List<PointDoubleData>(new PointDoubleData[] {
                    new PointDoubleData(point.Lat, point.Lng),
                    lastPoint
                });
                segments[0] = new RouteData(points);
                GeoFenceRouteData.RouteSegmentsCopy = segments;
                RequestRoute(point, new GMap.NET.PointLatLng(lastPoint.x, lastPoint.y), segments[0]);
            } else if (index == vertexHandles.Count - 1) {
                PointDoubleData firstPoint = segments[segments.Count - 1].FirstPoint;
                List<PointDoubleData> points = new List<PointDoubleData>(new PointDoubleData[] {
                    firstPoint,
                    new PointDoubleData(point.Lat, point.Lng)
                });
                CancelRouteRequestsFor(segments[segments.Count - 1]);
                segments[segments.Count - 1] = new RouteData(points);
                GeoFenceRouteData.RouteSegmentsCopy = segments;
                RequestRoute(new GMap.NET.PointLatLng(firstPoint.x, firstPoint.y), point, segments[segments.Count - 1]);
            } else {
                RouteData prevData = segments[index - 1];
                RouteData nextData = segments[index];
                PointDoubleData firstPoint = prevData.FirstPoint;
                PointDoubleData lastPoint = nextData.LastPoint;

                List<PointDoubleData> newSegment1 = new List<PointDoubleData>(new PointDoubleData[] {
                    firstPoint,
                    new PointDoubleData(point.Lat, point.Lng)
                });
                List<PointDoubleData> newSegment2 = new List<PointDoubleData>(new PointDoubleData[] {
                    new PointDoubleData(point.Lat, point.Lng),
                    lastPoint
                });

                segments[index - 1] = new RouteData(newSegment1);
                segments[index] = new RouteData(newSegment2);
                GeoFenceRouteData.RouteSegmentsCopy = segments;
                RequestRoute(new GMap.NET.PointLatLng(firstPoint.x, firstPoint.y), point, segments[index - 1]);
                RequestRoute(point, new GMap.NET.PointLatLng(lastPoint.x, lastPoint.y), segments[index]);
            }
        }

        /// <summary>
        /// Moves the vertex to the point specified. The geofence will
        /// be adjusted accordingly.
        /// </summary>
        /// <param name="vertex">The vertex to shift</param>
        /// <param name="point">The point to adjust the vertex to</param>
        public void ShiftVertex(IRenderable vertex, GMap.NET.PointLatLng point) {
            // Same reshaping as ReleaseVertex, but no route is requested. While dragging, the
            // segments stay straight and routing waits for ReleaseVertex. Pending requests for the
            // replaced segments are cancelled so they leave requestMap.
            VertexHandle handle = (VertexHandle)vertex;
            handle.Position = point;
            List<RouteData> segments = GeoFenceRouteData.RouteSegmentsCopy;
            int index = vertexHandles.IndexOf(handle);

            //Recalculate overall GeoFenceRouteData for this geofence
            if (index == 0) {
                PointDoubleData lastPoint = segments[0].LastPoint;
                List<PointDoubleData> points = new List<PointDoubleData>(new PointDoubleData[] {
                    new PointDoubleData(point.Lat, point.Lng),
                    new PointDoubleData(lastPoint)
                });
                CancelRouteRequestsFor(segments[0]);
                segments[0] = new RouteData(points);
                GeoFenceRouteData.RouteSegmentsCopy = segments;
            } else if (index == vertexHandles.Count - 1) {
                PointDoubleData firstPoint = segments[segments.Count - 1].FirstPoint;
                List<PointDoubleData> points = new List<PointDoubleData>(new PointDoubleData[] {
                    firstPoint,
                    new PointDoubleData(point.Lat, point.Lng)
                });
                CancelRouteRequestsFor(segments[segments.Count - 1]);
                segments[segments.Count - 1] = new RouteData(points);
                GeoFenceRouteData.RouteSegmentsCopy = segments;
            } else {
                RouteData prevData = segments[index - 1];
                RouteData nextData = segments[index];
                CancelRouteRequestsFor(prevData);
                CancelRouteRequestsFor(nextData);
                PointDoubleData firstPoint = prevData.FirstPoint;
                PointDoubleData lastPoint = nextData.LastPoint;

                List<PointDoubleData> newSegment1 = new List<PointDoubleData>(new PointDoubleData[] {
                    firstPoint,
                    new PointDoubleData(point.Lat, point.Lng)
                });
                List<PointDoubleData> newSegment2 = new List<PointDoubleData>(new PointDoubleData[] {
                    new PointDoubleData(point.Lat, point.Lng),
                    lastPoint
                });

                segments[index - 1] = new RouteData(newSegment1);
                segments[index] = new RouteData(newSegment2);
                GeoFenceRouteData.RouteSegmentsCopy = segments;
            }
        }

        /// <summary>
        /// Requests a route from GPSHandler.
        /// </summary>
        /// <param name="p1">The start of the route.</param>
        /// <param name="p2">The end of the route.</param>
        void RequestRoute(GMap.NET.PointLatLng p1, GMap.NET.PointLatLng p2, RouteData state) {
            // Cancelling first keeps requestMap.Add from throwing when state already has a pending
            // request.
            CancelRouteRequestsFor(state);

            List<TimestampGPSPoint> points = new List<TimestampGPSPoint>();
            points.Add(new TimestampGPSPoint(p1, System.DateTime.Now, null));
            points.Add(new TimestampGPSPoint(p2, System.DateTime.Now, null));
            GPSRoute route = new GPSRoute(points);
            RouteRequest request = new RouteRequest(route, RouteCallback);
            request.State = state;
            // Submitting and registering under one lock means a callback on another thread, which
            // takes the same lock, cannot do its map removal before the entry exists.
            lock (requestLock) {
                routeRequestManager.RequestRoute(request);
                requestMap.Add(state, request);
            }
        }

        

        /// <summary>
        /// Adds a point into the geofence, inserting into the last segment.
        /// </summary>
        /// <param name="point"></param>
        public void AddPoint(GMap.NET.PointLatLng point) {
            VertexHandle vertex = new VertexHandle(Map, point);
            vertexHandles.Add(vertex);
            // Once the fence has points, the new point is joined to the previous end by a new
            // segment, and a route is requested for it.
            RouteData routeData = GeoFenceRouteData.LastRouteSegment;
            if (!routeData.IsEmpty) {
                PointDoubleData lastPoint = routeData.LastPoint;
                System.Diagnostics.Debug.Assert(!lastPoint.IsEmpty);
                List<RouteData> segments = GeoFenceRouteData.RouteSegmentsCopy;
                List<GMap.NET.PointLatLng> rPts = new List<GMap.NET.PointLatLng>();
                rPts.Add(new GMap.NET.PointLatLng(lastPoint.x, lastPoint.y));
                rPts.Add(point);
                RouteData newRouteData = new RouteData(rPts);
                // The first click stores a one-point placeholder segment. That placeholder is
                // dropped once a real segment exists, since the new segment already starts at that
                // point. Example: clicking P then Q yields [P→Q], not [P], [P→Q].
                if (segments.Count == 1 && segments[0].Points.Count == 1) {
                    segments.RemoveAt(0);
                }
                segments.Add(newRouteData);
                GeoFenceRouteData.RouteSegmentsCopy = segments;

                // newRouteData is both the stored segment and the request state. RouteCallback
                // writes the routed points into that instance.
                RequestRoute(new GMap.NET.PointLatLng(lastPoint.x, lastPoint.y), point, newRouteData);
            } else {
                // First point: a single-point segment, with nothing to route yet.
                List<RouteData> segments = new List<RouteData>();
                List<GMap.NET.PointLatLng> rPts = new List<GMap.NET.PointLatLng>();
                rPts.Add(point);
                segments.Add(new RouteData(rPts));
                GeoFenceRouteData.RouteSegmentsCopy = segments;
            }
        }

        /// <summary>
        /// Called by the GPSHandler when requesting a route for a segment.
        /// </summary>
        /// <param name="route"></param>
        void RouteCallback(GMap.NET.MapRoute route, RouteRequest request) {
            lock (requestLock) {
                RouteData data = (RouteData)request.State;
                // Results of cancelled requests are discarded.
                if (!request.IsCanceled) {
                    List<PointDoubleData> points = new List<PointDoubleData>();
                    // Exact comparison of the request's endpoints with the segment's current ends.
                    // Both sides are copied from the same doubles, so they match unless the
                    // segment was reshaped after the request; in that case the stale route is
                    // dropped.
                    if (request.Route.StartPoint.Point.Lat == data.FirstPoint.x
                        &&
                        request.Route.StartPoint.Point.Lng == data.FirstPoint.y
                        &&
                        request.Route.EndPoint.Point.Lat == data.LastPoint.x
                        &&
                        request.Route.EndPoint.Point.Lng == data.LastPoint.y) {
                        // A null route leaves the straight segment in place.
                        if (route != null) {
                            foreach (GMap.NET.PointLatLng point in route.Points) {
                                PointDoubleData pdd = new PointDoubleData(point.Lat, point.Lng);
                                points.Add(pdd);
                            }
                            data.Points = points;
                        }
                    }
                }
                // The entry is removed whether or not the result was applied.
                if (requestMap.ContainsKey(data)) {
                    requestMap.Remove(data);
                }
            }

            // Repaints outside the lock so the new route shows.
            Map.Invalidate();
        }

        /// <summary>
        /// Removes the point specified by the IRenderable, joining its connecting
        /// routes and making one congruent route
        /// </summary>
        /// <param name="vertex">The vertex to remove, as returned by <see cref="HitTest(int, int)"/></param>
        public void RemovePoint(IRenderable vertex) {
            VertexHandle handle = (VertexHandle)vertex;

            List<RouteData> segments = GeoFenceRouteData.RouteSegmentsCopy;
            int index = vertexHandles.IndexOf(handle);
            // Removing the first handle drops segment 0, so the next handle becomes the start.
            // Removing the last handle drops the final segment.
            if (index == 0) {
                GeoFenceRouteData.RemoveRouteSegment(0);
            } else if (index == vertexHandles.Count - 1) {
                GeoFenceRouteData.RemoveRouteSegment(index - 1);
            } else {
                // An inner handle merges its two segments into one. Example: with handles A, B, C,
                // D, removing C turns A→B, B→C, C→D into A→B, B→D, and B→D is requested as a road
                // route.
                RouteData first = segments[index - 1];
                RouteData second = segments[index];
                CancelRouteRequestsFor(first);
                CancelRouteRequestsFor(second);

                GeoFenceRouteData.RemoveRouteSegment(index - 1);
                GeoFenceRouteData.RemoveRouteSegment(index - 1);

                PointDoubleData p1 = first.FirstPoint;
                PointDoubleData p2 = second.LastPoint;
                List<PointDoubleData> path = new List<PointDoubleData>(new PointDoubleData[] { p1, p2 });
                RouteData routeData = new RouteData(path);
                segments[index - 1] = routeData;
                segments.RemoveAt(index);
                RequestRoute(new GMap.NET.PointLatLng(p1.x, p1.y), new GMap.NET.PointLatLng(p2.x, p2.y), routeData);
                GeoFenceRouteData.RouteSegmentsCopy = segments;
            }
            // index was taken before anything was removed, so this drops the handle that was hit.
            vertexHandles.RemoveAt(index);
        }

        /// <summary>
        /// Returns the IRenderables intersecting the given point in this
        /// GeoFenceRouteEdit. If no renderables intersect the specified point, an empty
        /// list is returned.
        /// </summary>
        /// <param name="x">The x coordinate on the screen</param>
        /// <param name="y">The y coordinate on the screen</param>
        /// <returns>A list of IRenderables intersecting the provided point, or an empty list</returns>
        public List<IRenderable> HitTest(int x, int y) {
            // Only the first handle hit, in list order, is returned, so the earlier vertex wins
            // when handles overlap.
            foreach (VertexHandle handle in vertexHandles) {
                if (handle.InvadateBounds.Contains(x, y)) {
                    return new List<IRenderable>(new IRenderable[] { handle });
                }
            }
            return new List<IRenderable>();
        }

        /// <summary>
        /// Returns no renderables. This is a dummy method.
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public List<IRenderable> HitTest(Rectangle rect) {
            // Rectangle selection never matches anything here.
            return new List<IRenderable>();
        }

        public void Dispose() { }
    }
}
