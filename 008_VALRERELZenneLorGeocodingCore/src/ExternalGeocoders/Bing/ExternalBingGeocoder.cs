using System;
using System.Xml;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.ExternalGeocoderConfigurations;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;

namespace VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Bing
{
    /// <summary>
    /// The client of the Bing Maps REST locations service (XML output): the address's parts as
    /// separate values and the key; the first location's point, entity type and address.
    /// </summary>
    public class ExternalBingGeocoder : AbstractExternalGeocoder
    {
        public const string NamespaceRest = "http://schemas.microsoft.com/search/local/ws/rest/v1";

        public ExternalBingGeocoder()
            : this(null)
        {
        }

        public ExternalBingGeocoder(GeocoderConfiguration geocoderConfiguration)
            : base(geocoderConfiguration)
        {
        }

        protected override string BuildRequestUrl(StreetAddress streetAddress, ExternalGeocoderConfiguration configuration)
        {
            return BuildUrl(configuration.BingUrl, "countryRegion", "US", "adminDistrict", streetAddress.State, "locality", streetAddress.City, "postalCode", streetAddress.ZIP, "addressLine", streetAddress.GetStreetAddressPortionAsString(), "o", "xml", "key", configuration.BingKey);
        }

        /// <summary>
        /// StatusCode other than 200 is an error; no Location no result. Entity type Address is
        /// an address, PopulatedPlace a city, AdminDivision1 a state.
        /// </summary>
        protected override bool ReadResponse(string response, Geocode geocode, double version)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(response);
            XmlNamespaceManager ns = new XmlNamespaceManager(document.NameTable);
            ns.AddNamespace("b", NamespaceRest);

            string status = document.SelectSingleNode("/b:Response/b:StatusCode", ns).InnerText;
            if (status != "200")
            {
                XmlNode description = document.SelectSingleNode("/b:Response/b:StatusDescription", ns);
                throw new Exception("Bing geocoder: " + status + (description != null ? " - " + description.InnerText : ""));
            }

            XmlNodeList locations = document.SelectNodes("/b:Response/b:ResourceSets/b:ResourceSet/b:Resources/b:Location", ns);
            if (locations.Count == 0)
            {
                return false;
            }
            XmlNode location = locations[0];
            geocode.FM_ResultCount = locations.Count;
            SetPoint(geocode, Value(location, "b:Point/b:Latitude", ns), Value(location, "b:Point/b:Longitude", ns));

            string entityType = Value(location, "b:EntityType", ns);
            GeocodeQualityType quality = GeocodeQualityType.Unknown;
            if (entityType == "Address")
            {
                quality = GeocodeQualityType.AddressRangeInterpolation;
            }
            else if (entityType == "PopulatedPlace")
            {
                quality = GeocodeQualityType.CityCentroid;
            }
            else if (entityType == "AdminDivision1")
            {
                quality = GeocodeQualityType.StateCentroid;
            }
            SetQuality(geocode, quality, entityType + " " + Value(location, "b:Confidence", ns));

            SetMatchedAddress(geocode, Value(location, "b:Address/b:AddressLine", ns), Value(location, "b:Address/b:Locality", ns), Value(location, "b:Address/b:AdminDistrict", ns), Value(location, "b:Address/b:PostalCode", ns), version);
            return true;
        }

        private static string Value(XmlNode node, string path, XmlNamespaceManager ns)
        {
            XmlNode child = node.SelectSingleNode(path, ns);
            return child != null ? child.InnerText : "";
        }
    }
}
