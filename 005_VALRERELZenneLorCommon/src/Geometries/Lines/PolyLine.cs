using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Geometries.Points;

namespace VALREREL.ZenneLor.Common.Geometries.Lines
{
    /// <summary>
    /// A line through its points in order.
    /// </summary>
    public class PolyLine : Geometry
    {
        public List<Point> Points { get; private set; }

        public PolyLine()
        {
            Points = new List<Point>();
        }

        public void AddPoint(double x, double y)
        {
            Points.Add(new Point(x, y));
        }
    }
}
