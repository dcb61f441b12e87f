using System;
using System.Web.UI;
using System.Xml.Serialization;

namespace Tellelin.Map.CustomMaps
{
    /// <summary>
    /// The built-in hybrid (satellite with roads and labels) map type.
    /// </summary>
    [Serializable]
    [PersistChildren(false)]
    [PersistenceMode(PersistenceMode.Attribute)]
    public sealed class GoogleHybridMap : GoogleMapType, IXmlSerializable
    {
        public GoogleHybridMap()
        {
        }

        public override string ID
        {
            get { return "Hybrid"; }
        }

        public override string Name
        {
            get { return "Hybrid"; }
            set { throw new Exception("The name of a built in maptype cannot be changed."); }
        }

        public override string ClientSideID(GoogleMap Map)
        {
            return "G_HYBRID_MAP";
        }

        public override string RenderString(GoogleMap Map)
        {
            return "G_HYBRID_MAP";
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
            writer.WriteElementString("ID", "Hybrid Map");
        }

        #endregion
    }
}
