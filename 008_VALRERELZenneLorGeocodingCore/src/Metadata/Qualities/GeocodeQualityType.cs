namespace VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities
{
    /// <summary>
    /// What kind of point a geocode is: interpolated along a street, or the centroid of a parcel,
    /// city or state.
    /// </summary>
    public enum GeocodeQualityType
    {
        Unknown,
        ExactParcelCentroid,
        ExactParcelCentroidPoint,
        AddressRangeInterpolation,
        CityCentroid,
        StateCentroid,
    }
}
