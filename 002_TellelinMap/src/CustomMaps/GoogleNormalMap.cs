using System;
using System.Web.UI;
using System.Xml.Serialization;

namespace Tellelin.Map.CustomMaps
{
	/// <summary>
	/// Create Google built-in Normal Map.  Read Google documentation for more information.
	/// </summary>
    [Serializable]
    [PersistChildren(false)]
    [PersistenceMode(PersistenceMode.Attribute)]
	public sealed class GoogleNormalMap : GoogleMapType , IXmlSerializable
	{
		public GoogleNormalMap()
		{
		}

		public override string ID
		{
			get
			{
				return "Normal Map";
			}
		}

        public override string Name
        {
            get
            {
                return "Map";
            }
            set
            {
                // The built-in name is fixed at "Map", so setting it always throws, including
                // during deserialization or designer persistence.
                throw new Exception("The name of a built in maptype cannot be changed.");
            }
        }

		#region serialization
	    public override string ClientSideID(GoogleMap Map)
	    {
            	// This is the client-side map type constant emitted into the page script, so it
            	// must match the name the map script defines.
            	return "G_NORMAL_MAP";
	    }

        public override string RenderString(GoogleMap Map)
        {
            return "G_NORMAL_MAP";
        }
		#region IXmlSerializable Members
		System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
			// The element is skipped without reading any content, since the built-in type has no
			// settings to restore.
			reader.Skip();
		}

		void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			// The type attribute holds the assembly-qualified name, which lets the reading side
			// find and create this class again.
			writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);        
			writer.WriteElementString("ID", "Normal Map");
		}
		#endregion
		#endregion
	}
}
