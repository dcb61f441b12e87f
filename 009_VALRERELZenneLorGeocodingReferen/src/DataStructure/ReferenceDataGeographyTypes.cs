/*
 * Enumerates eight geography levels, with Unknown as the last value.
 */
namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure
{
    

    public enum ReferenceDataGeographyTypes
    {
        Country,
        State,
        County,
        City,
        Zip,
        Street,
        Parcel,
        Unknown,
    }
}
