using VALREREL.ZenneLor.Common.Geometries.Points;

namespace VALREREL.ZenneLor.Common.Geometries.Polygons
{
    /// <summary>
    /// A polygon stored as in a shapefile: Points holds every part's closed ring one after another,
    /// and Parts the index in Points where each part starts. Area, Cx and Cy are those of the whole.
    /// </summary>
    public class Polygon
    {
        public int Id { get; set; }
        public double Area { get; set; }
        public double Cx { get; set; }
        public double Cy { get; set; }
        public int NumParts { get; set; }
        public int NumPoints { get; set; }
        public int[] Parts { get; set; }
        public Point[] Points { get; set; }
    }
}
