using System;
using System.Collections.Generic;
using System.Threading;
using GMap.NET;
using GMap.NET.MapProviders;

namespace GPSHandler
{
    /// <summary>
    /// A request for the road route between the ends of a GPSRoute.
    /// </summary>
    public class RouteRequest
    {
        public RouteRequest(GPSRoute route, RouteCallback callback) : this(route, callback, null)
        {
        }

        public RouteRequest(GPSRoute route, RouteCallback callback, object state)
        {
            this.Route = route;
            this.Callback = callback;
            this.State = state;
        }

        public GPSRoute Route { get; private set; }
        public RouteCallback Callback { get; private set; }
        public TimestampGPSPoint Start { get { return Route.StartPoint; } }
        public TimestampGPSPoint End { get { return Route.EndPoint; } }
        public object State { get; set; }
        public bool IsCanceled { get; private set; }

        public void Cancel()
        {
            IsCanceled = true;
        }
    }

    /// <summary>
    /// Resolves route requests one at a time on its own thread through the map provider, and
    /// calls each request's callback (then OnAnyRouteResolved) with the road route, or with null
    /// where no route is asked for or none comes back; a cancelled request gets no call.
    /// </summary>
    public class RouteRequestManager : IDisposable
    {
        private readonly Queue<RouteRequest> requests = new Queue<RouteRequest>();
        private bool disposed;

        public event RouteCallback OnAnyRouteResolved;

        public RouteRequestManager()
        {
            ShouldResolveRoute = true;
            Thread worker = new Thread(Run);
            worker.IsBackground = true;
            worker.Name = "RouteRequestManager";
            worker.Start();
        }

        /// <summary>
        /// When false, no route is asked of the provider (GPSFileSettings.shouldRequestRoutes).
        /// </summary>
        public bool ShouldResolveRoute { get; set; }

        public void RequestRoute(RouteRequest request)
        {
            lock (requests)
            {
                requests.Enqueue(request);
                Monitor.Pulse(requests);
            }
        }

        public void CancelRouteReqeustFor(GPSRoute route)
        {
            lock (requests)
            {
                foreach (RouteRequest request in requests)
                {
                    if (request.Route == route)
                    {
                        request.Cancel();
                    }
                }
            }
        }

        /// <summary>
        /// Only points that moved are worth a road route.
        /// </summary>
        protected virtual bool ShouldResolveSpecificRoute(TimestampGPSPoint start, TimestampGPSPoint end)
        {
            return !start.Equals(end);
        }

        protected virtual bool ShouldUseResolvedRoute(TimestampGPSPoint start, TimestampGPSPoint end, MapRoute route)
        {
            return route.Points.Count > 1;
        }

        private void Run()
        {
            while (true)
            {
                RouteRequest request;
                lock (requests)
                {
                    while (requests.Count == 0 && !disposed)
                    {
                        Monitor.Wait(requests);
                    }
                    if (disposed)
                    {
                        return;
                    }
                    request = requests.Dequeue();
                }
                if (request.IsCanceled)
                {
                    continue;
                }
                MapRoute route = null;
                if (ShouldResolveRoute && ShouldResolveSpecificRoute(request.Start, request.End))
                {
                    route = GoogleMapProvider.Instance.GetRoute(request.Start.Point, request.End.Point, false, false, 100);
                    if (route != null && !ShouldUseResolvedRoute(request.Start, request.End, route))
                    {
                        route = null;
                    }
                }
                if (!request.IsCanceled)
                {
                    request.Callback(route, request);
                    if (OnAnyRouteResolved != null) OnAnyRouteResolved(route, request);
                }
            }
        }

        public void Dispose()
        {
            lock (requests)
            {
                disposed = true;
                Monitor.Pulse(requests);
            }
        }
    }
}
