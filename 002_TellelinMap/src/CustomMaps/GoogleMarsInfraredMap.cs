/*
 * Describes a fixed, built-in map type whose identity cannot change. ID and Name return the same
 * text, and the Name setter throws. ClientSideID and RenderString both return the same constant
 * client-side identifier. Its XML form carries only the concrete type name and an ID element, and
 * reading it restores nothing.
 */
using System;
using Tellelin.Map.Accessories;
using Tellelin.Map;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Web.UI;

namespace Tellelin.Map.CustomMaps
{
    [Serializable()]
    [PersistenceMode(PersistenceMode.Attribute)]
    [PersistChildren(false)]
    public class GoogleMarsInfraredMap : GoogleMapType, IXmlSerializable
    {
        public GoogleMarsInfraredMap()
        { }

        public override string ID
        {
            get { return "Mars Infrared"; }
        }
        public override string Name
        {
            get
            {
                return "Mars Infrared";
            }
            set
            {
                // Any assignment throws, so code that copies names between map types must skip
                // this type.
                throw new Exception("The name of a built in maptype cannot be changed.");
            }
        }

        public override string ClientSideID(GoogleMap Map)
        {
            return "G_MARS_INFRARED_MAP";
        }

        /// <summary>
        /// Returns the same identifier as ClientSideID, so the script refers to an existing client
        /// object by name rather than constructing one.
        /// </summary>
        public override string RenderString(GoogleMap Map)
        {
            return "G_MARS_INFRARED_MAP";
        }

        #region IXmlSerializable Members

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            // Nothing is restored, since every value is fixed; the element is only skipped.
            reader.Skip();
        }

        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            // The assembly-qualified name records the concrete class alongside its data.
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
            writer.WriteElementString("ID", "Mars Infrared Map");
        }

        #endregion
    }
}
