/*
 * Shows traffic as a map overlay that has no geometry of its own. It emits a one-line
 * GTrafficOverlay script under a variable named from the map's ClientID and its ID. It reports
 * empty bounds and returns empty strings from every KML, line string and WKT export. Its XML form
 * carries only its type name and ID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Xml.Serialization;
using Tellelin.Map.Accessories;

namespace Tellelin.Map
{
	/// <summary>
	/// An overlay that shows live traffic information on the map.
	/// </summary>
	[Serializable]
	[PersistenceMode(PersistenceMode.Attribute)]
	[PersistChildren(false)]
	public class GoogleTrafficOverlay : GoogleOverlay
	{
		#region Implementation of IOverlay

		public override string RenderString(GoogleMap Map)
		{
			return String.Format("var {0} = new GTrafficOverlay(); {0}.ID = \"{0}\"; ", ClientSideID(Map));	
		}

		public override string ClientSideID(GoogleMap Map)
		{
			// For map "map1" the name is "map1traffic" followed by the ID after
			// MapUtils.RemoveProtectedCharacters. RenderString uses this name both as the variable
			// and as the double-quoted ID.
			return Map.ClientID + "traffic"  + MapUtils.RemoveProtectedCharacters(this.ID);
		}

		public override GoogleBounds Bounds 
		{
			get 
			{
				return GoogleBounds.EmptyBounds();
			}
		}

		public override string ToKML(string Name, bool StandAlone)
		{
			return String.Empty;
		}

		public override string ToLineString2D(string Name, string seperator)
		{
			return String.Empty;
		}

		public override string ToWKT2D(string Name, bool GeographyCoordinates)
		{
			return String.Empty;
		}

		public override string ToWKT2DReversed(string Name, bool GeographyCoordinates)
		{
			return String.Empty;
		}

		public override string EndPointsLineString(string Name, string seperator)
		{
			return String.Empty;
		}

		public override string EndPointsWKT(string Name, string seperator)
		{
			return String.Empty;
		}
		#endregion

		#region Implementation of IXmlSerializable
		public override void ReadXml(XmlReader reader)
		{
			while (!reader.EOF)
			{
				// Only a non-empty ID element directly under the root changes state. Every other
				// node is stepped over with Read until EOF.
				if (reader.IsStartElement() && reader.Depth == 1)
				{
					if (!reader.IsEmptyElement)
					{
						switch (reader.Name)
						{
							case "ID":
								this.ID = reader.ReadElementContentAsString();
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
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
			writer.WriteElementString("ID", ID);
		}
		#endregion
	}
}
