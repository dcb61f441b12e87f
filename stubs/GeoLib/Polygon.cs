// Stand-in for GeoLib's polygon: outlines stored as in a shapefile, every part a closed ring of
// Points starting at its index in Parts, with the area and centroid of the whole.
namespace GeoLib
{
    public class Polygon
    {
        public int ID;
        public double area;
        public double cx;
        public double cy;
        public int NumParts;
        public int NumPoints;
        public int[] Parts;
        public Point[] Points;
    }
}
