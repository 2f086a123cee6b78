using System.Threading;
using TurboVUi;

namespace GPSHandler
{
    /// <summary>
    /// Reverse-geocodes a user's current stop off the caller's thread (through the status manager, which geocodes
    /// once per stop) and calls back with the address and the caller's data; a geocoder failure calls back with
    /// null.
    /// </summary>
    public class AsyncGeocoder
    {
        private readonly SubscriberGPSStatusManager statusManager;

        public AsyncGeocoder(SubscriberGPSStatusManager statusManager)
        {
            this.statusManager = statusManager;
        }

        public void ReverseGeocodeRequest(System.Action<Address, object> callback, User user, object userData)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                Address address;
                try
                {
                    address = statusManager.ResolveAddress(user);
                }
                catch (GeocodingException)
                {
                    address = null;
                }
                callback(address, userData);
            });
        }
    }

    /// <summary>
    /// An address as one line: street, city, state and postal code, leaving out empty parts.
    /// </summary>
    public static class AddressFormatter
    {
        public static string Format(Address address)
        {
            if (address == null || address.IsEmpty)
                return "";
            string state = string.IsNullOrEmpty(address.StateAbbreviated) ? address.State : address.StateAbbreviated;
            string[] parts = { address.Street, address.City, string.Join(" ", new[] { state, address.PostalCode }).Trim() };
            return string.Join(", ", System.Array.FindAll(parts, p => !string.IsNullOrEmpty(p)));
        }
    }
}
