using System;
using System.Collections.Generic;
using System.Globalization;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Common.Geometries.Polygons;

namespace VALREREL.ZenneLor.Geocoding.Scrapers.LAAssessor.Caches
{
    /// <summary>
    /// A parcel outline as the LA assessor cache stores it: one ring of longitude, latitude points.
    /// </summary>
    public class CachedParcel : Polygon
    {
        /// <summary>
        /// Reads the cache's coordinate text: points separated by white space, each "longitude,latitude"
        /// with an optional third value (the height) that is ignored, as in KML.
        /// </summary>
        public static CachedParcel FromCoordinateString(string coordinates)
        {
            List<Point> points = new List<Point>();
            foreach (string tuple in (coordinates ?? "").Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] values = tuple.Split(',');
                points.Add(new Point(Double.Parse(values[0], CultureInfo.InvariantCulture), Double.Parse(values[1], CultureInfo.InvariantCulture)));
            }

            CachedParcel ret = new CachedParcel();
            ret.Points = points.ToArray();
            ret.NumPoints = ret.Points.Length;
            ret.NumParts = 1;
            ret.Valid = true;
            return ret;
        }
    }
}
