// Stand-in for Tellelin.Esri.ShapeRecord (the shapefile library is not served): the shape of one
// record, handed on to SQL Server as a geography.
using System;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Types;
using NetTopologySuite.Geometries;

namespace Tellelin.Esri
{
    /// <summary>
    /// The shape of one shapefile record, in longitude/latitude.
    /// </summary>
    public class ShapeRecord
    {
        private readonly Geometry geometry;

        public ShapeRecord(Geometry geometry)
        {
            this.geometry = geometry;
        }

        /// <summary>
        /// The shape with its parts joined into one geography (SRID 4326); name only labels the
        /// error when the shape is empty.
        /// </summary>
        public SqlGeography ToUnionSqlGeography(string name)
        {
            if (geometry == null || geometry.IsEmpty)
            {
                throw new InvalidOperationException("The shape '" + name + "' is empty.");
            }
            Geometry union = geometry.NumGeometries > 1 ? geometry.Union() : geometry;
            return SqlGeography.STGeomFromText(new SqlChars(union.AsText()), 4326);
        }
    }
}
