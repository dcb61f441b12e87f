/*
 * Represents a tile layer that, in client script, reuses the first tile layer of the built-in
 * normal map type, so it needs no URLs or zoom settings of its own; its XML form carries only its
 * ID.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Web.Script.Serialization;
using System.Web.UI;

namespace Tellelin.Map.CustomMaps
{
	[Serializable(), PersistenceMode(PersistenceMode.Attribute), PersistChildren(false)]
	public sealed class NormalMapTileLayer : GoogleTileLayer,IXmlSerializable
	{
		public NormalMapTileLayer() : base()
		{

		}
		public NormalMapTileLayer(string ID) : this()
		{
			this.ID = ID;
		}
		internal override string RenderString(GoogleMap Map)
		{
			// Aliases the existing client layer object instead of constructing a new GTileLayer.
			return string.Format("{0} = G_NORMAL_MAP.getTileLayers()[0]; ",this.ClientSideID(Map));
		}
		#region IXmlSerializable Members

		XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
		{
			return null;
		}

		void System.Xml.Serialization.IXmlSerializable.ReadXml(XmlReader reader)
		{
			while(!reader.EOF)
			{
				if(reader.IsStartElement() && reader.Depth==1 && !reader.IsEmptyElement)
				{
					if(reader.Name=="ID") this.ID=reader.ReadElementContentAsString();
					else reader.Read();
				}
				else reader.Read();
			}
			reader.Close();
		}

		void System.Xml.Serialization.IXmlSerializable.WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString("Type",this.GetType().AssemblyQualifiedName);
			// The ID element is written even when the ID is empty.
			writer.WriteElementString("ID",this.ID);
		}
		#endregion
	}
}
