using System;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureInterpolationResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;

namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.VALRERELWebGISWebServices
{
    /// <summary>
    /// One answer of the geocoder web service for one reference source: the point, its score,
    /// match type and quality, how the feature was matched and interpolated, the census
    /// geographies of the point, and the matched (M), parsed (P) and feature (F) addresses with
    /// the feature's ids, source and geometry.
    /// Its elements take the XML namespace of the proxy's binding.
    /// </summary>
    [Serializable]
    public class WebServiceGeocodeQueryResult
    {
        public double Version { get; set; }
        public string TransactionId { get; set; }
        public string TimeTaken { get; set; }
        public string ErrorMessage { get; set; }
        public int QueryStatusCodeValue { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double MatchScore { get; set; }
        public string MatchType { get; set; }
        public string MatchedLocationType { get; set; }
        public GeocodeQualityType GeocodeQualityType { get; set; }
        public string FeatureMatchingResultCount { get; set; }
        public FeatureMatchingGeographyType FeatureMatchingGeographyType { get; set; }
        public FeatureMatchingResultType FeatureMatchingResultType { get; set; }
        public string FeatureMatchingResultTypeNotes { get; set; }
        public string FeatureMatchingResultTypeTieBreakingNotes { get; set; }
        public TieHandlingStrategyType TieHandlingStrategyType { get; set; }
        public InterpolationType InterpolationType { get; set; }
        public InterpolationSubType InterpolationSubType { get; set; }
        public string RegionSize { get; set; }
        public string RegionSizeUnits { get; set; }
        public string NAACCRGISCoordinateQualityCode { get; set; }
        public string NAACCRGISCoordinateQualityName { get; set; }
        public string NAACCRGISCoordinateQualityType { get; set; }
        public string NAACCRCensusTractCertaintyCode { get; set; }
        public string NAACCRCensusTractCertaintyName { get; set; }
        public string NAACCRCensusTractCertaintyType { get; set; }

        public CensusYear CensusYear { get; set; }
        public CensusOutputRecord[] CensusRecords { get; set; }
        public string CensusTract { get; set; }
        public string CensusBlockGroup { get; set; }
        public string CensusBlock { get; set; }
        public string CensusMcdFips { get; set; }
        public string CensusCbsaFips { get; set; }
        public string CensusCbsaMicro { get; set; }
        public string CensusMetDivFips { get; set; }
        public string CensusMsaFips { get; set; }
        public string CensusPlaceFips { get; set; }
        public string CensusCountyFips { get; set; }
        public string CensusStateFips { get; set; }

        // The matched address.
        public string MNumber { get; set; }
        public string MNumberFractional { get; set; }
        public string MPreDirectional { get; set; }
        public string MPreQualifier { get; set; }
        public string MPreType { get; set; }
        public string MPreArticle { get; set; }
        public string MName { get; set; }
        public string MPostArticle { get; set; }
        public string MPostQualifier { get; set; }
        public string MPostDirectional { get; set; }
        public string MSuffix { get; set; }
        public string MSuiteType { get; set; }
        public string MSuiteNumber { get; set; }
        public string MCity { get; set; }
        public string MConsolidatedCity { get; set; }
        public string MMinorCivilDivision { get; set; }
        public string MCountySubRegion { get; set; }
        public string MCounty { get; set; }
        public string MState { get; set; }
        public string MPostOfficeBoxType { get; set; }
        public string MPostOfficeBoxNumber { get; set; }
        public string MZip { get; set; }
        public string MZipPlus1 { get; set; }
        public string MZipPlus2 { get; set; }
        public string MZipPlus3 { get; set; }
        public string MZipPlus4 { get; set; }
        public string MZipPlus5 { get; set; }

        // The parsed address.
        public string PNumber { get; set; }
        public string PNumberFractional { get; set; }
        public string PPreDirectional { get; set; }
        public string PPreQualifier { get; set; }
        public string PPreType { get; set; }
        public string PPreArticle { get; set; }
        public string PName { get; set; }
        public string PPostArticle { get; set; }
        public string PPostQualifier { get; set; }
        public string PPostDirectional { get; set; }
        public string PSuffix { get; set; }
        public string PSuiteType { get; set; }
        public string PSuiteNumber { get; set; }
        public string PCity { get; set; }
        public string PConsolidatedCity { get; set; }
        public string PMinorCivilDivision { get; set; }
        public string PCountySubRegion { get; set; }
        public string PCounty { get; set; }
        public string PState { get; set; }
        public string PPostOfficeBoxType { get; set; }
        public string PPostOfficeBoxNumber { get; set; }
        public string PZip { get; set; }
        public string PZipPlus1 { get; set; }
        public string PZipPlus2 { get; set; }
        public string PZipPlus3 { get; set; }
        public string PZipPlus4 { get; set; }
        public string PZipPlus5 { get; set; }

        // The feature's address.
        public string FNumber { get; set; }
        public string FNumberFractional { get; set; }
        public string FPreDirectional { get; set; }
        public string FPreQualifier { get; set; }
        public string FPreType { get; set; }
        public string FPreArticle { get; set; }
        public string FName { get; set; }
        public string FPostArticle { get; set; }
        public string FPostQualifier { get; set; }
        public string FPostDirectional { get; set; }
        public string FSuffix { get; set; }
        public string FSuiteType { get; set; }
        public string FSuiteNumber { get; set; }
        public string FCity { get; set; }
        public string FConsolidatedCity { get; set; }
        public string FMinorCivilDivision { get; set; }
        public string FCountySubRegion { get; set; }
        public string FCounty { get; set; }
        public string FState { get; set; }
        public string FPostOfficeBoxType { get; set; }
        public string FPostOfficeBoxNumber { get; set; }
        public string FZip { get; set; }
        public string FZipPlus1 { get; set; }
        public string FZipPlus2 { get; set; }
        public string FZipPlus3 { get; set; }
        public string FZipPlus4 { get; set; }
        public string FZipPlus5 { get; set; }

        public string FPrimaryIdField { get; set; }
        public string FPrimaryIdValue { get; set; }
        public string FSecondaryIdField { get; set; }
        public string FSecondaryIdValue { get; set; }
        public string FSource { get; set; }
        public string FVintage { get; set; }
        public string FArea { get; set; }
        public string FAreaType { get; set; }
        public int FGeometrySRID { get; set; }
        /// <summary>
        /// The feature's geometry as GML.
        /// </summary>
        public string FGeometry { get; set; }
    }
}
