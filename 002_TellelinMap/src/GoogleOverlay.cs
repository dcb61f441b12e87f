using System;
using System.Web.UI;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Tellelin.Map
{
    /// <summary>
    /// The base of everything laid over a map: markers, lines, polygons and remote layers. Each
    /// overlay renders its own client script, exports itself as KML or WKT text and stores itself
    /// as XML (the first attribute written is its assembly-qualified Type).
    /// </summary>
    [Serializable]
    public abstract class GoogleOverlay : IXmlSerializable
    {
        private string strID;

        protected GoogleOverlay()
        {
        }

        /// <summary>
        /// The overlay's ID, from which its client-side ID is made.
        /// </summary>
        [PersistenceMode(PersistenceMode.Attribute)]
        public string ID
        {
            get { return strID; }
            set { strID = value; }
        }

        /// <summary>
        /// The smallest bounds that contain the overlay.
        /// </summary>
        public abstract GoogleBounds Bounds { get; }

        public abstract string ClientSideID(GoogleMap Map);
        public abstract string RenderString(GoogleMap Map);
        public abstract string ToKML(string Name, bool StandAlone);
        public abstract string ToLineString2D(string Name, string seperator);
        public abstract string ToWKT2D(string Name, bool GeographyCoordinates);
        public abstract string ToWKT2DReversed(string Name, bool GeographyCoordinates);
        public abstract string EndPointsLineString(string Name, string seperator);
        public abstract string EndPointsWKT(string Name, string seperator);

        #region IXmlSerializable Members

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        public abstract void ReadXml(XmlReader reader);
        public abstract void WriteXml(XmlWriter writer);

        #endregion
    }

    /// <summary>
    /// An overlay that stands for another overlay on the map: while it is active, the map renders
    /// it instead of the overlay it covers.
    /// </summary>
    public interface IGroupOverlay
    {
        bool Active { get; }
        GoogleOverlay Coverage { get; }
    }
}
