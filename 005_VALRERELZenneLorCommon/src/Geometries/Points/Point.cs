using VALREREL.ZenneLor.Common.Geographics.Units;

namespace VALREREL.ZenneLor.Common.Geometries.Points
{
    /// <summary>
    /// A point; X is the longitude and Y the latitude for geographic points.
    /// </summary>
    public class Point : Geometry
    {
        public int Id { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public LinearUnitTypes Units { get; set; }

        public Point()
        {
        }

        /// <summary>
        /// A point at known coordinates, which makes it valid.
        /// </summary>
        public Point(double x, double y)
        {
            X = x;
            Y = y;
            Valid = true;
        }
    }
}
