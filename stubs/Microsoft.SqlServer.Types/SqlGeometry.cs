// Stand-in for Microsoft.SqlServer.Types.SqlGeometry (the served package needs native Windows
// code): only the members this project's code uses, backed by NetTopologySuite.
using System.Data.SqlTypes;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace Microsoft.SqlServer.Types
{
    /// <summary>
    /// A planar geometry value of a SQL Server geometry column.
    /// </summary>
    public class SqlGeometry
    {
        private readonly Geometry geometry;

        private SqlGeometry(Geometry geometry, int srid)
        {
            this.geometry = geometry;
            STSrid = new SqlInt32(srid);
        }

        public SqlInt32 STSrid { get; private set; }

        /// <summary>
        /// Reads well-known text with the given SRID.
        /// </summary>
        public static SqlGeometry STGeomFromText(SqlChars geometryTaggedText, int srid)
        {
            return new SqlGeometry(new WKTReader().Read(geometryTaggedText.ToSqlString().Value), srid);
        }

        /// <summary>
        /// Reads GML (a point, line or polygon, with gml:pos, gml:posList or gml:coordinates)
        /// with the given SRID.
        /// </summary>
        public static SqlGeometry GeomFromGml(SqlXml xml, int srid)
        {
            return new SqlGeometry(new NetTopologySuite.IO.GML2.GMLReader().Read(xml.Value), srid);
        }

        /// <summary>
        /// True for the SQL NULL value.
        /// </summary>
        public bool IsNull
        {
            get { return geometry == null; }
        }

        /// <summary>
        /// The centroid (centre of area) as a point of the same SRID.
        /// </summary>
        public SqlGeometry STCentroid()
        {
            return new SqlGeometry(geometry.Centroid, STSrid.Value);
        }

        /// <summary>
        /// The x coordinate of a point.
        /// </summary>
        public SqlDouble STX
        {
            get { return new SqlDouble(((NetTopologySuite.Geometries.Point)geometry).X); }
        }

        /// <summary>
        /// The y coordinate of a point.
        /// </summary>
        public SqlDouble STY
        {
            get { return new SqlDouble(((NetTopologySuite.Geometries.Point)geometry).Y); }
        }

        /// <summary>
        /// The value as GML (written by NetTopologySuite's GML writer).
        /// </summary>
        public SqlXml AsGml()
        {
            System.IO.StringWriter text = new System.IO.StringWriter();
            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(text, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                new NetTopologySuite.IO.GML2.GMLWriter().Write(geometry, writer);
            }
            return new SqlXml(System.Xml.XmlReader.Create(new System.IO.StringReader(text.ToString())));
        }

        /// <summary>
        /// The value as well-known text.
        /// </summary>
        public SqlChars STAsText()
        {
            return new SqlChars(new WKTWriter().Write(geometry));
        }
    }
}
