/*
 * Describes a marker icon: image URLs, sizes, anchor points, print variants and a clickable image
 * map, plus an identifier kept in an encoded form. The ID setter encodes the name into strId and
 * the getter decodes it. IconMapID, ClientSideID, GetIcon and RenderString all work from the
 * encoded form, so the script variable and the lookup key agree. RenderString writes a GIcon
 * constructor and then one assignment for each property that is set. WriteXml and ReadXml save the
 * encoded ID and the other properties as child elements, nesting sizes through XmlSerializer and
 * splitting anchor points into X and Y elements.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Text;

namespace Tellelin.Map
{
	/// <summary>
	/// An icon used by markers on the map.
	/// </summary>
	[Serializable()]
	[PersistenceMode(PersistenceMode.InnerProperty)]
	public sealed class GoogleIcon : IXmlSerializable
	{
		#region Fields

		/// <summary>
		/// A flat list of coordinates read as X,Y pairs of corner points. RenderString emits it as
		/// a script array literal in the same order.
		/// </summary>
		private int[] arrImageMap;
		private GoogleSize sizSize;
		private GooglePoint poiAnchor;
		private GooglePoint poiShadow;
		private GoogleSize sizShadow;
		private GooglePoint infAnchor;
		/// <summary>
		/// Holds the encoded ID made by the ID setter. XML reading and the serialization
		/// constructor store their text here as it is, with no encoding.
		/// </summary>
		private string strId = null;
		private string strImage = null;
		private string strShadow = null;
		private string strPrintImage;
		private string strMozPrintImage;
		private string strPrintShadow;
		private string strTransparent;
		#endregion Fields 

		#region Properties

		#region ClassicIcon Properties

		/// <summary>
		/// The URL of the image that will be used as the Icon when printing.
		/// </summary>
		public String PrintImage
		{
			get
			{
				return this.strPrintImage;
			}
			set
			{
				this.strPrintImage = value;
			}
		}

		/// <summary>
		/// The URL of the image that will be used as the Icon when printing in Mozilla browsers.
		/// </summary>
		public String MozillaPrintImage
		{
			get
			{
				return this.strMozPrintImage;
			}
			set
			{
				this.strMozPrintImage = value;
			}
		}

		/// <summary>
		/// The URL of the image that will be used as the shadow for the Icon when printing.
		/// </summary>
		public String PrintShadow
		{
			get
			{
				return this.strPrintShadow;
			}
			set
			{
				this.strPrintShadow = value;
			}
		}

		/// <summary>
		/// The URL of a semi-transparent or transparent PNG image that is used to cover up the rectangular image background in Internet Explorer 6.
		/// </summary>
		public String Transparent
		{
			get
			{
				return this.strTransparent;
			}
			set
			{
				this.strTransparent = value;
			}
		}

		/// <summary>
		/// An array of integers specifying the X and Y coordinates of corner points in the icon image to be used as an HTML map area to detect mouseover and clicks.
		/// </summary>
		public int[] ImageMap
		{
			get
			{
				return this.arrImageMap;
			}
			set
			{
				this.arrImageMap = value;
			}
		}
		#endregion
		
		/// <summary>
		/// An identification string for the Icon.
		/// </summary>
		public string ID
		{
			get
			{
				if (!String.IsNullOrEmpty(this.strId))
				{
					// Undoes the setter's replacements for spaces, periods and commas. Every
					// character the setter turns into "__" comes back as a space, and characters
					// the setter removes do not come back.
					return strId.Replace("__", " ").Replace("$$", ".").Replace("��", ",");
				}
				else
				{
					return String.Empty;
				}
			}
			set
			{
				// Values such as "Bus stop.1" are stored as "Bus__stop$$1": space, hyphen, colon
				// and plus become "__", periods become "$$", commas become a marker string, and
				// characters such as ";", "&", "'" and "?" are removed. The value must not be
				// null, because Replace is called on it directly.
				strId = value.Replace(" ", "__").Replace("-", "__").Replace(":", "__").Replace(";", "").Replace("+", "__").Replace(".", "$$").Replace("&", "").Replace("'", "").Replace("(", "").Replace("@", "").Replace(")", "").Replace("/", "").Replace("?", "").Replace(",", "��").Replace("!", "").Replace("\n", "").Replace("\r", "");
			}
		}

		/// <summary>
		/// The encoded identification string of the Icon as used on the map.
		/// </summary>
		public string IconMapID
		{
			get
			{
				// Returns the stored form unchanged, for example "Bus__stop$$1". RenderString
				// assigns this key to the client object's ID, and GetIcon looks it up.
				return strId;
			}
		}

		/// <summary>
		/// The URL of the image that will be used as the Icon on the map.
		/// </summary>
		public String Image
		{
			get
			{
				return this.strImage;
			}
			set
			{
				this.strImage = value;
			}
		}

		/// <summary>
		/// The URL of the image that will be used as the shadow for the Icon on the map.
		/// </summary>
		public String Shadow
		{
			get
			{
				return this.strShadow;
			}
			set
			{
				this.strShadow = value;
			}
		}

		/// <summary>
		/// The overall height and width of the Icon image.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GoogleSize ImageSize
		{
			get
			{
				return sizSize;
			}
			set
			{
				sizSize = value;
			}
		}

		/// <summary>
		/// The Point on the map image that will be representative of the pin to the Icon and will be placed on the Latitude-Longitude location.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GooglePoint AnchorPoint
		{
			get
			{
				return this.poiAnchor;
			}
			set
			{
				this.poiAnchor = value;
			}
		}

		/// <summary>
		/// The anchoring Point on the shadow image that will line up with the pin on the image.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GooglePoint ShadowAnchorPoint
		{
			get
			{
				return this.poiShadow;
			}
			set
			{
				this.poiShadow = value;
			}
		}

		/// <summary>
		/// The overall height and width of the shadow image.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GoogleSize ShadowSize
		{
			get
			{
				return this.sizShadow;
			}
			set
			{
				this.sizShadow = value;
			}
		}

		/// <summary>
		/// The anchoring Point for the InfoBubbleTab for the Icon.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GooglePoint InfoWindowAnchor
		{
			get
			{
				return this.infAnchor;
			}
			set
			{
				this.infAnchor = value;
			}
		}
		#endregion Properties 

		#region Constructors

		public GoogleIcon()
		{

		}

		public GoogleIcon(String ID, String Image, String Shadow, GoogleSize ImageSize, GoogleSize ShadowSize, GooglePoint ImageAnchor, GooglePoint ShadowAnchor, GooglePoint InfoWindowAnchor)
		{
			this.ID = ID;
			this.Image = Image;
			this.Shadow = Shadow;
			this.ImageSize = ImageSize;
			this.AnchorPoint = ImageAnchor;
			this.ShadowAnchorPoint = ShadowAnchor;
			this.ShadowSize = ShadowSize;
			this.InfoWindowAnchor = InfoWindowAnchor;
		}

		public GoogleIcon(String ID, String Image, GoogleSize ImageSize, GooglePoint ImageAnchor, GooglePoint InfoWindowAnchor)
		{
			this.ID = ID;
			this.Image = Image;
			this.ImageSize = ImageSize;
			this.AnchorPoint = ImageAnchor;
			this.InfoWindowAnchor = InfoWindowAnchor;
		}

		/// <summary>
		/// Copies the stored ID and Image text straight into the fields, so the ID is taken as
		/// already encoded. All other properties stay unset.
		/// </summary>
		internal GoogleIcon(SerializationInfo info, StreamingContext context)
		{
			strId = info.GetString("ID");
			strImage = info.GetString("Image");
		}
		#endregion Constructors 

		#region Methods

		// Public Methods

		public static string GetIcon(GoogleMap Map, GoogleIcon Icon)
		{
			// Builds a script expression, not a value. For map "map1" and stored ID "Bus__stop" it
			// returns "tellelin.map.getItem('Bus__stop',map1arrIc)"; the second argument is a
			// script name made of the map's ClientID followed by "arrIc".
			return String.Format("tellelin.map.getItem('{0}',{1}arrIc)", Icon.IconMapID, Map.ClientID);
		}

		public string ClientSideID(GoogleMap Map)
		{
			// Uses the encoded ID, so map "map1" with ID "Bus stop" yields the variable
			// "map1iconBus__stop".
			return Map.ClientID + "icon" + strId;
		}

		// Internal Methods

		internal string RenderString(GoogleMap Map)
		{
			string ID = ClientSideID(Map);

			StringBuilder sb = new StringBuilder();

			// Every later line assigns a property on this variable, so the declaration has to come
			// first.
			sb.Append("var " + ID + " = new GIcon(); ");

			if (!String.IsNullOrEmpty(this.Image))
			{
				sb.Append(ID + ".image = \"" + this.Image + "\"; ");
			}
			if (!String.IsNullOrEmpty(this.Shadow))
			{
				sb.Append(ID + ".shadow = \"" + this.Shadow + "\"; ");
			}
			// The size and point objects are placed after "new ", so their ToString output becomes
			// the rest of a script constructor expression.
			if (this.ImageSize != null)
			{
				sb.Append(ID + ".iconSize = new " + this.ImageSize.ToString() + "; ");
			}
			if (this.ShadowSize != null)
			{
				sb.Append(ID + ".shadowSize = new " + this.ShadowSize.ToString() + "; ");
			}
			if (this.AnchorPoint != null)
			{
				sb.Append(ID + ".iconAnchor = new " + this.AnchorPoint.ToString() + "; ");
			}
			if (this.InfoWindowAnchor != null)
			{
				sb.Append(ID + ".infoWindowAnchor = new " + this.InfoWindowAnchor.ToString() + "; ");
			}
			if (!string.IsNullOrEmpty(this.strPrintImage))
			{
				sb.Append(string.Format("{0}.printImage = \"{1}\"; ", ID, this.PrintImage));
			}
			if (!string.IsNullOrEmpty(this.strMozPrintImage))
			{
				sb.Append(string.Format("{0}.mozPrintImage = \"{1}\"; ", ID, this.MozillaPrintImage));
			}
			if (!string.IsNullOrEmpty(this.strPrintShadow))
			{
				sb.Append(string.Format("{0}.printShadow = \"{1}\"; ", ID, this.PrintShadow));
			}
			if (!string.IsNullOrEmpty(this.strTransparent))
			{
				sb.Append(string.Format("{0}.transparent = \"{1}\"; ", ID, this.Transparent));
			}
			// Each integer is turned into text and the values are joined with commas. {1,2,3,4}
			// gives "imageMap = [1,2,3,4]", and an empty array gives "[]".
			if (this.arrImageMap != null)
			{
				string[] arr = new string[this.ImageMap.Length];
				
				for (int i = 0; i < this.ImageMap.Length; i++)
				{
					arr[i] = this.ImageMap[i].ToString();
				}

				sb.Append(string.Format("{0}.imageMap = [{1}]; ", ID, string.Join(",", arr)));
			}

			// Sets the client object's ID to the encoded ID, which is the same key GetIcon passes
			// to getItem.
			sb.Append(string.Format("{0}.ID = '{1}';", ID, this.IconMapID));

			return sb.ToString();
		}
		#endregion Methods 

		#region Implementation of IXmlSerializable
		System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
		{
			return null;
		}

		void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
			while (!reader.EOF)
			{
				// Only children of the root (depth 1) are handled. ReadElementContentAs* consumes
				// the whole element, and every other path calls Read, so the loop always advances.
				// An empty element is skipped and leaves its field unchanged.
				if (reader.IsStartElement() && reader.Depth == 1)
				{
					if (!reader.IsEmptyElement)
					{
						switch (reader.Name)
						{
							case "ID":
								// Stored without going through the ID setter, because WriteXml
								// writes the value already encoded.
								this.strId = reader.ReadElementContentAsString();
								break;
							case "Image":
								this.strImage = reader.ReadElementContentAsString();
								break;
							case "Shadow":
								this.strShadow = reader.ReadElementContentAsString();
								break;
							case "Size":
								// The subtree reader starts at depth 0 on the Size element, so its
								// depth-1 child is the serialized size. The concrete type comes
								// from that child's "Type" attribute. A child without the
								// attribute, or one naming a type that is not a GoogleSize, is
								// passed over.
								XmlReader rdrImageSize = reader.ReadSubtree();

								while (!rdrImageSize.EOF)
								{
									if (rdrImageSize.IsStartElement() && rdrImageSize.Depth == 1)
									{
										Type type = String.IsNullOrEmpty(rdrImageSize["Type"]) ? null : Type.GetType(rdrImageSize["Type"]);
										if (type != null && typeof(GoogleSize).IsAssignableFrom(type))
										{
											this.sizSize = (GoogleSize)(new XmlSerializer(type)).Deserialize(rdrImageSize.ReadSubtree()); 
										}
										else
										{
											rdrImageSize.Read();
										}
									}
									else
									{
										rdrImageSize.Read();
									}
								}
								break;
							case "AnchorX":
								// The point is created on first use, so AnchorX and AnchorY may
								// arrive in either order and fill the same point. If only one of
								// them arrives, the other coordinate keeps the value a new
								// GooglePoint starts with.
								if (this.poiAnchor == null)
								{
									this.poiAnchor = new GooglePoint();
								}
								this.poiAnchor.X = reader.ReadElementContentAsInt();
								break;
							case "AnchorY":
								if (this.poiAnchor == null)
								{
									this.poiAnchor = new GooglePoint();
								}
								this.poiAnchor.Y = reader.ReadElementContentAsInt();
								break;
							case "ShadowPointX":
								if (this.poiShadow == null)
								{
									this.poiShadow = new GooglePoint();
								}
								this.poiShadow.X = reader.ReadElementContentAsInt();
								break;
							case "ShadowPointY":
								if (this.poiShadow == null)
								{
									this.poiShadow = new GooglePoint();
								}
								this.poiShadow.Y = reader.ReadElementContentAsInt();
								break;
							// Read the same way as Size, but into the shadow size field.
							case "ShadowSize":
								XmlReader rdrShadowSize = reader.ReadSubtree();

								while (!rdrShadowSize.EOF)
								{
									if (rdrShadowSize.IsStartElement() && rdrShadowSize.Depth == 1)
									{
										Type type = String.IsNullOrEmpty(rdrShadowSize["Type"]) ? null : Type.GetType(rdrShadowSize["Type"]);
										if (type != null && typeof(GoogleSize).IsAssignableFrom(type))
										{
											this.sizShadow = (GoogleSize)(new XmlSerializer(type)).Deserialize(rdrShadowSize.ReadSubtree()); 
										}
										else
										{
											rdrShadowSize.Read();
										}
									}
									else
									{
										rdrShadowSize.Read();
									}
								}
								break;
							case "InfoAnchorX":
								if (this.infAnchor == null)
								{
									this.infAnchor = new GooglePoint();
								}
								this.infAnchor.X = reader.ReadElementContentAsInt();
								break;
							case "InfoAnchorY":
								if (this.infAnchor == null)
								{
									this.infAnchor = new GooglePoint();
								}
								this.infAnchor.Y = reader.ReadElementContentAsInt();
								break;
							case "PrintImage":
								this.strPrintImage = reader.ReadElementContentAsString();
								break;
							case "MozPrintImage":
								this.strMozPrintImage = reader.ReadElementContentAsString();
								break;
							case "PrintShadow":
								this.strPrintShadow = reader.ReadElementContentAsString();
								break;
							case "Transparent":
								this.strTransparent = reader.ReadElementContentAsString();
								break;
							case "ImageMap":
								XmlSerializer xsImageMap = new XmlSerializer(typeof(int[]));
								XmlReader rdrImageMap = reader.ReadSubtree();
								// The first Read moves onto the ImageMap element and the second
								// onto its content. MoveToContent then skips whitespace, so the
								// deserializer starts on the array element that WriteXml placed
								// inside ImageMap. Closing the subtree leaves the outer reader on
								// the ImageMap end element, which the loop then moves past.
								rdrImageMap.Read();
								rdrImageMap.Read();
								rdrImageMap.MoveToContent();
								this.arrImageMap = (int[])xsImageMap.Deserialize(rdrImageMap);
								rdrImageMap.Close();
								break;
							default:
								// An unknown element is stepped into. Its own children sit at
								// depth 2 and are skipped by the outer else branch.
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
			// Records the runtime type name so a reader can pick the class to create, as the size
			// and position readers do with this attribute.
			writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);

			// Writes the encoded ID, the form that ReadXml stores back into strId.
			writer.WriteElementString("ID", this.strId);

			if (!String.IsNullOrEmpty(this.strImage))
			{
				writer.WriteElementString("Image", this.strImage);
			}

			if (!String.IsNullOrEmpty(this.strShadow))
			{
				writer.WriteElementString("Shadow", this.strShadow);
			}

			// Each optional part is written only when it is set, so ReadXml leaves any missing
			// part null or empty.
			if (this.sizSize != null)
			{
				writer.WriteStartElement("Size");
				// The size is wrapped in a Size element. ReadXml reads the wrapper's child and
				// restores the size only if that child carries a usable Type attribute.
				XmlSerializer xsSize = new XmlSerializer(typeof(GoogleSize));
				xsSize.Serialize(writer, this.sizSize);
				writer.WriteEndElement();
			}

			// A point is split into separate X and Y elements, which ReadXml puts back together
			// into one point.
			if (this.poiAnchor != null)
			{
				writer.WriteStartElement("AnchorX");
				writer.WriteValue(this.poiAnchor.X);
				writer.WriteEndElement();

				writer.WriteStartElement("AnchorY");
				writer.WriteValue(this.poiAnchor.Y);
				writer.WriteEndElement();
			}

			if (this.poiShadow != null)
			{
				writer.WriteStartElement("ShadowPointX");
				writer.WriteValue(this.poiShadow.X);
				writer.WriteEndElement();

				writer.WriteStartElement("ShadowPointY");
				writer.WriteValue(this.poiShadow.Y);
				writer.WriteEndElement();
			}

			if (this.sizShadow != null)
			{
				writer.WriteStartElement("ShadowSize");
				XmlSerializer xsShadow = new XmlSerializer(typeof(GoogleSize));
				xsShadow.Serialize(writer, this.sizShadow);
				writer.WriteEndElement();
			}

			if (this.infAnchor != null)
			{
				writer.WriteStartElement("InfoAnchorX");
				writer.WriteValue(this.infAnchor.X);
				writer.WriteEndElement();

				writer.WriteStartElement("InfoAnchorY");
				writer.WriteValue(this.infAnchor.Y);
				writer.WriteEndElement();
			}

			if (!string.IsNullOrEmpty(this.strPrintImage))
			{
				writer.WriteElementString("PrintImage", this.strPrintImage);
			}
			if (!string.IsNullOrEmpty(this.strMozPrintImage))
			{
				writer.WriteElementString("MozPrintImage", this.strMozPrintImage);
			}
			if (!string.IsNullOrEmpty(this.strPrintShadow))
			{
				writer.WriteElementString("PrintShadow", this.strPrintShadow);
			}
			if (!string.IsNullOrEmpty(this.strTransparent))
			{
				writer.WriteElementString("Transparent", this.strTransparent);
			}
			if (this.arrImageMap != null)
			{
				// The int array is serialized inside an ImageMap wrapper, and ReadXml steps over
				// this wrapper before deserializing.
				writer.WriteStartElement("ImageMap");
				XmlSerializer xsImageMap = new XmlSerializer(typeof(int[]));
				xsImageMap.Serialize(writer, this.arrImageMap);
				writer.WriteEndElement();
			}
		}
		#endregion
	}
}
