using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Geometries.Points;

namespace VALREREL.ZenneLor.Common.Geometries.Polygons
{
    /// <summary>
    /// A polygon given by its outer ring of points (x, y).
    /// </summary>
    public class Polygon : Geometry
    {
        private double[] centroid;

        public List<Point> Points { get; private set; }

        public Polygon()
        {
            Points = new List<Point>();
        }

        /// <summary>
        /// The centroid set on the polygon, else the area centroid of its ring (the ring need not
        /// repeat its first point); null for fewer than three points. A ring of no area gives the
        /// mean of its points.
        /// </summary>
        public override double[] Centroid
        {
            get
            {
                if (centroid != null || Points.Count < 3)
                {
                    return centroid;
                }

                double area2 = 0, cx = 0, cy = 0;
                for (int i = 0; i < Points.Count; i++)
                {
                    Point a = Points[i];
                    Point b = Points[(i + 1) % Points.Count];
                    double cross = a.X * b.Y - b.X * a.Y;
                    area2 += cross;
                    cx += (a.X + b.X) * cross;
                    cy += (a.Y + b.Y) * cross;
                }

                if (area2 == 0)
                {
                    foreach (Point p in Points)
                    {
                        cx += p.X;
                        cy += p.Y;
                    }
                    return new double[] { cx / Points.Count, cy / Points.Count };
                }
                return new double[] { cx / (3 * area2), cy / (3 * area2) };
            }
            set { centroid = value; }
        }
    }
}
