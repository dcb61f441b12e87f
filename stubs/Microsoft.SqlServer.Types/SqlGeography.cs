// Stand-in for Microsoft.SqlServer.Types.SqlGeography (the served package needs native Windows
// code): only the members this project's code uses, backed by NetTopologySuite geometries whose
// X is the longitude and Y the latitude.
using System;
using System.Data.SqlTypes;
using NetTopologySuite.Geometries;
using NetTopologySuite.Utilities;
using NetTopologySuite.IO;

namespace Microsoft.SqlServer.Types
{
    /// <summary>
    /// A geodetic (latitude/longitude) value of a SQL Server geography column.
    /// </summary>
    public class SqlGeography
    {
        /// <summary>
        /// Mean radius of the earth in meters, used for areas on the sphere.
        /// </summary>
        private const double EarthRadius = 6371008.8;

        private readonly Geometry geometry;
        private readonly int srid;

        private SqlGeography(Geometry geometry, int srid)
        {
            this.geometry = geometry;
            this.srid = srid;
        }

        /// <summary>
        /// The null value; compared by reference, as the callers do.
        /// </summary>
        public static readonly SqlGeography Null = new SqlGeography(null, 0);

        public bool IsNull
        {
            get { return geometry == null; }
        }

        /// <summary>
        /// Reads well-known text (longitude before latitude) with the given SRID.
        /// </summary>
        public static SqlGeography STGeomFromText(SqlChars geometryTaggedText, int srid)
        {
            return new SqlGeography(new WKTReader().Read(geometryTaggedText.ToSqlString().Value), srid);
        }

        /// <summary>
        /// The value as well-known text.
        /// </summary>
        public SqlChars STAsText()
        {
            return IsNull ? SqlChars.Null : new SqlChars(new WKTWriter().Write(geometry));
        }

        public SqlInt32 STNumPoints()
        {
            return IsNull ? SqlInt32.Null : new SqlInt32(geometry.NumPoints);
        }

        /// <summary>
        /// The n-th point, counted from 1.
        /// </summary>
        public SqlGeography STPointN(int n)
        {
            Coordinate c = geometry.Coordinates[n - 1];
            return new SqlGeography(geometry.Factory.CreatePoint(c), srid);
        }

        public SqlInt32 STSrid
        {
            get { return IsNull ? SqlInt32.Null : new SqlInt32(srid); }
        }

        /// <summary>
        /// The first point of the shape (a line's start).
        /// </summary>
        public SqlGeography STStartPoint()
        {
            return IsNull || geometry.IsEmpty ? Null : STPointN(1);
        }

        /// <summary>
        /// The last point of the shape (a line's end).
        /// </summary>
        public SqlGeography STEndPoint()
        {
            return IsNull || geometry.IsEmpty ? Null : STPointN(geometry.NumPoints);
        }

        /// <summary>
        /// Latitude of a point; null for any other shape.
        /// </summary>
        public SqlDouble Lat
        {
            get { return geometry is Point ? new SqlDouble(((Point)geometry).Y) : SqlDouble.Null; }
        }

        /// <summary>
        /// Longitude of a point; null for any other shape.
        /// </summary>
        public SqlDouble Long
        {
            get { return geometry is Point ? new SqlDouble(((Point)geometry).X) : SqlDouble.Null; }
        }

        /// <summary>
        /// The centre of the shape's points on the sphere: the mean of their unit vectors (each
        /// point once, so a ring's closing point does not count twice), turned back into latitude
        /// and longitude.
        /// </summary>
        public SqlGeography EnvelopeCenter()
        {
            double x = 0, y = 0, z = 0;
            foreach (Coordinate c in UniqueCoordinateArrayFilter.FilterCoordinates(geometry.Coordinates))
            {
                double lat = c.Y * Math.PI / 180, lon = c.X * Math.PI / 180;
                x += Math.Cos(lat) * Math.Cos(lon);
                y += Math.Cos(lat) * Math.Sin(lon);
                z += Math.Sin(lat);
            }
            double cLat = Math.Atan2(z, Math.Sqrt(x * x + y * y)) * 180 / Math.PI;
            double cLon = Math.Atan2(y, x) * 180 / Math.PI;
            return new SqlGeography(geometry.Factory.CreatePoint(new Coordinate(cLon, cLat)), srid);
        }

        /// <summary>
        /// Area in square meters on the sphere; 0 for points and lines.
        /// </summary>
        public SqlDouble STArea()
        {
            if (IsNull)
            {
                return SqlDouble.Null;
            }
            double area = 0;
            for (int i = 0; i < geometry.NumGeometries; i++)
            {
                Polygon p = geometry.GetGeometryN(i) as Polygon;
                if (p != null)
                {
                    area += RingArea(p.ExteriorRing);
                    foreach (LineString hole in p.InteriorRings)
                    {
                        area -= RingArea(hole);
                    }
                }
            }
            return new SqlDouble(area);
        }

        /// <summary>
        /// Area enclosed by a ring on the sphere, whichever way it runs.
        /// </summary>
        private static double RingArea(LineString ring)
        {
            Coordinate[] cs = ring.Coordinates;
            double sum = 0;
            for (int i = 0; i < cs.Length - 1; i++)
            {
                double lon1 = cs[i].X * Math.PI / 180, lon2 = cs[i + 1].X * Math.PI / 180;
                double lat1 = cs[i].Y * Math.PI / 180, lat2 = cs[i + 1].Y * Math.PI / 180;
                sum += (lon2 - lon1) * (2 + Math.Sin(lat1) + Math.Sin(lat2));
            }
            return Math.Abs(sum * EarthRadius * EarthRadius / 2);
        }

        public override string ToString()
        {
            return IsNull ? "Null" : new WKTWriter().Write(geometry);
        }
    }
}
