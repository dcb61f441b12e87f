/*
 * Enumerates three input source modes for an import configuration.
 */
namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure
{
    public enum InputSourceModes
    {
        OneShapefile,
        MultipleShapefiles,
        OneDatabaseTable,
    }
}
