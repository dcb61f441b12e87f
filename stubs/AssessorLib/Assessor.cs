// Stand-in for AssessorLib's Assessor: reads an assessor parcel map image and traces one parcel,
// a region of light pixels bounded by dark lines, into a GeoLib polygon in pixel coordinates.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;

namespace AssessorLib
{
    public class Assessor
    {
        private readonly string _Uri;

        public Assessor(string uri)
        {
            _Uri = uri;
        }

        /// <summary>
        /// The parcel at the centre of the map.
        /// </summary>
        public GeoLib.Polygon RunSingle()
        {
            bool[,] light = ReadLightPixels();
            return Trace(light, light.GetLength(0) / 2, light.GetLength(1) / 2);
        }

        /// <summary>
        /// The parcel holding the pixel (x, y).
        /// </summary>
        public GeoLib.Polygon RunSingle2(int x, int y)
        {
            return Trace(ReadLightPixels(), x, y);
        }

        private bool[,] ReadLightPixels()
        {
            Uri uri;
            Stream stream = Uri.TryCreate(_Uri, UriKind.Absolute, out uri) ? WebRequest.Create(uri).GetResponse().GetResponseStream() : File.OpenRead(_Uri);
            using (stream)
            using (Bitmap bitmap = new Bitmap(stream))
            {
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                int[] argb = new int[data.Stride / 4 * bitmap.Height];
                Marshal.Copy(data.Scan0, argb, 0, argb.Length);
                bitmap.UnlockBits(data);

                bool[,] light = new bool[bitmap.Width, bitmap.Height];
                for (int y = 0; y < bitmap.Height; y++)
                {
                    for (int x = 0; x < bitmap.Width; x++)
                    {
                        Color c = Color.FromArgb(argb[y * data.Stride / 4 + x]);
                        light[x, y] = c.R + c.G + c.B >= 3 * 128;
                    }
                }
                return light;
            }
        }

        /// <summary>
        /// Fills the light region around the seed (4-connected), then follows the pixel edges
        /// between it and everything else into closed rings: the outline first, then any holes.
        /// </summary>
        private static GeoLib.Polygon Trace(bool[,] light, int seedX, int seedY)
        {
            int width = light.GetLength(0), height = light.GetLength(1);
            if (seedX < 0 || seedY < 0 || seedX >= width || seedY >= height || !light[seedX, seedY])
            {
                throw new Exception("No parcel at (" + seedX + ", " + seedY + ") of the map");
            }

            bool[,] region = new bool[width, height];
            Stack<int[]> open = new Stack<int[]>();
            open.Push(new[] { seedX, seedY });
            region[seedX, seedY] = true;
            while (open.Count > 0)
            {
                int[] p = open.Pop();
                foreach (int[] d in new[] { new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 } })
                {
                    int nx = p[0] + d[0], ny = p[1] + d[1];
                    if (nx >= 0 && ny >= 0 && nx < width && ny < height && light[nx, ny] && !region[nx, ny])
                    {
                        region[nx, ny] = true;
                        open.Push(new[] { nx, ny });
                    }
                }
            }

            // Directed edges keep the region on their right (y grows downwards), keyed by start corner.
            Dictionary<long, List<int[]>> edges = new Dictionary<long, List<int[]>>();
            Func<int, int, bool> inside = (x, y) => x >= 0 && y >= 0 && x < width && y < height && region[x, y];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    if (!region[x, y]) continue;
                    if (!inside(x, y - 1)) AddEdge(edges, x, y, x + 1, y);
                    if (!inside(x + 1, y)) AddEdge(edges, x + 1, y, x + 1, y + 1);
                    if (!inside(x, y + 1)) AddEdge(edges, x + 1, y + 1, x, y + 1);
                    if (!inside(x - 1, y)) AddEdge(edges, x, y + 1, x, y);
                }
            }

            List<List<double[]>> rings = new List<List<double[]>>();
            while (edges.Count > 0)
            {
                rings.Add(FollowRing(edges));
            }
            rings.Sort((a, b) => Math.Abs(SignedArea(b)).CompareTo(Math.Abs(SignedArea(a))));

            double area = 0, sx = 0, sy = 0;
            List<GeoLib.Point> points = new List<GeoLib.Point>();
            int[] parts = new int[rings.Count];
            for (int r = 0; r < rings.Count; r++)
            {
                parts[r] = points.Count;
                List<double[]> ring = rings[r];
                for (int i = 0; i < ring.Count; i++)
                {
                    double[] a = ring[i], b = ring[(i + 1) % ring.Count];
                    double cross = a[0] * b[1] - b[0] * a[1];
                    area += cross / 2;
                    sx += (a[0] + b[0]) * cross;
                    sy += (a[1] + b[1]) * cross;
                    points.Add(new GeoLib.Point { ID = points.Count, X = a[0], Y = a[1] });
                }
                points.Add(new GeoLib.Point { ID = points.Count, X = ring[0][0], Y = ring[0][1] });
            }

            return new GeoLib.Polygon
            {
                ID = seedY * width + seedX,
                area = Math.Abs(area),
                cx = sx / (6 * area),
                cy = sy / (6 * area),
                NumParts = parts.Length,
                NumPoints = points.Count,
                Parts = parts,
                Points = points.ToArray()
            };
        }

        private static void AddEdge(Dictionary<long, List<int[]>> edges, int x0, int y0, int x1, int y1)
        {
            long key = Key(x0, y0);
            if (!edges.ContainsKey(key)) edges[key] = new List<int[]>();
            edges[key].Add(new[] { x0, y0, x1, y1 });
        }

        private static long Key(int x, int y)
        {
            return ((long)x << 32) | (uint)y;
        }

        /// <summary>
        /// Takes one ring of edges out of the pool; where two edges leave a corner (regions that
        /// touch only diagonally) it turns right, keeping to the pixel it came along. Corners where
        /// the ring goes straight on are dropped.
        /// </summary>
        private static List<double[]> FollowRing(Dictionary<long, List<int[]>> edges)
        {
            List<int[]> ringEdges = new List<int[]>();
            long startKey = 0;
            foreach (long k in edges.Keys) { startKey = k; break; }
            int[] edge = Take(edges, startKey, null);
            int[] first = edge;
            while (true)
            {
                ringEdges.Add(edge);
                long next = Key(edge[2], edge[3]);
                if (next == Key(first[0], first[1]) || !edges.ContainsKey(next)) break;
                edge = Take(edges, next, edge);
            }

            List<double[]> ring = new List<double[]>();
            for (int i = 0; i < ringEdges.Count; i++)
            {
                int[] prev = ringEdges[(i + ringEdges.Count - 1) % ringEdges.Count], cur = ringEdges[i];
                if (prev[2] - prev[0] != cur[2] - cur[0] || prev[3] - prev[1] != cur[3] - cur[1])
                {
                    ring.Add(new double[] { cur[0], cur[1] });
                }
            }
            return ring;
        }

        private static int[] Take(Dictionary<long, List<int[]>> edges, long key, int[] incoming)
        {
            List<int[]> leaving = edges[key];
            int pick = 0;
            if (incoming != null && leaving.Count > 1)
            {
                int rightX = -(incoming[3] - incoming[1]), rightY = incoming[2] - incoming[0];
                for (int i = 0; i < leaving.Count; i++)
                {
                    if (leaving[i][2] - leaving[i][0] == rightX && leaving[i][3] - leaving[i][1] == rightY) pick = i;
                }
            }
            int[] edge = leaving[pick];
            leaving.RemoveAt(pick);
            if (leaving.Count == 0) edges.Remove(key);
            return edge;
        }

        private static double SignedArea(List<double[]> ring)
        {
            double a = 0;
            for (int i = 0; i < ring.Count; i++)
            {
                double[] p = ring[i], q = ring[(i + 1) % ring.Count];
                a += p[0] * q[1] - q[0] * p[1];
            }
            return a / 2;
        }
    }
}
