/*
 * Implements IReverseGeocoder for the Bing Maps service, holding a settable APIKey property that
 * the constructor initialises.
 */
using GMap.NET;
using GMap.NET.MapProviders;

namespace GPSHandler
{
    public class BingMapsReverseGeocoding : IReverseGeocoder
    {
        public BingMapsReverseGeocoding()
        {
            APIKey = "YOUR_BING_MAPS_API_KEY";
        }

        public string APIKey { get; set; }


        public Address LocationToAddress(GeocodeAccuracyHint hint, Location loc)
        {

            return null;
        }

        public Location AddressToLocation(Address address)
        {
            throw new System.NotImplementedException();
        }
    }
}
