namespace VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceFeatures
{
    /// <summary>
    /// The shape of a source's features: street segments with address ranges (Nickle, and the
    /// Census TIGER segments), or features with one address such as parcels and areas (Penny).
    /// </summary>
    public enum ReferenceFeatureType
    {
        Unknown,
        Census,
        Nickle,
        Penny,
    }
}
