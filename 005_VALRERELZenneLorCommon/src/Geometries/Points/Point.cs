using VALREREL.ZenneLor.Common.Geographics.Units;

namespace VALREREL.ZenneLor.Common.Geometries.Points
{
    /// <summary>
    /// A point; X is the longitude and Y the latitude for geographic points.
    /// </summary>
    public class Point : Geometry
    {
        public double X { get; set; }
        public double Y { get; set; }
        public LinearUnitTypes Units { get; set; }

        public Point()
        {
        }

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
