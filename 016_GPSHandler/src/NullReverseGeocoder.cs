/*
 * An IReverseGeocoder that performs no lookup: every location maps to a null address and every
 * address to a default Location.
 */
namespace GPSHandler
{
    public class NullReverseGeocoder : IReverseGeocoder
    {
        public NullReverseGeocoder()
        {
        }

        #region IReverseGeocoder Members

        public Address LocationToAddress(GeocodeAccuracyHint hint, Location loc)
        {
            return null;
        }

        public Location AddressToLocation(Address address)
        {
            return new Location();
        }

        #endregion
    }
}
