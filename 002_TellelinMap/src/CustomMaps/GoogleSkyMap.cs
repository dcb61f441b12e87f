namespace Tellelin.Map.CustomMaps
{
	#region using

	using System;
	using System.Web.UI;
	using System.Xml.Serialization;
	using System.Xml.Schema;

	#endregion

	/// <summary>
	/// Represents the Sky Visible maptype
	/// </summary>
	[Serializable()]
	[PersistChildren(false)]
	[PersistenceMode(PersistenceMode.Attribute)]
	public class GoogleSkyMap : GoogleMapType, IXmlSerializable
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public GoogleSkyMap() { }

		/// <summary>
		/// Base override
		/// </summary>
		/// <returns></returns>
		public override string ID
		{
			get { return "Sky"; }
		}

		/// <summary>
		/// Gets or sets the Name of the maptype
		/// </summary>
		public override string Name
		{
			get { return "Sky"; }
			// Built-in map types have a fixed name, so any assignment fails instead of being
			// ignored.
			set { throw new Exception("The name of a built in maptype cannot be changed."); }
		}

		/// <summary>
		/// ClientSide ID of Google Maptype
		/// </summary>
		public override string ClientSideID(GoogleMap Map)
		{
			// The client-side identifier and the render string are the same constant.
			return "G_SKY_VISIBLE_MAP";
		}

		/// <summary>
		/// Gets the rendering string for the maptype.
		/// </summary>
		public override string RenderString(GoogleMap Map)
		{
			return "G_SKY_VISIBLE_MAP";
		}

		#region Serialization

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
			// All values are constants, so there is no state to restore and the element is skipped
			// whole.
			reader.Skip();
		}

		void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			// The Type attribute carries the assembly-qualified name so a reader can recreate this
			// class by type lookup.
			writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
			// ReadXml ignores this element, so its text does not need to match ID.
			writer.WriteElementString("ID", "Sky Map");
		}

		#endregion
	}
}
