namespace GPSHandler
{
    /// <summary>
    /// A postal address, as a geocoder gives it for a position.
    /// </summary>
    public class Address
    {
        public Address()
        {
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public string StateAbbreviated { get; set; }
        public string City { get; set; }
        public string Street { get; set; }
        public string PostalCode { get; set; }

        /// <summary>
        /// True until an address line is set (coordinates alone leave it empty).
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return string.IsNullOrEmpty(Country) && string.IsNullOrEmpty(State) && string.IsNullOrEmpty(StateAbbreviated)
                    && string.IsNullOrEmpty(City) && string.IsNullOrEmpty(Street) && string.IsNullOrEmpty(PostalCode);
            }
        }

        public Address Clone()
        {
            return (Address)MemberwiseClone();
        }
    }

    public class Location
    {
        public Location()
        {
        }

        public Location(double lat, double lon)
        {
            this.Lat = lat;
            this.Lon = lon;
        }

        public double Lat { get; set; }
        public double Lon { get; set; }
    }
}
