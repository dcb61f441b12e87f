using System;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Types;
using VALREREL.ZenneLor.Common.Geographics.Units;

namespace VALREREL.ZenneLor.Common.Geometries
{
    /// <summary>
    /// Base of the shapes features carry: the shape as read from the database, its area and the
    /// units of both.
    /// </summary>
    public abstract class Geometry
    {
        public SqlGeography SqlGeography { get; set; }
        public SqlGeometry SqlGeometry { get; set; }
        public int SRID { get; set; }

        public double Area { get; set; }
        public LinearUnitTypes AreaUnits { get; set; }
        public Unit CoordinateUnits { get; set; }

        /// <summary>
        /// The centre as { x, y } (longitude, latitude for geographic shapes); null when unknown.
        /// </summary>
        public virtual double[] Centroid { get; set; }

        public bool Valid { get; set; }
        public string Error { get; set; }

        /// <summary>
        /// The shape as a SQL Server geography of the given SRID (x is the longitude).
        /// </summary>
        public SqlGeography ToSqlGeography(int srid)
        {
            return SqlGeography.STGeomFromText(new SqlChars(ToWellKnownText()), srid);
        }

        /// <summary>
        /// The shape as a SQL Server geometry of the given SRID.
        /// </summary>
        public SqlGeometry ToSqlGeometry(int srid)
        {
            return SqlGeometry.STGeomFromText(new SqlChars(ToWellKnownText()), srid);
        }

        /// <summary>
        /// The shape as well-known text, x before y; shapes that have no such form throw.
        /// </summary>
        public virtual string ToWellKnownText()
        {
            throw new NotSupportedException(GetType().Name + " has no well-known text form");
        }
    }
}
