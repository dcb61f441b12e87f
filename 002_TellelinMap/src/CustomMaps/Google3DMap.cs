using System;
using System.Xml.Serialization;

namespace Tellelin.Map.CustomMaps
{
	/// <summary>
	/// Google built-in 3D Satellite Map. Read Google documentation for more information.
	/// </summary>
    [Serializable]
	public class Google3DMap : GoogleMapType , IXmlSerializable
	{
		public override string ID
		{
			get
			{
				return "3D Map";
			}
		}

        public override string Name
        {
            get
            {
                return "3D Map";
            }
            set
            {
                // The built-in name is fixed, so this setter always throws.
                throw new Exception("The name of a built in maptype cannot be changed.");
            }
        }

		#region serialization
	    public override string ClientSideID(GoogleMap Map)
	    {
		    // This constant is written straight into the client script and must match the map
		    // API's 3D satellite type name.
		    return "G_SATELLITE_3D_MAP";
	    }

        public override string RenderString(GoogleMap Map)
        {
            return "G_SATELLITE_3D_MAP";
        }
		#region IXmlSerializable Members
		System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
			// Nothing is read back, because the type carries no settings. The element is skipped
			// as soon as it is reached.
			reader.Skip();
		}

		void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			// The assembly-qualified type name is written first, then a fixed ID that matches the
			// ID property.
			writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);        
			writer.WriteElementString("ID", "3D Map");
		}
		#endregion
		#endregion
	}
}
