/*
 * Lists three address kinds; the importer picks a row class for each.
 */
namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure
{
    
    public enum AddressTypes
    {
        SingleAddress,
        RangeAddressDime,
        RangeAddressNickle,
    }
}
