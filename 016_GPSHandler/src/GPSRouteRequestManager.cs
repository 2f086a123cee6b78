/*
 * Two pass-through strategies for route resolution: a RouteRequestManager that resolves and keeps
 * every requested route, and an IGPSRouteResolver that answers any request with a straight
 * two-point route.
 */
using GMap.NET.MapProviders;
using GMap.NET;

namespace GPSHandler
{
    /// <summary>
    /// RouteRequestManager which resolves and uses every
    /// requested route without any filtering.
    /// </summary>
    public class RouteRequestManagerNoFiltering : RouteRequestManager
    {

        protected override bool ShouldResolveSpecificRoute(TimestampGPSPoint start, TimestampGPSPoint end)
        {
            return true;

        }

        protected override bool ShouldUseResolvedRoute(TimestampGPSPoint start, TimestampGPSPoint end, MapRoute route)
        {
            return true;
        }
    }

    public class NullRouteResolver : IGPSRouteResolver
    {        

        public MapRoute ResolveRoute(PointLatLng start, PointLatLng end)
        {
            MapRoute rt;

            // The route holds just the two endpoints and an empty name, so its path is the
            // straight line between them.
            rt = new MapRoute(new PointLatLng[] { start, end}, "");
            return rt;
        }
    }

}
