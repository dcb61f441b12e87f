using System;
using System.Web.UI;
using System.Xml;
using System.Xml.Serialization;

using Tellelin.Map;

namespace Tellelin.Map.CustomMaps
{
/// <summary>
/// Summary description for GoogleTerrainMap
/// </summary>
/// <remarks>
/// This class represents the Google Terrain maptype
/// </remarks>
    [Serializable()]
    [PersistChildren(false)]
    [PersistenceMode(PersistenceMode.Attribute)]
    public class GoogleTerrainMap : GoogleMapType, IXmlSerializable
    {
/// <summary>
/// Default constructor
/// </summary>
        public GoogleTerrainMap()
            : base()
        {
        }

/// <summary>
/// This property overrides GoogleMapType.ID
/// </summary>
        public override string ID { get { return "Terrain Map"; } }
/// <summary>
/// This property overrides GoogleMapType.Name
/// </summary>
        public override string Name
        {
            get
            {
                return "Terrain";
            }
            set
            {
                // Built-in map types have fixed names, so any assignment throws.
                throw new Exception("The name of a built in maptype cannot be changed.");
            }
        }

        /// <summary>
        /// Both ClientSideID and RenderString return the Google Maps API constant for the terrain
        /// layer. No client-side variable is declared for this type.
        /// </summary>
        public override string ClientSideID(GoogleMap Map)
        {
            return "G_PHYSICAL_MAP";
        }

        /// <summary>
        /// This function is for internal use only, it converts a maptype object into their javascript representation
        /// </summary>
        /// <param name="Map">A reference to the map object</param>
        /// <returns></returns>
        public override string RenderString(GoogleMap Map)
        {
            return "G_PHYSICAL_MAP";
        }

        #region "IXmlSerializable Members"

        /// <summary>
        /// Returning null follows the IXmlSerializable convention of supplying no schema.
        /// </summary>
        System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            // Nothing needs restoring. Skip consumes the whole element, including the ID child
            // written by WriteXml.
            reader.Skip();
        }

        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
            // Matches the value returned by the ID property.
            writer.WriteElementString("ID", "Terrain Map");
        }

        #endregion
    }
}
