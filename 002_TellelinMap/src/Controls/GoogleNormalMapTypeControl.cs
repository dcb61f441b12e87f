/*
 * Defines a map-type switching control that can write its own client-side script and save or load
 * itself as XML. The script variable name is built from the owning map's ClientID and the
 * control's ID. RenderString reuses that same name as the script object's ID. WriteXml stores the
 * runtime type name, the ID and the position, and ReadXml rebuilds ID and Position from the root's
 * child elements.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Xml.Serialization;

namespace Tellelin.Map.Controls
{
	[Serializable()]
	public sealed class GoogleNormalMapTypeControl : GoogleControl, System.Xml.Serialization.IXmlSerializable
	{
		#region Constructors
		public GoogleNormalMapTypeControl()
		{
			
		}

		public GoogleNormalMapTypeControl(string ID)
		{
			this.ID = ID;
		}

		public GoogleNormalMapTypeControl(string ID, GoogleControlPosition Position)
		{
			this.ID = ID;
			this.Position = Position;
		}
		#endregion
		
		#region Implementation of IControl
		/// <summary>
		/// Joins the map's ClientID, "ctrl" and the ID, so map "map1" with ID "types" gives
		/// "map1ctrltypes".
		/// </summary>
		public override string ClientSideID(GoogleMap Map)
		{
			return Map.ClientID + "ctrl" + this.ID;
		}

		public override string RenderString(GoogleMap Map)
		{
			// The one format argument fills all three slots. For "map1ctrltypes" the output is
			// "var map1ctrltypes = new GMapTypeControl(); map1ctrltypes.ID = 'map1ctrltypes'; ".
			return string.Format("var {0} = new GMapTypeControl(); {0}.ID = '{0}'; ", ClientSideID(Map));	
		}
		#endregion
		
		#region Implementation of IXmlSerializable
		System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
		{
			return null;
		}

		void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
			while (!reader.EOF)
			{
				// Only direct children of the root (depth 1) are handled.
				// ReadElementContentAsString consumes the whole element, and every other path
				// calls Read, so the loop always moves on toward EOF. An empty element is skipped
				// and leaves its property unchanged.
				if (reader.IsStartElement() && reader.Depth == 1)
				{
					if (!reader.IsEmptyElement)
					{
						switch (reader.Name)
						{
							case "ID":
								this.ID = reader.ReadElementContentAsString();
								break;
							case "GoogleControlPosition":
								// The concrete position type comes from the element's "Type"
								// attribute; a position without it, or naming a type that is not
								// a position, is passed over with a single read.
								Type posType = string.IsNullOrEmpty(reader["Type"]) ? null : Type.GetType(reader["Type"]);
								if (posType != null && typeof(GoogleControlPosition).IsAssignableFrom(posType))
									this.Position = (GoogleControlPosition)(new XmlSerializer(posType)).Deserialize(reader.ReadSubtree()); 
								else
									reader.Read();
								break;
							default:
								reader.Read();
								break;
						}
					}
					else
					{
						reader.Read();
					}
				}
				else
				{
					reader.Read();
				}
			}
			reader.Close();
		}

		void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);

			writer.WriteElementString("ID", this.ID);
			
			if (this.Position != null)
			{
				XmlSerializer xs = new XmlSerializer(this.Position.GetType());
				xs.Serialize(writer, this.Position);
			}
		}
		#endregion
	}
}
