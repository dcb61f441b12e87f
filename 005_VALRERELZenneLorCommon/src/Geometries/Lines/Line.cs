using VALREREL.ZenneLor.Common.Geometries.Points;

namespace VALREREL.ZenneLor.Common.Geometries.Lines
{
    /// <summary>
    /// A straight line from one point to another, as a street segment's end points give it.
    /// </summary>
    public class Line : PolyLine
    {
        public Line()
        {
        }

        public Line(Point from, Point to)
        {
            Points.Add(from);
            Points.Add(to);
        }
    }
}
