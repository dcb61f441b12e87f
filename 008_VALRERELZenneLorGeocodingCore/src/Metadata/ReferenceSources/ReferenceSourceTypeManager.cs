namespace VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources
{
    /// <summary>
    /// The long and short names of the reference source types, as source lists are written in
    /// configurations and output: the long name is the type's own name (e.g. "Census2010TigerLines"),
    /// the short name a code (e.g. "TL10").
    /// </summary>
    public class ReferenceSourceTypeManager
    {
        public string GetReferenceSourceName(ReferenceSourceType referenceSourceType)
        {
            return referenceSourceType.ToString();
        }

        public string GetReferenceSourceShortName(ReferenceSourceType referenceSourceType)
        {
            switch (referenceSourceType)
            {
                case ReferenceSourceType.ParcelGeometries:
                    return "PG";
                case ReferenceSourceType.ParcelCentroids:
                    return "PC";
                case ReferenceSourceType.BoundarySolutionsParcelCentroids:
                    return "BSPC";
                case ReferenceSourceType.Navteq2008:
                    return "NAV08";
                case ReferenceSourceType.Navteq2012:
                    return "NAV12";
                case ReferenceSourceType.ESRIStreetMapNorthAmerica:
                    return "ESRI";
                case ReferenceSourceType.Census2010TigerLines:
                    return "TL10";
                case ReferenceSourceType.Census2008TigerLines:
                    return "TL08";
                case ReferenceSourceType.Census2005TigerLines:
                    return "TL05";
                case ReferenceSourceType.USPSTigerZipPlus4:
                    return "ZIP4";
                case ReferenceSourceType.Census2010ZCTAs:
                    return "ZCTA10";
                case ReferenceSourceType.Census2000ZCTAs:
                    return "ZCTA00";
                case ReferenceSourceType.Census2010Places:
                    return "PL10";
                case ReferenceSourceType.Census2000Places:
                    return "PL00";
                case ReferenceSourceType.Census2010ConsolidatedCities:
                    return "CC10";
                case ReferenceSourceType.Census2010CountySubRegions:
                    return "CSR10";
                case ReferenceSourceType.Census2000CountySubRegions:
                    return "CSR00";
                case ReferenceSourceType.Census2000MinorCivilDivisions:
                    return "MCD00";
                case ReferenceSourceType.Census2010Counties:
                    return "CO10";
                case ReferenceSourceType.Census2000Counties:
                    return "CO00";
                case ReferenceSourceType.Census2010States:
                    return "ST10";
                case ReferenceSourceType.Census2008States:
                    return "ST08";
                default:
                    return "UNKNOWN";
            }
        }
    }
}
