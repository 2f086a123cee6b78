/*
 * Geometric tests on GPS coordinates: the distance between two points via the SelvoRix distance
 * measurer, inclusion in a circle with a radius in kilometres, and point-in-polygon tests by ray
 * casting for a list or an array of vertices.
 */
using System.Collections.Generic;

namespace GPSHandler
{
    public static class IntersectorUtil
    {
        public static double KilometersBetweenLatLng(double lat1, double lon1, double lat2, double lon2)
        {
            SelvoRix.GMapsDistanceMeasurer measurer = SelvoRix.GMapsDistanceMeasurer.Instance;
            double dist = measurer.DistanceInKm(lat1, lon1, lat2, lon2);

			return dist;
        }

        /// <summary>
        /// Inclusive at the edge: a point exactly kmRadius away counts as inside.
        /// </summary>
        public static bool GPSCircleContains(double lat1, double lon1, double circleLat1, double circleLon1, double kmRadius)
        {
            double distkm = IntersectorUtil.KilometersBetweenLatLng(lat1, lon1, circleLat1, circleLon1);
            bool contained = distkm <= kmRadius;
            return contained;
        }

        /// <summary>
        /// Implementation of the Ray-Casting algorithm to determine if a point is inside a polygon.
        /// </summary>
        public static bool PolygonContains(List<SelvoRix.PointDoubleData> pointAry, double x, double y)
        {
            int numPts = pointAry.Count;
            if (numPts < 3)
            {
                return (false);
            }
            // jj trails ii by one vertex and starts at the last one, so the first edge closes the
            // polygon from the last vertex back to the first.
            int jj = numPts - 1;
            bool bln = false;
            for (int ii = 0; ii != numPts; ii++)
            {
                SelvoRix.PointDoubleData p1 = pointAry[ii];
                SelvoRix.PointDoubleData p2 = pointAry[jj];
                // Half-open test: an edge counts only when exactly one endpoint lies below y,
                // which also guarantees p2.y != p1.y for the division that follows.
                if ((p1.y < y && p2.y >= y) || (p2.y < y && p1.y >= y))
                {
                    // For the square (0,0),(2,0),(2,2),(0,2) and point (1,1), only the edges at
                    // x=0 and x=2 cross y=1. Only x=0 lies left of 1, so one toggle leaves bln
                    // true.
                    if (p1.x + (y - p1.y) / (p2.y - p1.y) * (p2.x - p1.x) < x)
                    {
                        bln = !bln;
                    }
                }
                jj = ii;
            }
            return (bln);
        }

        /// <summary>
        /// Same algorithm as the list overload, over an array.
        /// </summary>
        public static bool PolygonContains(SelvoRix.PointDoubleData[] pointAry, double x, double y)
        {
            int numPts = pointAry.Length;
            if (numPts < 3)
            {
                return (false);
            }
            int jj = numPts - 1;
            bool bln = false;
            for (int ii = 0; ii != numPts; ii++)
            {
                SelvoRix.PointDoubleData p1 = pointAry[ii];
                SelvoRix.PointDoubleData p2 = pointAry[jj];
                if ((p1.y < y && p2.y >= y) || (p2.y < y && p1.y >= y))
                {
                    if (p1.x + (y - p1.y) / (p2.y - p1.y) * (p2.x - p1.x) < x)
                    {
                        bln = !bln;
                    }
                }
                jj = ii;
            }
            return (bln);
        }
    }
}
