namespace VALREREL.ZenneLor.Common.Geometries
{
    /// <summary>
    /// The kind of a stored shape, numbered as the shapefile format numbers its shape types.
    /// </summary>
    public enum GeometryType
    {
        Polygon = 5,
    }
}
