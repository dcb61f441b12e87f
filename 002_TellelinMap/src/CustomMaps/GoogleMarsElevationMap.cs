/*
 * Describes the built-in Mars elevation map type. Its ID and Name are fixed text, and both
 * client-side methods return the same G_MARS_ELEVATION_MAP identifier whatever map is passed. Its
 * XML form holds only a Type attribute and an ID element, and reading that XML back restores
 * nothing, because the type has no settable state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Xml.Serialization;

namespace Tellelin.Map.CustomMaps
{
    /// <summary>
    /// The GoogleMarsElevationMap Class
    /// </summary>	
    [Serializable]
    [PersistChildren(false)]
    [PersistenceMode(PersistenceMode.Attribute)]
    public class GoogleMarsElevationMap : GoogleMapType, IXmlSerializable
    {
        #region Public Constructors : 1
        public GoogleMarsElevationMap()
        {}
        #endregion

        #region Public Properties : 2
        /// <summary>
        /// Gets the ID of this MapType. 
        /// </summary>
        public override string ID
        {
            get { return "Mars Elevation"; }
        }
        public override string Name
        {
            get
            {
                return "Mars Elevation";
            }
            set
            {
                // Any assignment throws, even one that repeats the current value, so code that
                // copies Name between map types must skip this one.
                throw new Exception("The name of a built in maptype cannot be changed.");
            }
        }
        #endregion

        #region Public Methods : 2
        public override string ClientSideID(GoogleMap Map)
        {
            return "G_MARS_ELEVATION_MAP";
        }

        public override string RenderString(GoogleMap Map)
        {
            return "G_MARS_ELEVATION_MAP";
        }
        #endregion

        #region IXmlSerializable Members

        System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            // Skip moves past the whole element and its children, leaving the reader on the
            // following node.
            reader.Skip();
        }

        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("Type", GetType().AssemblyQualifiedName);

            writer.WriteElementString("ID", "Mars Elevation Map");
        }

        #endregion

    }
}
