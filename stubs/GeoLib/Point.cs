// Stand-in for GeoLib's point: a vertex of a traced outline, in the map image's pixel coordinates.
namespace GeoLib
{
    public class Point
    {
        public int ID;
        public double X;
        public double Y;
    }
}
