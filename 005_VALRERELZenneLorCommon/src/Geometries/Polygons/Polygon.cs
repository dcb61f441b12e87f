using System.Collections.Generic;
using System.Globalization;
using VALREREL.ZenneLor.Common.Geometries.Points;

namespace VALREREL.ZenneLor.Common.Geometries.Polygons
{
    /// <summary>
    /// A polygon stored as in a shapefile: Points holds every part's ring one after another, and
    /// Parts the index in Points where each part starts (none for a single ring). Area, Cx and Cy
    /// are those of the whole.
    /// </summary>
    public class Polygon : Geometry
    {
        private double[] centroid;

        public int Id { get; set; }
        public double Cx { get; set; }
        public double Cy { get; set; }
        public int NumParts { get; set; }
        public int NumPoints { get; set; }
        public int[] Parts { get; set; }
        public Point[] Points { get; set; }

        public Polygon()
        {
            Points = new Point[0];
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
                if (centroid != null || Points.Length < 3)
                {
                    return centroid;
                }

                double area2 = 0, cx = 0, cy = 0;
                for (int i = 0; i < Points.Length; i++)
                {
                    Point a = Points[i];
                    Point b = Points[(i + 1) % Points.Length];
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
                    return new double[] { cx / Points.Length, cy / Points.Length };
                }
                return new double[] { cx / (3 * area2), cy / (3 * area2) };
            }
            set { centroid = value; }
        }

        /// <summary>
        /// POLYGON with one ring per part, each closed on its first point.
        /// </summary>
        public override string ToWellKnownText()
        {
            int[] starts = Parts != null && Parts.Length > 0 ? Parts : new int[] { 0 };
            List<string> rings = new List<string>();
            for (int part = 0; part < starts.Length; part++)
            {
                int start = starts[part];
                int end = part + 1 < starts.Length ? starts[part + 1] : Points.Length;
                List<string> ring = new List<string>();
                for (int i = start; i < end; i++)
                {
                    ring.Add(Points[i].X.ToString("R", CultureInfo.InvariantCulture) + " " + Points[i].Y.ToString("R", CultureInfo.InvariantCulture));
                }
                if (end > start && (Points[start].X != Points[end - 1].X || Points[start].Y != Points[end - 1].Y))
                {
                    ring.Add(ring[0]);
                }
                rings.Add("(" + string.Join(", ", ring) + ")");
            }
            return "POLYGON (" + string.Join(", ", rings) + ")";
        }
    }
}
