namespace VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources
{
    /// <summary>
    /// The reference datasets the geocoder can match against.
    /// </summary>
    public enum ReferenceSourceType
    {
        Unknown,
        ParcelGeometries,
        ParcelCentroids,
        BoundarySolutionsParcelCentroids,
        Navteq2008,
        Navteq2012,
        ESRIStreetMapNorthAmerica,
        Census2010TigerLines,
        Census2008TigerLines,
        Census2005TigerLines,
        USPSTigerZipPlus4,
        Census2010ZCTAs,
        Census2000ZCTAs,
        Census2010Places,
        Census2000Places,
        Census2010ConsolidatedCities,
        Census2010CountySubRegions,
        Census2000CountySubRegions,
        Census2000MinorCivilDivisions,
        Census2010Counties,
        Census2000Counties,
        Census2010States,
        Census2008States,
    }
}
