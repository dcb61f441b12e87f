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
    }
}
