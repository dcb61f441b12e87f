using System;
using System.Web.UI;
using System.Xml.Serialization;

namespace Tellelin.Map.CustomMaps
{
    /// <summary>
    /// The built-in Moon visible map type.
    /// </summary>
    [Serializable]
    [PersistChildren(false)]
    [PersistenceMode(PersistenceMode.Attribute)]
    public sealed class GoogleMoonVisibleMap : GoogleMapType, IXmlSerializable
    {
        public GoogleMoonVisibleMap()
        {
        }

        public override string ID
        {
            get { return "Moon Visible"; }
        }

        public override string Name
        {
            get { return "Moon Visible"; }
            set { throw new Exception("The name of a built in maptype cannot be changed."); }
        }

        public override string ClientSideID(GoogleMap Map)
        {
            return "G_MOON_VISIBLE_MAP";
        }

        public override string RenderString(GoogleMap Map)
        {
            return "G_MOON_VISIBLE_MAP";
        }

        #region IXmlSerializable Members

        System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            reader.Skip();
        }

        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("Type", GetType().AssemblyQualifiedName);
            writer.WriteElementString("ID", "Moon Visible Map");
        }

        #endregion
    }
}
