/*
 * Wraps a remote feed as a map overlay that the client loads through GGeoXml. RenderString, Show
 * and Hide all address the same client variable built by ClientSideID, with Show and Hide looking
 * it up in the map's overlay array. ToKML parses the URL into overlays and converts them, while
 * the other text exports return empty strings. Bounds are kept only as stored data and round-trip
 * through XML as a colon-separated string.
 */
using System;
using System.Web;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Text;
using System.Web.UI;


namespace Tellelin.Map
{
	/// <summary>
	/// This overlay is used to show a KML overlay on the map
	/// It uses the GGeoXml overlay
	/// </summary>
	[Serializable()]
	public class GoogleGeoXml : GoogleOverlay
	{
		/// <summary>
		/// Defaults to a new GoogleBounds; only the three-argument constructor or ReadXml replace
		/// it.
		/// </summary>
		GoogleBounds gbBounds=new GoogleBounds();
		string strUrl=string.Empty;
		#region Constructors
		public GoogleGeoXml() : base() { }
		public GoogleGeoXml(string ID, string URL, GoogleBounds Bounds)
			: this(ID,URL)
		{
            gbBounds = Bounds;
		}
        public GoogleGeoXml(string ID, string URL)
            : this()
        {
            this.ID = ID;
            strUrl = URL;
        }
		#endregion
        public override string RenderString(GoogleMap Map)
        {
			// The URL goes into a single-quoted script string, script-encoded. The ID property set on
			// the client is the full client-side ID, not the plain ID.
			return string.Format("var {0} = new GGeoXml('{1}'); {0}.ID = \"{0}\"; ", this.ClientSideID(Map),HttpUtility.JavaScriptStringEncode(strUrl));
        }
        public override string ClientSideID(GoogleMap Map)
        {
            // Spaces, dots and commas are stripped from the ID: map "map1" with ID "a. b,c" gives
            // "map1ggxabc", so IDs such as "a.b" and "ab" map to the same client variable.
            return string.Format("{0}ggx{1}", Map.ClientID, this.ID.Replace(" ","").Replace(".","").Replace(",",""));
        }
		/// <summary>
		/// Render the js to display this overlay
		/// </summary>
		public string Show(GoogleMap Map)
		{
			// Looks the overlay up by client ID in the array named after the map's client ID
			// followed by "arrOv".
			return string.Format("tellelin.map.getItem('{0}', {1}arrOv).show(); ", this.ClientSideID(Map), Map.ClientID);
		}
		/// <summary>
		/// Render the js to hide this overlay
		/// </summary>
		public string Hide(GoogleMap Map)
		{
			return string.Format("tellelin.map.getItem('{0}', {1}arrOv).hide(); ", this.ClientSideID(Map), Map.ClientID);
		}
        #region Output as text
        /// <summary>
		/// Get the KML output for this overlay
		/// </summary>
        public override string ToKML(string Name,bool StandAlone)
        {
			// An empty URL yields an empty string rather than an empty KML document.
			if(string.IsNullOrEmpty(this.strUrl)) return string.Empty;
			//if its a KML, parse it to get the overlay text.
			GoogleOverlayCollection gocPoly = new GoogleOverlayCollection(strUrl, true);
			// A stand-alone request returns the collection's complete KML; otherwise each
			// overlay's fragment is concatenated for embedding in a larger document.
			if(StandAlone) return gocPoly.ToKML(Name);
			else
			{
				StringBuilder strb = new StringBuilder();
				for(int i = 0;i<gocPoly.Count;i++)
				{
					strb.Append(gocPoly[i].ToKML(Name,false));
				}
				return strb.ToString();
			}
        }
        /// <summary>
        /// This overlay produces no text for the line-string and WKT forms, so each returns an
        /// empty string.
        /// </summary>
        public override string ToLineString2D(string Name, string seperator)
        {
			return string.Empty;
        }
        public override string ToWKT2D(string Name, bool GeographyCoordinates)
        {
			return string.Empty;
        }
        public override string ToWKT2DReversed(string Name, bool GeographyCoordinates)
        {
			return string.Empty;
        }
        public override string EndPointsLineString(string Name, string seperator)
        {
			return string.Empty;
        }
        public override string EndPointsWKT(string Name, string seperator)
        {
			return string.Empty;
        }
        public override string ToString()
        {
			return this.strUrl;
        }
        #endregion
		public override GoogleBounds Bounds
		{
			get { return this.gbBounds;}
		}
		[PersistenceMode(PersistenceMode.Attribute)]
		public string URL
		{
			get { return this.strUrl; }
			set { this.strUrl = value; }
		}
        #region IXmlSerializable Members

        public override void ReadXml(System.Xml.XmlReader reader)
        {
            while (!reader.EOF)
            {
                // Matches start elements by name at any depth, without the depth and empty-element
                // checks of the tile layer readers, and steps over everything else.
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
						case "ID" :
							this.ID=reader.ReadElementContentAsString();
							break;
						case "URL" :
							this.strUrl=reader.ReadElementContentAsString();
							break;
						case "Bounds" :
							// Expects four colon-separated numbers in the order WriteXml produces,
							// each parsed with GoogleCulture: "1.5:2:3:4" splits into 1.5, 2, 3
							// and 4; fewer than four parts throws IndexOutOfRangeException.
							string[] b = reader.ReadElementContentAsString().Split(new char[]{':'});
							gbBounds = new GoogleBounds(
								double.Parse(b[0],Tellelin.Map.Accessories.MapUtils.GoogleCulture),
								double.Parse(b[1],Tellelin.Map.Accessories.MapUtils.GoogleCulture),
								double.Parse(b[2],Tellelin.Map.Accessories.MapUtils.GoogleCulture),
								double.Parse(b[3],Tellelin.Map.Accessories.MapUtils.GoogleCulture)
							);
							break;
                        default:
                            reader.Read();
							break;
                    }
                }
                else
                    reader.Read();
            }
            reader.Close();
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
			// ID and URL are written even when empty; Bounds is skipped only when null.
			writer.WriteAttributeString("Type",this.GetType().AssemblyQualifiedName);
			writer.WriteElementString("ID",ID);
            writer.WriteElementString("URL",this.strUrl);
			// Each number uses GoogleCulture so the colon-separated text parses back the same way
			// on read.
			if(this.gbBounds != null) writer.WriteElementString("Bounds",
				string.Format("{0}:{1}:{2}:{3}", 
					gbBounds.MinLatitude.ToString(Tellelin.Map.Accessories.MapUtils.GoogleCulture),
					gbBounds.MinLongitude.ToString(Tellelin.Map.Accessories.MapUtils.GoogleCulture), 
					gbBounds.MaxLatitude.ToString(Tellelin.Map.Accessories.MapUtils.GoogleCulture), 
					gbBounds.MaxLongitude.ToString(Tellelin.Map.Accessories.MapUtils.GoogleCulture)));
			}
        #endregion
    }
}
