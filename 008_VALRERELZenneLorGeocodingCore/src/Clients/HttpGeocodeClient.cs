using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Microsoft.SqlServer.Types;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census.OutputData.CensusRecords;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
using VALREREL.ZenneLor.Common.Databases.Runners.Options;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using VALREREL.ZenneLor.Geocoding.Core.OutputData.WebServices;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures.Implementations;

namespace VALREREL.ZenneLor.Geocoding.Core.Clients
{
    /// <summary>
    /// Geocodes through the plain HTTP form of the geocoder web service at the configuration's
    /// ServerConfiguration.ApiHttpUrl: a GET whose query string carries the parameters of the
    /// service's GeocodeAddressParsedAdvanced operation under the same names, answered by the
    /// same result set as XML without the SOAP envelope.
    /// </summary>
    public static class HttpGeocodeClient
    {
        public const string ClientName = "HttpGeocodeClient";

        #region Geocoding

        /// <summary>
        /// Sends the query's parsed address with the options of its configuration and returns
        /// the service's answers as geocodes.
        /// </summary>
        public static GeocodeResultSet Geocode(GeocodingQuery geocodingQuery)
        {
            DateTime start = DateTime.Now;
            string url = BuildRequestUrl(geocodingQuery.StreetAddress, geocodingQuery.BaseOptions);

            string response;
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                response = client.DownloadString(url);
            }

            GeocodeResultSet ret = ReadResultSet(response);
            foreach (Geocode geocode in ret.GeocodeCollection.Geocodes)
            {
                geocode.InputAddress = geocodingQuery.StreetAddress;
                geocode.GeocoderName = ClientName;
                ret.TransactionId = geocode.TransactionId;
            }
            ret.GeocoderName = ClientName;
            ret.TimeTaken = DateTime.Now - start;
            return ret;
        }

        /// <summary>
        /// Geocodes one batch record (a StreetAddress) with the batch's options (BaseOptions)
        /// and marks its answers with the record id.
        /// </summary>
        public static GeocodeResultSet ProcessRecord(object recordId, object record, BatchDatabaseOptions options)
        {
            GeocodeResultSet ret = Geocode(new GeocodingQuery((StreetAddress)record, (BaseOptions)options));
            ret.RecordId = Convert.ToString(recordId, CultureInfo.InvariantCulture);
            foreach (Geocode geocode in ret.GeocodeCollection.Geocodes)
            {
                geocode.RecordId = ret.RecordId;
            }
            return ret;
        }

        /// <summary>
        /// The request's address: ApiHttpUrl followed by the operation's parameters. The ZIP is
        /// sent as ZIP-ZIPPlus4 when there is a ZIP+4.
        /// </summary>
        public static string BuildRequestUrl(StreetAddress address, BaseOptions options)
        {
            GeocoderConfiguration cfg = options.GeocoderConfiguration;
            string zip = String.IsNullOrEmpty(address.ZIPPlus4) ? address.ZIP : address.ZIP + "-" + address.ZIPPlus4;

            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>
            {
                Pair("number", address.Number),
                Pair("numberFractional", address.NumberFractional),
                Pair("preDirectional", address.PreDirectional),
                Pair("preQualifier", address.PreQualifier),
                Pair("preType", address.PreType),
                Pair("preArticle", address.PreArticle),
                Pair("name", address.StreetName),
                Pair("suffix", address.Suffix),
                Pair("postArticle", address.PostArticle),
                Pair("postQualifier", address.PostQualifier),
                Pair("postDirectional", address.PostDirectional),
                Pair("suiteType", address.SuiteType),
                Pair("suiteNumber", address.SuiteNumber),
                Pair("city", address.City),
                Pair("state", address.State),
                Pair("zip", zip),
                Pair("shouldUseRelaxation", cfg.FeatureMatchingConfiguration.ShouldUseAttributeRelaxation),
                Pair("shouldUseSubstring", cfg.FeatureMatchingConfiguration.ShouldUseSubstringMatching),
                Pair("shouldUseSoundex", cfg.FeatureMatchingConfiguration.ShouldUseSoundex),
                Pair("shouldUseUncertaintyHierarchy", cfg.OutputHierarchyConfiguration.ShouldUseUncertaintyMethodSingleFeatureArea),
                Pair("relaxableAttributes", cfg.FeatureMatchingConfiguration.GetRelaxedAttributesAsCSV()),
                Pair("soundexAttributes", cfg.FeatureMatchingConfiguration.GetSoundexAttributesAsCSV()),
                Pair("referenceSources", cfg.ReferenceDatasetConfiguration.GetReferenceSourcesShortString()),
                Pair("apiKey", cfg.ServerConfiguration.ApiKey),
                Pair("version", cfg.Version.ToString(CultureInfo.InvariantCulture)),
                Pair("shouldCalculateCensus", options.ShouldOutputCensusFields),
                Pair("censusYear", cfg.CensusConfiguration.CensusYearConfiguration.CensusYear.ToString()),
                Pair("shouldReturnReferenceGeometry", options.ShouldOutputReferenceFeatureGeometry),
                Pair("shouldNotStoreTransactionDetails", cfg.ServerConfiguration.ShouldNotStoreTransactionDetails),
            };

            string url = cfg.ServerConfiguration.ApiHttpUrl;
            return url + (url.Contains("?") ? "&" : "?") + String.Join("&", parameters.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value ?? "")));
        }

        private static KeyValuePair<string, string> Pair(string name, string value)
        {
            return new KeyValuePair<string, string>(name, value);
        }

        private static KeyValuePair<string, string> Pair(string name, bool value)
        {
            return new KeyValuePair<string, string>(name, value ? "true" : "false");
        }

        #endregion

        #region Reading the answer

        /// <summary>
        /// The geocodes of a result set as the service's XML gives it: one per
        /// WebServiceGeocodeQueryResult, with its census records.
        /// </summary>
        public static GeocodeResultSet ReadResultSet(string xml)
        {
            XmlSerializer resultSerializer = new XmlSerializer(typeof(WebServiceGeocodeQueryResult));
            XmlSerializer censusSerializer = new XmlSerializer(typeof(CensusOutputRecord));

            GeocodeResultSet ret = new GeocodeResultSet();
            XDocument document = XDocument.Parse(xml);
            foreach (XElement resultElement in document.Descendants("WebServiceGeocodeQueryResult"))
            {
                WebServiceGeocodeQueryResult result = (WebServiceGeocodeQueryResult)resultSerializer.Deserialize(resultElement.CreateReader());
                Geocode geocode = ConvertToGeocode(result);

                XElement censusRecords = resultElement.Element("CensusRecords");
                if (censusRecords != null)
                {
                    geocode.SetCensusRecords(censusRecords.Elements("CensusOutputRecord").Select(e => (CensusOutputRecord)censusSerializer.Deserialize(e.CreateReader())).ToList());
                }
                ret.AddGeocode(geocode);
            }
            return ret;
        }

        /// <summary>
        /// One answer as a geocode: valid when the service reports a match; the point is
        /// (longitude, latitude); the feature's GML, when sent, becomes its geometry.
        /// </summary>
        public static Geocode ConvertToGeocode(WebServiceGeocodeQueryResult result)
        {
            Geocode geocode = new Geocode(result.Version);
            geocode.TransactionId = result.TransactionId;
            geocode.SetQueryStatusCode(result.QueryStatusCodeValue);
            geocode.Valid = geocode.QueryStatusCodes == QueryStatusCodes.MATCH;
            geocode.Attempted = true;
            geocode.ErrorMessage = result.ErrorMessage;
            geocode.ExceptionOccurred = !String.IsNullOrEmpty(result.ErrorMessage);
            geocode.Geometry = new Point(result.Longitude, result.Latitude);
            geocode.MatchScore = result.MatchScore;
            geocode.SetMatchType(result.MatchType);
            geocode.SetMatchedLocationType(result.MatchedLocationType);
            geocode.GeocodeQualityType = result.GeocodeQualityType;
            geocode.NAACCRGISCoordinateQualityCode = result.NAACCRGISCoordinateQualityCode;
            geocode.NAACCRGISCoordinateQualityName = result.NAACCRGISCoordinateQualityName;
            geocode.NAACCRGISCoordinateQualityType = result.NAACCRGISCoordinateQualityType;
            geocode.NAACCRCensusTractCertaintyCode = result.NAACCRCensusTractCertaintyCode;
            geocode.NAACCRCensusTractCertaintyName = result.NAACCRCensusTractCertaintyName;
            geocode.NAACCRCensusTractCertaintyType = result.NAACCRCensusTractCertaintyType;
            int count;
            if (Int32.TryParse(result.FeatureMatchingResultCount, out count))
            {
                geocode.FM_ResultCount = count;
            }
            geocode.FM_GeographyType = result.FeatureMatchingGeographyType;
            geocode.FM_ResultType = result.FeatureMatchingResultType;
            geocode.FM_Notes = result.FeatureMatchingResultTypeNotes;
            geocode.FM_TieNotes = result.FeatureMatchingResultTypeTieBreakingNotes;
            geocode.FM_TieStrategy = result.TieHandlingStrategyType;
            geocode.InterpolationType = result.InterpolationType;
            geocode.InterpolationSubType = result.InterpolationSubType;
            geocode.RegionSize = result.RegionSize;
            geocode.RegionSizeUnits = result.RegionSizeUnits;
            double seconds;
            if (Double.TryParse(result.TimeTaken, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                geocode.TimeTaken = TimeSpan.FromSeconds(seconds);
                geocode.TotalTimeTaken = geocode.TimeTaken;
            }

            geocode.CensusStateFips = result.CensusStateFips;
            geocode.CensusCountyFips = result.CensusCountyFips;
            geocode.CensusTract = result.CensusTract;
            geocode.CensusBlockGroup = result.CensusBlockGroup;
            geocode.CensusBlock = result.CensusBlock;
            geocode.CensusPlaceFips = result.CensusPlaceFips;
            geocode.CensusMcdFips = result.CensusMcdFips;
            geocode.CensusMsaFips = result.CensusMsaFips;
            geocode.CensusMetDivFips = result.CensusMetDivFips;
            geocode.CensusCbsaFips = result.CensusCbsaFips;
            geocode.CensusCbsaMicro = result.CensusCbsaMicro;

            geocode.MatchedAddress = new RelaxableStreetAddress();
            geocode.MatchedAddress.Number = result.MNumber;
            geocode.MatchedAddress.NumberFractional = result.MNumberFractional;
            geocode.MatchedAddress.PreDirectional = result.MPreDirectional;
            geocode.MatchedAddress.PreQualifier = result.MPreQualifier;
            geocode.MatchedAddress.PreType = result.MPreType;
            geocode.MatchedAddress.PreArticle = result.MPreArticle;
            geocode.MatchedAddress.StreetName = result.MName;
            geocode.MatchedAddress.PostArticle = result.MPostArticle;
            geocode.MatchedAddress.PostQualifier = result.MPostQualifier;
            geocode.MatchedAddress.PostDirectional = result.MPostDirectional;
            geocode.MatchedAddress.Suffix = result.MSuffix;
            geocode.MatchedAddress.SuiteType = result.MSuiteType;
            geocode.MatchedAddress.SuiteNumber = result.MSuiteNumber;
            geocode.MatchedAddress.City = result.MCity;
            geocode.MatchedAddress.ConsolidatedCity = result.MConsolidatedCity;
            geocode.MatchedAddress.MinorCivilDivision = result.MMinorCivilDivision;
            geocode.MatchedAddress.CountySubregion = result.MCountySubRegion;
            geocode.MatchedAddress.County = result.MCounty;
            geocode.MatchedAddress.State = result.MState;
            geocode.MatchedAddress.PostOfficeBoxType = result.MPostOfficeBoxType;
            geocode.MatchedAddress.PostOfficeBoxNumber = result.MPostOfficeBoxNumber;
            geocode.MatchedAddress.ZIP = result.MZip;
            geocode.MatchedAddress.ZIPPlus1 = result.MZipPlus1;
            geocode.MatchedAddress.ZIPPlus2 = result.MZipPlus2;
            geocode.MatchedAddress.ZIPPlus3 = result.MZipPlus3;
            geocode.MatchedAddress.ZIPPlus4 = result.MZipPlus4;
            geocode.MatchedAddress.ZIPPlus5 = result.MZipPlus5;
            geocode.ParsedAddress = new StreetAddress();
            geocode.ParsedAddress.Number = result.PNumber;
            geocode.ParsedAddress.NumberFractional = result.PNumberFractional;
            geocode.ParsedAddress.PreDirectional = result.PPreDirectional;
            geocode.ParsedAddress.PreQualifier = result.PPreQualifier;
            geocode.ParsedAddress.PreType = result.PPreType;
            geocode.ParsedAddress.PreArticle = result.PPreArticle;
            geocode.ParsedAddress.StreetName = result.PName;
            geocode.ParsedAddress.PostArticle = result.PPostArticle;
            geocode.ParsedAddress.PostQualifier = result.PPostQualifier;
            geocode.ParsedAddress.PostDirectional = result.PPostDirectional;
            geocode.ParsedAddress.Suffix = result.PSuffix;
            geocode.ParsedAddress.SuiteType = result.PSuiteType;
            geocode.ParsedAddress.SuiteNumber = result.PSuiteNumber;
            geocode.ParsedAddress.City = result.PCity;
            geocode.ParsedAddress.ConsolidatedCity = result.PConsolidatedCity;
            geocode.ParsedAddress.MinorCivilDivision = result.PMinorCivilDivision;
            geocode.ParsedAddress.CountySubregion = result.PCountySubRegion;
            geocode.ParsedAddress.County = result.PCounty;
            geocode.ParsedAddress.State = result.PState;
            geocode.ParsedAddress.PostOfficeBoxType = result.PPostOfficeBoxType;
            geocode.ParsedAddress.PostOfficeBoxNumber = result.PPostOfficeBoxNumber;
            geocode.ParsedAddress.ZIP = result.PZip;
            geocode.ParsedAddress.ZIPPlus1 = result.PZipPlus1;
            geocode.ParsedAddress.ZIPPlus2 = result.PZipPlus2;
            geocode.ParsedAddress.ZIPPlus3 = result.PZipPlus3;
            geocode.ParsedAddress.ZIPPlus4 = result.PZipPlus4;
            geocode.ParsedAddress.ZIPPlus5 = result.PZipPlus5;
            geocode.MatchedFeatureAddress = new StreetAddress();
            geocode.MatchedFeatureAddress.Number = result.FNumber;
            geocode.MatchedFeatureAddress.NumberFractional = result.FNumberFractional;
            geocode.MatchedFeatureAddress.PreDirectional = result.FPreDirectional;
            geocode.MatchedFeatureAddress.PreQualifier = result.FPreQualifier;
            geocode.MatchedFeatureAddress.PreType = result.FPreType;
            geocode.MatchedFeatureAddress.PreArticle = result.FPreArticle;
            geocode.MatchedFeatureAddress.StreetName = result.FName;
            geocode.MatchedFeatureAddress.PostArticle = result.FPostArticle;
            geocode.MatchedFeatureAddress.PostQualifier = result.FPostQualifier;
            geocode.MatchedFeatureAddress.PostDirectional = result.FPostDirectional;
            geocode.MatchedFeatureAddress.Suffix = result.FSuffix;
            geocode.MatchedFeatureAddress.SuiteType = result.FSuiteType;
            geocode.MatchedFeatureAddress.SuiteNumber = result.FSuiteNumber;
            geocode.MatchedFeatureAddress.City = result.FCity;
            geocode.MatchedFeatureAddress.ConsolidatedCity = result.FConsolidatedCity;
            geocode.MatchedFeatureAddress.MinorCivilDivision = result.FMinorCivilDivision;
            geocode.MatchedFeatureAddress.CountySubregion = result.FCountySubRegion;
            geocode.MatchedFeatureAddress.County = result.FCounty;
            geocode.MatchedFeatureAddress.State = result.FState;
            geocode.MatchedFeatureAddress.PostOfficeBoxType = result.FPostOfficeBoxType;
            geocode.MatchedFeatureAddress.PostOfficeBoxNumber = result.FPostOfficeBoxNumber;
            geocode.MatchedFeatureAddress.ZIP = result.FZip;
            geocode.MatchedFeatureAddress.ZIPPlus1 = result.FZipPlus1;
            geocode.MatchedFeatureAddress.ZIPPlus2 = result.FZipPlus2;
            geocode.MatchedFeatureAddress.ZIPPlus3 = result.FZipPlus3;
            geocode.MatchedFeatureAddress.ZIPPlus4 = result.FZipPlus4;
            geocode.MatchedFeatureAddress.ZIPPlus5 = result.FZipPlus5;

            geocode.SourceType = result.FSource;
            geocode.SourceVintage = result.FVintage;
            geocode.MatchedFeature.PrimaryIdField = result.FPrimaryIdField;
            geocode.MatchedFeature.PrimaryIdValue = result.FPrimaryIdValue;
            geocode.MatchedFeature.SecondaryIdField = result.FSecondaryIdField;
            geocode.MatchedFeature.SecondaryIdValue = result.FSecondaryIdValue;
            geocode.MatchedFeature.MatchedFeatureAddress = geocode.MatchedFeatureAddress;
            geocode.MatchedFeature.MatchedAddress = geocode.MatchedAddress;

            NickleStreet feature = new NickleStreet();
            geocode.MatchedFeature.MatchedReferenceFeature = new NickleReferenceFeature { StreetAddressableGeographicFeature = feature };
            double area;
            if (Double.TryParse(result.FArea, NumberStyles.Float, CultureInfo.InvariantCulture, out area))
            {
                feature.Geometry.Area = area;
                geocode.GeocodedError.ErrorBounds = area;
            }
            if (result.FGeometrySRID > 0)
            {
                feature.Geometry.SRID = result.FGeometrySRID;
            }
            if (!String.IsNullOrEmpty(result.FGeometry))
            {
                try
                {
                    feature.Geometry.SqlGeometry = SqlGeometry.GeomFromGml(new SqlXml(XmlReader.Create(new StringReader(result.FGeometry))), feature.Geometry.SRID);
                }
                catch (Exception e)
                {
                    feature.Geometry.Error = e.Message;
                }
            }
            return geocode;
        }

        #endregion
    }
}
