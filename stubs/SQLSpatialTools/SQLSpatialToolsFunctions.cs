// Stand-in for SQLSpatialTools.SQLSpatialToolsFunctions of SQL Server Spatial Tools (not served):
// the two geometry to geography conversions callers use, done through NetTopologySuite.
using System.Data.SqlTypes;
using Microsoft.SqlServer.Types;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Utilities;
using NetTopologySuite.IO;

namespace SQLSpatialTools
{
    /// <summary>
    /// Turns planar geometries whose coordinates are longitude/latitude into geographies.
    /// </summary>
    public static class SQLSpatialToolsFunctions
    {
        /// <summary>
        /// The same coordinates read as a geography with the given SRID, unchecked.
        /// </summary>
        public static SqlGeography VacuousGeometryToGeography(SqlGeometry toConvert, int targetSrid)
        {
            return SqlGeography.STGeomFromText(toConvert.STAsText(), targetSrid);
        }

        /// <summary>
        /// The geometry made valid first (self-crossings and wrong ring orders mended), then read
        /// as a geography with the geometry's own SRID.
        /// </summary>
        public static SqlGeography MakeValidGeographyFromGeometry(SqlGeometry geometry)
        {
            Geometry g = new WKTReader().Read(geometry.STAsText().ToSqlString().Value);
            Geometry valid = g.IsValid ? g : GeometryFixer.Fix(g);
            return SqlGeography.STGeomFromText(new SqlChars(valid.AsText()), geometry.STSrid.Value);
        }
    }
}
