using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Census.OutputData.CensusRecords;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
using VALREREL.ZenneLor.Common.Geometries;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureInterpolationResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;

namespace VALREREL.ZenneLor.Geocoding.Core.OutputData
{
    /// <summary>
    /// The output of one attempt to geocode an address with one reference source: the point, how
    /// good it is and how it was found, the addresses involved (as input, as parsed, as matched
    /// and as the feature has it), the matched feature, and the census geographies of the point.
    /// </summary>
    public class Geocode
    {
        #region Properties

        public double Version { get; set; }
        public string RecordId { get; set; }
        public string TransactionId { get; set; }
        public string GeocoderName { get; set; }

        /// <summary>
        /// Valid: a point was found; Attempted: the source was asked.
        /// </summary>
        public bool Valid { get; set; }
        public bool Attempted { get; set; }
        public QueryStatusCodes QueryStatusCodes { get; set; }

        public Point Geometry { get; set; }
        public double Latitude { get { return Geometry != null ? Geometry.Y : 0; } }
        public double Longitude { get { return Geometry != null ? Geometry.X : 0; } }
        public GeocodedError GeocodedError { get; set; }
        public string RegionSize { get; set; }
        public string RegionSizeUnits { get; set; }

        public double MatchScore { get; set; }
        public string MatchType { get; set; }
        public string MatchedLocationType { get; set; }
        public GeocodeQualityType GeocodeQualityType { get; set; }
        public string Quality { get { return GeocodeQualityType.ToString(); } }
        public string NAACCRGISCoordinateQualityCode { get; set; }
        public string NAACCRGISCoordinateQualityName { get; set; }
        public string NAACCRGISCoordinateQualityType { get; set; }

        public FeatureMatchingResultType FM_ResultType { get; set; }
        public int FM_ResultCount { get; set; }
        public FeatureMatchingGeographyType FM_GeographyType { get; set; }
        public string FM_Notes { get; set; }
        public TieHandlingStrategyType FM_TieStrategy { get; set; }
        public string FM_TieNotes { get; set; }
        public FeatureMatchingSelectionMethod FM_SelectionMethod { get; set; }
        public string FM_SelectionNotes { get; set; }
        public InterpolationType InterpolationType { get; set; }
        public InterpolationSubType InterpolationSubType { get; set; }

        public string SourceType { get; set; }
        public string SourceVintage { get; set; }

        public StreetAddress InputAddress { get; set; }
        public StreetAddress ParsedAddress { get; set; }
        public RelaxableStreetAddress MatchedAddress { get; set; }
        public StreetAddress MatchedFeatureAddress { get; set; }
        public MatchedFeature MatchedFeature { get; set; }

        public CensusYear CensusYear { get; set; }
        public List<CensusOutputRecord> CensusRecords { get; set; }
        public string CensusStateFips { get; set; }
        public string CensusCountyFips { get; set; }
        public string CensusTract { get; set; }
        public string CensusBlockGroup { get; set; }
        public string CensusBlock { get; set; }
        public string CensusPlaceFips { get; set; }
        public string CensusMcdFips { get; set; }
        public string CensusMsaFips { get; set; }
        public string CensusMetDivFips { get; set; }
        public string CensusCbsaFips { get; set; }
        public string CensusCbsaMicro { get; set; }
        public string NAACCRCensusTractCertaintyCode { get; set; }
        public string NAACCRCensusTractCertaintyName { get; set; }
        public string NAACCRCensusTractCertaintyType { get; set; }

        public TimeSpan TimeTaken { get; set; }
        public TimeSpan TotalTimeTaken { get; set; }
        public string ErrorMessage { get; set; }
        [XmlIgnore]
        public Exception Exception { get; set; }
        public bool ExceptionOccurred { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// An empty geocode of the given rules version: not valid, not attempted, with an unknown
        /// error radius and empty addresses, so readers need no null checks.
        /// </summary>
        public Geocode(double version)
        {
            Version = version;
            GeocodedError = new GeocodedError();
            InputAddress = new StreetAddress();
            ParsedAddress = new StreetAddress();
            MatchedAddress = new RelaxableStreetAddress();
            MatchedFeatureAddress = new StreetAddress();
            MatchedFeature = new MatchedFeature();
        }

        #endregion

        #region Setters of the remote services' values

        public void SetMatchType(string matchType)
        {
            MatchType = matchType;
        }

        public void SetMatchedLocationType(string matchedLocationType)
        {
            MatchedLocationType = matchedLocationType;
        }

        public void SetQueryStatusCode(int queryStatusCode)
        {
            QueryStatusCodes = Enum.IsDefined(typeof(QueryStatusCodes), queryStatusCode) ? (QueryStatusCodes)queryStatusCode : QueryStatusCodes.Unknown;
        }

        /// <summary>
        /// Copies the first census record into the flat census fields and the year.
        /// </summary>
        public void SetCensusRecords(List<CensusOutputRecord> censusRecords)
        {
            CensusRecords = censusRecords;
            if (censusRecords != null && censusRecords.Count > 0)
            {
                CensusOutputRecord record = censusRecords[0];
                CensusYear = record.CensusYear;
                CensusStateFips = record.CensusStateFips;
                CensusCountyFips = record.CensusCountyFips;
                CensusTract = record.CensusTract;
                CensusBlockGroup = record.CensusBlockGroup;
                CensusBlock = record.CensusBlock;
                CensusPlaceFips = record.CensusPlaceFips;
                CensusMcdFips = record.CensusMcdFips;
                CensusMsaFips = record.CensusMsaFips;
                CensusMetDivFips = record.CensusMetDivFips;
                CensusCbsaFips = record.CensusCbsaFips;
                CensusCbsaMicro = record.CensusCbsaMicro;
            }
        }

        #endregion

        #region Verbose text output, version 3.01

        /// <summary>
        /// The column names of the verbose text form, joined by the separator: the geocode, the
        /// matched, parsed and feature addresses (prefixes M, P and F), the feature's ids, source,
        /// area and, with ShouldOutputReferenceFeatureGeometry, its geometry, and with
        /// ShouldOutputCensusFields the census geographies.
        /// </summary>
        public static string AsHeaderStringVerbose_V03_01(string separator, double version, BatchOptions options)
        {
            return Join(separator, new Geocode(version).GetVerboseFields(options), true);
        }

        /// <summary>
        /// This geocode's values in the columns of AsHeaderStringVerbose_V03_01; a value holding
        /// the separator, a quote or a line break is quoted.
        /// </summary>
        public string AsStringVerbose_V03_01(string separator, double version, BatchOptions options)
        {
            return Join(separator, GetVerboseFields(options), false);
        }

        private static string Join(string separator, List<KeyValuePair<string, string>> fields, bool names)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < fields.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(separator);
                }
                string value = (names ? fields[i].Key : fields[i].Value) ?? "";
                if (value.Contains(separator) || value.Contains("\"") || value.Contains("\n") || value.Contains("\r"))
                {
                    value = "\"" + value.Replace("\"", "\"\"") + "\"";
                }
                sb.Append(value);
            }
            return sb.ToString();
        }

        private List<KeyValuePair<string, string>> GetVerboseFields(BatchOptions options)
        {
            List<KeyValuePair<string, string>> ret = new List<KeyValuePair<string, string>>();
            Add(ret, "RecordId", RecordId);
            Add(ret, "TransactionId", TransactionId);
            Add(ret, "Version", Text(Version));
            Add(ret, "QueryStatusCode", ((int)QueryStatusCodes).ToString(CultureInfo.InvariantCulture));
            Add(ret, "Latitude", Text(Latitude));
            Add(ret, "Longitude", Text(Longitude));
            Add(ret, "MatchScore", Text(MatchScore));
            Add(ret, "MatchType", MatchType);
            Add(ret, "MatchedLocationType", MatchedLocationType);
            Add(ret, "GeocodeQualityType", GeocodeQualityType.ToString());
            Add(ret, "NAACCRGISCoordinateQualityCode", NAACCRGISCoordinateQualityCode);
            Add(ret, "NAACCRGISCoordinateQualityType", NAACCRGISCoordinateQualityType);
            Add(ret, "FeatureMatchingResultType", FM_ResultType.ToString());
            Add(ret, "FeatureMatchingResultCount", FM_ResultCount.ToString(CultureInfo.InvariantCulture));
            Add(ret, "FeatureMatchingGeographyType", FM_GeographyType.ToString());
            Add(ret, "FeatureMatchingResultTypeNotes", FM_Notes);
            Add(ret, "TieHandlingStrategyType", FM_TieStrategy.ToString());
            Add(ret, "FeatureMatchingResultTypeTieBreakingNotes", FM_TieNotes);
            Add(ret, "FeatureMatchingSelectionMethod", FM_SelectionMethod.ToString());
            Add(ret, "FeatureMatchingSelectionMethodNotes", FM_SelectionNotes);
            Add(ret, "InterpolationType", InterpolationType.ToString());
            Add(ret, "InterpolationSubType", InterpolationSubType.ToString());
            Add(ret, "RegionSize", Text(GeocodedError.ErrorBounds));
            Add(ret, "RegionSizeUnits", GeocodedError.ErrorBoundsUnit.ToString());
            Add(ret, "TimeTaken", Text(TimeTaken.TotalMilliseconds));
            Add(ret, "ErrorMessage", ErrorMessage);

            AddAddress(ret, "M", MatchedAddress);
            AddAddress(ret, "P", ParsedAddress);
            AddAddress(ret, "F", MatchedFeatureAddress);

            MatchedFeature feature = MatchedFeature ?? new MatchedFeature();
            Add(ret, "FPrimaryIdField", feature.PrimaryIdField);
            Add(ret, "FPrimaryIdValue", feature.PrimaryIdValue);
            Add(ret, "FSecondaryIdField", feature.SecondaryIdField);
            Add(ret, "FSecondaryIdValue", feature.SecondaryIdValue);
            Add(ret, "FSource", SourceType);
            Add(ret, "FVintage", SourceVintage);

            Geometry geometry = null;
            if (feature.MatchedReferenceFeature != null && feature.MatchedReferenceFeature.StreetAddressableGeographicFeature != null)
            {
                geometry = feature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry;
            }
            Add(ret, "FArea", geometry != null ? Text(geometry.Area) : "");
            Add(ret, "FAreaType", geometry != null ? geometry.AreaUnits.ToString() : "");

            if (options != null && options.ShouldOutputReferenceFeatureGeometry)
            {
                bool hasGeometry = geometry != null && geometry.SqlGeometry != null && !geometry.SqlGeometry.IsNull;
                Add(ret, "FGeometrySRID", hasGeometry ? geometry.SRID.ToString(CultureInfo.InvariantCulture) : "");
                Add(ret, "FGeometry", hasGeometry ? geometry.SqlGeometry.AsGml().Value : "");
            }

            if (options != null && options.ShouldOutputCensusFields)
            {
                Add(ret, "CensusYear", CensusRecords != null ? CensusYear.ToString() : "");
                Add(ret, "NAACCRCensusTractCertaintyCode", NAACCRCensusTractCertaintyCode);
                Add(ret, "NAACCRCensusTractCertaintyType", NAACCRCensusTractCertaintyType);
                Add(ret, "CensusStateFips", CensusStateFips);
                Add(ret, "CensusCountyFips", CensusCountyFips);
                Add(ret, "CensusTract", CensusTract);
                Add(ret, "CensusBlockGroup", CensusBlockGroup);
                Add(ret, "CensusBlock", CensusBlock);
                Add(ret, "CensusPlaceFips", CensusPlaceFips);
                Add(ret, "CensusMcdFips", CensusMcdFips);
                Add(ret, "CensusMsaFips", CensusMsaFips);
                Add(ret, "CensusCbsaFips", CensusCbsaFips);
                Add(ret, "CensusCbsaMicro", CensusCbsaMicro);
                Add(ret, "CensusMetDivFips", CensusMetDivFips);
            }
            return ret;
        }

        private static void AddAddress(List<KeyValuePair<string, string>> fields, string prefix, StreetAddress a)
        {
            a = a ?? new StreetAddress();
            Add(fields, prefix + "Number", a.Number);
            Add(fields, prefix + "NumberFractional", a.NumberFractional);
            Add(fields, prefix + "PreDirectional", a.PreDirectional);
            Add(fields, prefix + "PreQualifier", a.PreQualifier);
            Add(fields, prefix + "PreType", a.PreType);
            Add(fields, prefix + "PreArticle", a.PreArticle);
            Add(fields, prefix + "Name", a.StreetName);
            Add(fields, prefix + "PostArticle", a.PostArticle);
            Add(fields, prefix + "PostQualifier", a.PostQualifier);
            Add(fields, prefix + "Suffix", a.Suffix);
            Add(fields, prefix + "PostDirectional", a.PostDirectional);
            Add(fields, prefix + "SuiteType", a.SuiteType);
            Add(fields, prefix + "SuiteNumber", a.SuiteNumber);
            Add(fields, prefix + "City", a.City);
            Add(fields, prefix + "ConsolidatedCity", a.ConsolidatedCity);
            Add(fields, prefix + "MinorCivilDivision", a.MinorCivilDivision);
            Add(fields, prefix + "CountySubRegion", a.CountySubregion);
            Add(fields, prefix + "County", a.County);
            Add(fields, prefix + "State", a.State);
            Add(fields, prefix + "Zip", a.ZIP);
            Add(fields, prefix + "ZipPlus4", a.ZIPPlus4);
        }

        private static void Add(List<KeyValuePair<string, string>> fields, string name, string value)
        {
            fields.Add(new KeyValuePair<string, string>(name, value));
        }

        private static string Text(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
