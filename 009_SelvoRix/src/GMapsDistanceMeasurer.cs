/*
 * Measures the distance between two coordinate pairs using the projection of GMap.NET's empty
 * provider; all callers share one instance, built once by the static constructor.
 */
using GMap.NET.MapProviders;
using GMap.NET;

namespace SelvoRix
{
    /// <summary>
    /// Uses the GMapProvider to calculate the distance between two points.
    /// </summary>
    public class GMapsDistanceMeasurer : IDistanceMeasure
    {
        private static readonly GMapsDistanceMeasurer singleton;
        static GMapsDistanceMeasurer()
        {
            singleton = new GMapsDistanceMeasurer();
        }

        public static GMapsDistanceMeasurer Instance
        {
            get { return singleton; }
        }

        public double DistanceInKm(double x1, double y1, double x2, double y2)
        {
            double distance = 0;
            // Each x is passed as latitude and each y as longitude, because PointLatLng takes
            // latitude first.
            PointLatLng middle = new PointLatLng(x1, y1);
            PointLatLng start = new PointLatLng(x2, y2);

            distance = GMapProviders.EmptyProvider.Projection.GetDistance(middle, start);
            return distance;
        }
    }
}
