// Stand-in for Tellelin.Esri.Shapefile (the shapefile library is not served): streams the records
// of a .shp and its .dbf through NetTopologySuite.IO.Esri.Shapefile.
using System;
using NetTopologySuite.IO.Esri.Shapefiles.Readers;

namespace Tellelin.Esri
{
    /// <summary>
    /// An open shapefile read one record at a time.
    /// </summary>
    public class Shapefile
    {
        private ShapefileReader reader;
        private int readCount;

        /// <summary>
        /// Opens the .shp and the .dbf of the same name beside it.
        /// </summary>
        public Shapefile(string shpPath)
        {
            reader = NetTopologySuite.IO.Esri.Shapefile.OpenRead(shpPath);
        }

        /// <summary>
        /// Share of the records read so far, from 0 to 1.
        /// </summary>
        public double PercentShapesStreamed
        {
            get { return reader == null || reader.RecordCount == 0 ? 1 : (double)readCount / reader.RecordCount; }
        }

        /// <summary>
        /// The next record, or null after the last one.
        /// </summary>
        public ShapefileRecord NextFeature()
        {
            if (reader == null || !reader.Read())
            {
                return null;
            }
            readCount++;
            object[] values = new object[reader.Fields.Count];
            for (int i = 0; i < values.Length; i++)
            {
                // Empty fields come as DBNull, as a database reader gives them.
                values[i] = reader.Fields[i].Value ?? DBNull.Value;
            }
            return new ShapefileRecord(values, new ShapeRecord(reader.Geometry));
        }

        public void CloseStream()
        {
            if (reader != null)
            {
                reader.Dispose();
                reader = null;
            }
        }
    }
}
