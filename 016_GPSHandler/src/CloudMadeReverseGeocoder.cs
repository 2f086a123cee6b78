/*
 * Turns a latitude and longitude into street addresses by calling a remote geocoding service over
 * HTTP. BuildURL assembles the query from the API key, the payload format and fixed query
 * settings. Request downloads the response as a string with WebClient, and ParseAddressFrom reads
 * the XML status and, on success, builds one Address per place node. LocationToAddress chains
 * these three steps and returns the first address, while AddressToLocation refuses forward
 * geocoding with NotSupportedException. The API key and payload format are instance state read on
 * every call, so set them before requesting.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using System.Globalization;

namespace GPSHandler
{
    public class CloudMadeReverseGeocoder : IReverseGeocoder
    {
        /// <summary>
        /// Base of every request URL; BuildURL appends the API key straight after it as the next
        /// path segment, which is why it ends with a slash.
        /// </summary>
        const string DEFAULT_SERVER = "http://beta.geocoding.cloudmade.com/v3/";
        /// <summary>
        /// Sent as a path segment of every request URL, not as a query parameter.
        /// </summary>
        private string apiKey;
        private PayloadFormat payload;

        /// <summary>
        /// Defaults to the XML payload, the only format ParseAddressFrom can read, and a fixed key
        /// string; assign APIKey before any request.
        /// </summary>
        public CloudMadeReverseGeocoder()
        {
            this.PayloadFormat = PayloadFormat.XML;
            this.APIKey = "YOUR_CLOUDMADE_API_KEY";
        }

        public string APIKey
        {
            get { return this.apiKey; }
            set { this.apiKey = value; }
        }

        /// <summary>
        /// Concatenates server, key, path and query parameters. Coordinates use the invariant
        /// culture so the decimal separator is always a dot: lat 51.5 and lon -0.12 end the URL
        /// with &amp;q=[latitude=51.5][longitude=-0.12] even on a system whose culture writes 51,5.
        /// </summary>
        private string BuildURL(double lat, double lon)
        {
            //http://developers.cloudmade.com/wiki/geocoding-http-api/Documentation
            //http://example.com/cloudmade-api-key/api/geo.location.search.2?
            // format=xml
            //&source=OSM       
            //&enc=UTF-8
            //&limit=NUMBER
            //&q=<search_term>

            string formatString = GetStringForPayloadFormat(this.PayloadFormat);
            string result = DEFAULT_SERVER + APIKey + "/api/geo.location.search.2?";
            result += "format=" + formatString;
            result += "&source=" + DataSource;
            result += "&enc=" + EncodingFormat;
            result += "&limit=" + MaxResultsToReturn;
            result += "&q=" + "[latitude=" + lat.ToString(CultureInfo.InvariantCulture) + "]";
            result += "[longitude=" + lon.ToString(CultureInfo.InvariantCulture) + "]";
            return result;
        }

        /// <summary>
        /// Fixed query settings sent with every request: the data source, the text encoding and a
        /// limit of 10 results.
        /// </summary>
        private string DataSource
        {
            get { return "OSM"; }
        }

        private int MaxResultsToReturn
        {
            get { return 10; }
        }

        private string EncodingFormat
        {
            get { return "UTF-8"; }
        }

        /// <summary>
        /// Sent as the format parameter. ParseAddressFrom parses XML only, so a JSON response makes
        /// LoadXml throw XmlException when LocationToAddress is used.
        /// </summary>
        public PayloadFormat PayloadFormat 
        {
            get { return this.payload; }
            set { this.payload = value;}
        }

        /// <summary>
        /// Maps the enum to its query-string token. A value outside the four cases throws
        /// NotImplementedException, which surfaces from BuildURL before any network call.
        /// </summary>
        private string GetStringForPayloadFormat(PayloadFormat format)
        {
            switch(format)
            {
                case PayloadFormat.XML:
                    return "xml";
                case PayloadFormat.JSON:
                    return "json";
                case PayloadFormat.HTML:
                    return "html";
                case PayloadFormat.SDF:
                    return "sdf";
            }

            throw new NotImplementedException("Unrecognized format type: " + format);
        }

        #region sending_and_recieving

        /// <summary>
        /// Returns the raw response text; unlike LocationToAddress, it does not wrap network errors
        /// in GeocodingException.
        /// </summary>
        public string Request(double lat, double lng)
        {
            string url = BuildURL(lat, lng);
            return Request(url);
        }

        private string Request(string url)
        {
            // DownloadString blocks until the whole body arrives and throws WebException on an
            // HTTP or connection failure.
            System.Net.WebClient webClient = new WebClient();
            string result = webClient.DownloadString(url);
            return result;
        }

        /// <summary>
        /// Returns one Address per Response/places/Array node, or an empty list when the success
        /// flag is true but no places are present. Throws GeocodingException with the server's
        /// status message, or a generic text, when the flag is false or missing.
        /// </summary>
        public List<Address> ParseAddressFrom(string cloudmadeXML)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities that the
            // response refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(cloudmadeXML);

            if (WasRequestSuccessful(xmlDoc))
            {
                XmlNodeList arrayNodeList = xmlDoc.SelectNodes("Response/places/Array");
                List<Address> foundAddresses = new List<Address>();

                foreach (XmlNode node in arrayNodeList)
                {

                    Address addy = new Address();
                    addy.Country = this.valueOfNode(node, "country");
                    addy.State = this.valueOfNode(node, "state");
                    addy.City = this.valueOfNode(node, "city");
                    // valueOfNode returns null for a missing tag, and string concatenation treats
                    // null as empty, so a place without a street number yields a street with a
                    // leading space, e.g. " Elm".
                    addy.Street = this.valueOfNode(node, "streetNumber") + " " + this.valueOfNode(node, "street");

                    // Missing or unparsable coordinates fall back to -1.
                    addy.Latitude = this.doubleValueOfNode(node, "position/lat", -1);
                    addy.Longitude = this.doubleValueOfNode(node, "position/lon", -1);

                    foundAddresses.Add(addy);
                }

                return foundAddresses;
            }
            else
            {
                string failResponse = GetMessage(xmlDoc);

                if (string.IsNullOrEmpty(failResponse))
                    failResponse = "Search failed, no reason given.";

                throw new GeocodingException(failResponse);
            }
        }

        /// <summary>
        /// Reads the text of the first node matching the relative XPath. A missing node, an empty
        /// element, or text that double.Parse rejects all return defaultValue. Parsing is
        /// culture-invariant, so "51.5" parses the same on any system culture.
        /// </summary>
        private double doubleValueOfNode(XmlNode parent, string nodeTag, double defaultValue)
        {
            XmlNode node = parent.SelectSingleNode(nodeTag);

            if (node != null && node.FirstChild != null)
            {
                try
                {
                    return double.Parse(node.FirstChild.Value, CultureInfo.InvariantCulture);
                }
                catch (Exception ignored) { }
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns the first child's value, which for a simple element is its text, or null when
        /// the element or its content is absent.
        /// </summary>
        private string valueOfNode(XmlNode parent, string nodeTag)
        {
            XmlNode node = parent.SelectSingleNode(nodeTag);
            if (node != null && node.FirstChild != null)
            {
                return node.FirstChild.Value;
            }

            return null;
        }

        /// <summary>
        /// The message text under Response/status, or null when absent; ParseAddressFrom then
        /// substitutes its own text.
        /// </summary>
        private string GetMessage(XmlDocument doc)
        {
            XmlNode statusNode = doc.SelectSingleNode("Response/status");
            return valueOfNode(statusNode, "message");
        }

        /// <summary>
        /// The response counts as successful only when status/success parses to true; a missing or
        /// non-boolean value such as "1" gives false.
        /// </summary>
        private bool WasRequestSuccessful(XmlDocument doc)
        {
            XmlNode statusNode = doc.SelectSingleNode("Response/status");
            return BoolValueOfNode(statusNode, "success", false);
        }

        private bool BoolValueOfNode(XmlNode node, string childNodeName, bool defaultValue)
        {
            XmlNode childNode = node.SelectSingleNode(childNodeName);
            if (childNode != null && childNode.FirstChild != null)
            {
                try
                {
                    // bool.Parse accepts "true" or "false" in any letter case and throws
                    // FormatException on anything else, which the catch turns into defaultValue.
                    return bool.Parse(childNode.FirstChild.Value);
                }
                catch (Exception ignored) { }
            }

            return defaultValue;
        }

        

        #endregion


        #region IReverseGeocoder Members


        /// <summary>
        /// Only the download is wrapped: its failures become GeocodingException with the original
        /// as the inner exception, while parsing errors and GeocodingException from
        /// ParseAddressFrom propagate unchanged. The first parsed address is returned.
        /// </summary>
        public Address LocationToAddress(GeocodeAccuracyHint hint, Location loc)
        {
            string url = BuildURL(loc.Lat, loc.Lon);
            string xml = "";
            try
            {
                xml = Request(url);
            }
            catch (Exception exception)
            {
                throw new GeocodingException("Failed to contact server.", exception);
            }

            List<Address> results = ParseAddressFrom(xml);


            return results[0];
        }

        #endregion
        #region IReverseGeocoder Members

        /// <summary>
        /// Always throws NotSupportedException.
        /// </summary>
        public Location AddressToLocation(Address address)
        {
            throw new NotSupportedException("Forward geocoding is not supported.");
        }

        #endregion
    }
}
