namespace VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults
{
    /// <summary>
    /// The kind of geography a source's features are.
    /// </summary>
    public enum FeatureMatchingGeographyType
    {
        Unknown,
        Parcel,
        StreetSegment,
        City,
        State,
    }
}
