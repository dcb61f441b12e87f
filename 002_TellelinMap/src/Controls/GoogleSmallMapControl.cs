/*
 * Builds the client-side script that creates a small map control for a given map, and reads and
 * writes the control's ID and position as XML. Its script name joins the map's ClientID, "ctrl"
 * and the control ID. WriteXml emits a Type attribute, an ID element and the position, serialized
 * by its runtime type. ReadXml scans the direct child elements for ID and GoogleControlPosition.
 */
namespace Tellelin.Map.Controls {
	[System.Serializable]
	public sealed class GoogleSmallMapControl : GoogleControl, System.Xml.Serialization.IXmlSerializable {

		public GoogleSmallMapControl() : base() {
		}
		public GoogleSmallMapControl(string ID)
			: base() {
			this.ID = ID;
		}
		public GoogleSmallMapControl(string ID, GoogleControlPosition Position)
			: base() {

			this.ID = ID;
			this.Position = Position;
		}

		public override string ClientSideID(GoogleMap Map) {
			// For a map with ClientID "map1" and ID "zoom" this gives "map1ctrlzoom".
			return Map.ClientID + "ctrl" + ID;
		}

		public override string RenderString(GoogleMap Map) {
			// The same name is used for the variable and its ID property, e.g. "var map1ctrlzoom =
			// new GSmallMapControl(); map1ctrlzoom.ID = 'map1ctrlzoom'; ".
			return "var " + ClientSideID(Map) + " = " +
				"new GSmallMapControl(); " + ClientSideID(Map) + ".ID = '" + ClientSideID(Map) + "'; ";
		}

		System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema() {
			return null;
		}

		void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader) {

			while (!reader.EOF) {
				// Depth 1 limits the scan to direct children of the control's element; empty
				// elements and all other nodes are stepped over by Read.
				if (reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement) {
					if (reader.Name == "ID") ID = reader.ReadElementContentAsString();
					else if (reader.Name == "GoogleControlPosition") {
						// The position class comes from the element's Type attribute and is used
						// only if it derives from GoogleControlPosition; otherwise the element is
						// skipped.
						if (!string.IsNullOrEmpty(reader["Type"])) {
							System.Type posType = System.Type.GetType(reader["Type"]);
							if (posType != null && typeof(GoogleControlPosition).IsAssignableFrom(posType)) {
								System.Xml.Serialization.XmlSerializer xrs = new System.Xml.Serialization.XmlSerializer(posType);
								Position = (GoogleControlPosition)xrs.Deserialize(reader.ReadSubtree());
							}
							else reader.Skip();
						}
						else reader.Skip();
					}
					else reader.Read();
				}
				else reader.Read();
			}
			// The caller's reader is closed on return, so it cannot be read further afterwards.
			reader.Close();
		}

		void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer) {

			writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
			writer.WriteElementString("ID", this.ID);
			// A null position writes no element, so reading it back leaves Position unchanged.
			if (Position != null) {
				System.Xml.Serialization.XmlSerializer xrs = new System.Xml.Serialization.XmlSerializer(Position.GetType());
				xrs.Serialize(writer, Position);
			}
		}
	}
}
