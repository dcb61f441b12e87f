/*
 * Defines a tile layer whose tiles are requested by KML id, emitting client script that builds a
 * GTileLayer and overrides its isPng, getTileUrl and getOpacity functions. The first entry in
 * BaseUrls is the id placed into each tile request, and the constructors append to that list.
 * IsPng and Version1ZoomOrder are fixed at true and ignore assignments, which decides the branches
 * RenderString takes. ReadXml and WriteXml round-trip the layer, leaving out an Opacity of 1, a
 * MaxZoom of 17 and a MinZoom of 0 when writing.
 */
using System;
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Web.Script.Serialization;
using System.Web.UI;

namespace Tellelin.Map.CustomMaps
{
	[Serializable(), PersistenceMode(PersistenceMode.Attribute), PersistChildren(false)]
	public class KmlTileLayer : GoogleTileLayer,IXmlSerializable
	{
		public KmlTileLayer() : base()
		{
            
		}
        /// <summary>
        /// The URL is appended to BaseUrls; the generated getTileUrl reads only the first entry.
        /// </summary>
        public KmlTileLayer(string ID, string KmlUrl)
            : this()
        {
            this.ID = ID;
            this.BaseUrls.Add(KmlUrl);
        }
        /// <summary>
        /// Same as the string overload, using the Uri's string form.
        /// </summary>
        public KmlTileLayer(string ID, Uri KmlUrl)
            : this()
        {
            this.ID = ID;
            this.BaseUrls.Add(KmlUrl.ToString());
        }
		/// <summary>
		/// Always reports true and discards any assigned value, so the emitted isPng function
		/// returns true for this class.
		/// </summary>
		public override bool IsPng
		{
			get
			{
				return true;
			}
			 set
			{
			}
		}
		/// <summary>
		/// Fixed at true with a no-op setter, so RenderString takes the inverted-zoom branch and a
		/// V1Zoom value read from XML has no effect.
		/// </summary>
		public override bool Version1ZoomOrder
		{
			get { return true;}
			set 
			{
			}
		}
		internal override string RenderString(GoogleMap Map)
		{
			StringBuilder strb = new StringBuilder();
			if (this.Copyrights.Copyrights.Count > 0)
			{
				strb.Append(this.Copyrights.RenderString());
				strb.Append(string.Format("{0} = new GTileLayer({1}, {2}, {3}); ",this.ClientSideID(Map),Copyrights.ID,MinZoomLevel.ToString(),MaxZoomLevel.ToString()));
			}
			else
			{
				//Use a default copyright collection
				strb.Append(string.Format("{0} = new GTileLayer(new GCopyrightCollection(''), {1}, {2}); ",this.ClientSideID(Map),MinZoomLevel.ToString(),MaxZoomLevel.ToString()));
			}
			strb.Append("\n");
			strb.Append(this.ClientSideID(Map) + ".isPng = function() { return ");
			if (IsPng) 
				strb.Append("true");
			else
				strb.Append("false");
			strb.Append("; }" );
			strb.Append("\n");
			if (Version1ZoomOrder)
			{
				// The requested zoom is inverted against maxResolution(): with a maximum of 17 and
				// a request for zoom 5, the URL asks for zoom 12.
				strb.Append(this.ClientSideID(Map) + ".getTileUrl = function(a,b) { b = this.maxResolution() - b; return \"http://maps.google.com/mapsdt?id=\" + this.baseUrls[0] + \"&x=\" + a.x + \"&y=\" + a.y + \"&zoom=\" + b; } ");
			}
			else
			{
				strb.Append(this.ClientSideID(Map) + ".getTileUrl = function(a,b) { return \"http://maps.google.com/mapsdt?id=\" + this.baseUrls[0] + \"&x=\" + a.x + \"&y=\" + a.y + \"&zoom=\" + b; } ");
			}
			strb.Append("\n");
			// Formatted with GoogleCulture so the number's text does not depend on the server's
			// current culture.
			strb.Append(this.ClientSideID(Map) + ".getOpacity = function() { return " + Opacity.ToString(Tellelin.Map.Accessories.MapUtils.GoogleCulture) + "; }");
			strb.Append("\n");
			strb.Append(this.ClientSideID(Map) + ".baseUrls = new Array();");
			strb.Append("\n");
			// Copies every base URL into the client array, though getTileUrl reads only index 0.
			for(int i = 0; i < BaseUrls.Count;i++)
			{
				strb.Append(this.ClientSideID(Map) + ".baseUrls["+i.ToString()+"] = \"" + BaseUrls[i] + "\";");
			}
			strb.Append("\n");
			return strb.ToString();
		}
		private static Type ResolveType(string typeName, Type baseType)
		{
			Type type = Type.GetType(typeName);
			if (type != null && !baseType.IsAssignableFrom(type))
				throw new InvalidOperationException(string.Format("Type {0} is not a {1}.", typeName, baseType.Name));
			return type;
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
				// Only non-empty direct children of the root are matched; each case consumes its
				// element, and unknown ones are stepped over.
				if(reader.IsStartElement() && reader.Depth==1 && !reader.IsEmptyElement)
				{
					switch(reader.Name)
					{
						case "ID" :
							this.ID = reader.ReadElementContentAsString();
							break;
						case "Opacity" :
							this.Opacity = reader.ReadElementContentAsDouble();
							break;
						case "MaxZoom" :
							this.MaxZoomLevel = reader.ReadElementContentAsInt();
							break;
						case "MinZoom" :
							this.MinZoomLevel = reader.ReadElementContentAsInt();
							break;
						// The value goes to a setter that ignores it, but reading it still
						// consumes the element.
						case "V1Zoom" :
							this.Version1ZoomOrder = reader.ReadElementContentAsBoolean();
							break;
						case "GoogleCopyrightCollection" :
							// The Type attribute is resolved and checked to derive from
							// GoogleCopyrightCollection before the subtree is deserialized.
							Type type=ResolveType(reader["Type"],typeof(GoogleCopyrightCollection));
							this.Copyrights = (GoogleCopyrightCollection)(new XmlSerializer(type).Deserialize(reader.ReadSubtree()));
							break;
						case "BaseUrl" :
							// Appends rather than replaces, so the read URL follows any entries
							// already in BaseUrls.
							this.BaseUrls.Add(reader.ReadElementContentAsString());
							break;
						default :
							reader.Read();
							break;
					}
				}
				else reader.Read();
			}
			reader.Close();
		}

		void System.Xml.Serialization.IXmlSerializable.WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString("Type",this.GetType().AssemblyQualifiedName);
			if(!string.IsNullOrEmpty(ID))
				writer.WriteElementString("ID",this.ID);
			// Opacity 1, MaxZoom 17 and MinZoom 0 are not written; when such an element is absent
			// on read, the property keeps the value it had after construction.
			if(Opacity!=1)
			{
				writer.WriteStartElement("Opacity");
				writer.WriteValue(Opacity);
				writer.WriteEndElement();
			}
			if(this.MaxZoomLevel!=17)
			{
				writer.WriteStartElement("MaxZoom");
				writer.WriteValue(this.MaxZoomLevel);
				writer.WriteEndElement();
			}
			if(this.MinZoomLevel!=0)
			{
				writer.WriteStartElement("MinZoom");
				writer.WriteValue(this.MinZoomLevel);
				writer.WriteEndElement();
			}
			// V1Zoom is always written even though the property is fixed.
			writer.WriteStartElement("V1Zoom");
			writer.WriteValue(this.Version1ZoomOrder);
			writer.WriteEndElement();
			if(this.Copyrights.Copyrights.Count>0)
			{
				new XmlSerializer(this.Copyrights.GetType()).Serialize(writer,this.Copyrights);
			}
			// Only the first base URL is written, so BaseUrls must hold at least one entry;
			// further URLs are not persisted.
			writer.WriteElementString("BaseUrl",BaseUrls[0]);
		}
		#endregion
	}
}
