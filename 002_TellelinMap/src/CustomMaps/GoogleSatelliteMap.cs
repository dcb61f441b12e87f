/*
 * A built-in map type whose ID, name, client-side ID and render string are fixed constants. Its
 * XML form carries only a Type attribute and a fixed ID, and reading that XML back changes
 * nothing.
 */
namespace Tellelin.Map.CustomMaps
{
	[System.Serializable]
	[System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
	[System.Web.UI.PersistChildren(false)]
	public sealed class GoogleSatelliteMap : GoogleMapType, System.Xml.Serialization.IXmlSerializable
	{
		public GoogleSatelliteMap() : base()
		{
		}



		/// <summary>
		/// Only the getter is overridden, so setting ID still runs the base setter, but reads
		/// return "Satellite Map" regardless.
		/// </summary>
		public override string ID
		{
			get
			{
				return "Satellite Map";
			}
		}

		public override string Name
		{
			get
			{
				return "Satellite";
			}
			set
			{
				throw new System.Exception("The name of a built in maptype cannot be changed.");
			}
		}

		public override string ClientSideID(GoogleMap Map)
		{
			return "G_SATELLITE_MAP";
		}

		public override string RenderString(GoogleMap Map)
		{
			return "G_SATELLITE_MAP";
		}

		System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
		{
			return null;
		}

		void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
			// The whole element is skipped because no state needs restoring.
			reader.Skip();
		}

		void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
			writer.WriteElementString("ID", "Satellite Map");
		}
	}
}
