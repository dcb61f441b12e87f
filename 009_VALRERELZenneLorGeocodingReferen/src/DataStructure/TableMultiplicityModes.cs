/*
 * Chooses output tables; OneTablePerState adds the row's state to the base table name.
 */
namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure
{
    public enum TableMultiplicityModes
    {
        SingleTable,
        OneTablePerState,
    }
}
