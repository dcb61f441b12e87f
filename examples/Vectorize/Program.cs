using System;
using VALREREL.ZenneLor.Common.Geometries.Polygons;
using VALREREL.ZenneLor.Geocoding.Vectorizing;

namespace Vectorize
{
    /// <summary>
    /// Vectorize map [x y]: prints the parcel at the centre of the map image, or the one holding
    /// pixel (x, y), as its area, centroid and the points of each part.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1 && args.Length != 3)
            {
                Console.Error.WriteLine("usage: Vectorize.exe <map image path or URI> [x y]");
                return 2;
            }

            Polygon polygon;
            try
            {
                polygon = args.Length == 3
                    ? Vectorizer.VectorizeSpecificPolygon(args[0], int.Parse(args[1]), int.Parse(args[2]))
                    : Vectorizer.Vectorize(args[0]);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.InnerException == null ? e.Message : e.Message + ": " + e.InnerException.Message);
                return 1;
            }

            Console.WriteLine("parcel {0}: area {1}, centroid ({2:0.##}, {3:0.##}), {4} part(s), {5} points", polygon.Id, polygon.Area, polygon.Cx, polygon.Cy, polygon.NumParts, polygon.NumPoints);
            for (int part = 0; part < polygon.NumParts; part++)
            {
                int end = part + 1 < polygon.NumParts ? polygon.Parts[part + 1] : polygon.NumPoints;
                Console.Write("part {0}:", part);
                for (int i = polygon.Parts[part]; i < end; i++)
                {
                    Console.Write(" ({0} {1})", polygon.Points[i].X, polygon.Points[i].Y);
                }
                Console.WriteLine();
            }
            return 0;
        }
    }
}
