/*
 * Computes the point reached by travelling a given distance along a bearing from a start point on
 * a sphere, returning it as a GMap.NET PointLatLng.
 */
using System;
using System.Linq;

namespace GPSHandler
{
    public static class GMapUtil
    {
        /// <summary>
        /// Unpacks the point and delegates to the coordinate overload.
        /// </summary>
        public static GMap.NET.PointLatLng GetPointFromBearing(GMap.NET.PointLatLng point, double kmDistance, double bearingRadsFromNorth)
        {
            return GetPointFromBearing(point.Lat, point.Lng, kmDistance, bearingRadsFromNorth);
        }

        /// <summary>
        /// Takes a preset lat,lon along with a distance and bearing
        /// and returns the latitude and longitude from that point.
        /// </summary>
        public static GMap.NET.PointLatLng GetPointFromBearing(double lat, double lon, double kmDistance, double bearingRadsFromNorth)
        {
            double radLatInitial = (Math.PI/180.0) * lat;
            double radLonInitial = (Math.PI/180.0) * lon;

            // The sphere's radius is the map provider projection's Axis value divided by 1000 to
            // give kilometres.
            double radiusEarth = GMap.NET.MapProviders.GoogleMapProvider.Instance.
                Projection.Axis/1000;//kilometers:

            // Distance as an angle in radians. Bearing 0 points north and positive bearings turn
            // east, so bearing 0 simply adds this angle to the latitude.
            double angularDistance = kmDistance / radiusEarth;

            double radLatFinal = Math.Asin(Math.Sin(radLatInitial) * Math.Cos(angularDistance) + Math.Cos(radLatInitial)*Math.Sin(angularDistance)*(Math.Cos(bearingRadsFromNorth)));
            

            // The raw longitude may leave the -π..π range and is shifted back below: 3.5 rad
            // (about 200.5°) plus 3π, taken modulo 2π, minus π gives about -2.78 rad, or -159.5°.
            double radLonFinal = radLonInitial + Math.Atan2(Math.Sin(bearingRadsFromNorth) * Math.Sin(angularDistance) * Math.Cos(radLatInitial), Math.Cos(angularDistance) - (Math.Sin(radLatInitial) * Math.Sin(radLatFinal)));



            //Normalize the longitude to the range -180..180:
            radLonFinal = ((radLonFinal + 3 * Math.PI) % (2 * Math.PI)) - Math.PI;
            
            //Convert back to degrees
            double multiplierRadiansToDegrees = 180.0/Math.PI;
            radLatFinal *= multiplierRadiansToDegrees;
            radLonFinal *= multiplierRadiansToDegrees;

            double lonFinal = radLonFinal;
            double latFinal = radLatFinal;

            return new GMap.NET.PointLatLng(latFinal, lonFinal);
        }

    }
}
