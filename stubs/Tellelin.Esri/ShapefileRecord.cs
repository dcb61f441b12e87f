// Stand-in for Tellelin.Esri.ShapefileRecord (the shapefile library is not served): one record's
// attribute values and shape.
namespace Tellelin.Esri
{
    /// <summary>
    /// One record of a shapefile: the .dbf values in field order and the shape.
    /// </summary>
    public class ShapefileRecord
    {
        public ShapefileRecord(object[] dataArray, ShapeRecord shape)
        {
            DataArray = dataArray;
            Shape = shape;
        }

        public object[] DataArray { get; private set; }

        public ShapeRecord Shape { get; private set; }
    }
}
