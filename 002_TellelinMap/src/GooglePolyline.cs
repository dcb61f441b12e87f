using System;
using System.Web.UI;
using System.Collections.Generic;
using System.Drawing;
using Tellelin.Map.Accessories;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Globalization;
using System.IO;
using System.Web;

namespace Tellelin.Map
{

    /// <summary>
    /// A line overlay rendered as a client-side GPolyline script, exported to KML, GPX and WKT, and
    /// persisted as XML through ReadXml and WriteXml.
    /// </summary>
    [Serializable, PersistenceMode(PersistenceMode.InnerProperty)]
    public class GooglePolyline : GoogleOverlay
    {

        /// <summary>
        /// These defaults (blue, width 3, opacity 0.5) match the values WriteXml leaves out, so
        /// changing one here changes what an element absent from stored XML means.
        /// </summary>
        List<GoogleLatLng> gPoints = new List<GoogleLatLng>();
        Color colColor = System.Drawing.Color.Blue;
        int intWidth = 3;
        double dblOpacity = 0.5;
        GooglePolylineOptions optOptions;
        PolylineClientSideHandlers ch;


        #region Properties
        [PersistenceMode(PersistenceMode.Attribute)]
        public Color Color
        {
            get { return colColor; }
            set { colColor = value; }
        }
        [PersistenceMode(PersistenceMode.Attribute)]
        public int Width
        {
            get { return intWidth; }
            // Values below 1 are raised to 1, so Width is never zero or negative; ReadXml writes
            // the field directly and skips this clamp.
            set 
            {
                if (value < 1)
                {
                    value = 1;
                }
                intWidth = value; 
            }
        }
        [PersistenceMode(PersistenceMode.Attribute)]
        public double Opacity
        {
            get { return dblOpacity; }
            // Clamped to the range 0 to 1, for example -0.2 becomes 0 and 1.7 becomes 1. ReadXml
            // sets the field directly and skips this clamp.
            set 
            {
                if (value < 0)
                {
                    dblOpacity = 0;
                }
                else if (value > 1)
                {
                    dblOpacity = 1;
                }
                else
                {
                    dblOpacity = value;
                }
            }
        }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<GoogleLatLng> Points
        {
            get { return gPoints; }
            // Assigns the caller's list itself rather than a copy, so later changes to that list
            // also change this line.
            set { gPoints = value; }
        }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GooglePolylineOptions Options
        {
            // Created on first read, so reading Options makes it non-null and RenderString, ToKML
            // and WriteXml then emit it.
            get
            {
                if (optOptions == null)
                {
                    optOptions = new GooglePolylineOptions();
                }
                return optOptions;
            }
            set { optOptions = value; }
        }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public PolylineClientSideHandlers ClientsideHandlers
        {
            // Created on first read, so merely reading ClientsideHandlers makes RenderString emit
            // handler script.
            get
            {
                if (ch == null)
                {
                    ch = new PolylineClientSideHandlers();
                }
                return ch;
            }
            set { ch = value; }
        }
        public override GoogleBounds Bounds
        {
            // Returns null for a line with no points; otherwise the box starts at the first point
            // and grows to take in each remaining point.
            get
            {
                if (gPoints.Count > 0)
                {
                    GoogleBounds gb = new GoogleBounds(gPoints[0].Latitude, gPoints[0].Longitude, gPoints[0].Latitude, gPoints[0].Longitude);
                    if (gPoints.Count > 1)
                    {
                        for (int i = 1; i < gPoints.Count; i++)
                        {
                            gb.Add(gPoints[i]);
                        }
                    }
                    return gb;
                }
                return null;
            }
        } 
        #endregion

        #region ClientSideID
        /// <summary>
        /// Calculates The ClientSide Object Name to be used in an object reference
        /// This works because, Client-side variables must be unique,
        /// but the prefix may change if GooglePolyline controls are nested in ASP.NET 
        /// NamingContainer controls
        /// </summary>
        /// <param name="Map">The Map that contains the GooglePolyline</param>
        public override string ClientSideID(GoogleMap Map)
        {
            // Spaces, dots, commas and both quote characters are stripped from ID so the result
            // can serve as a JavaScript identifier. IDs that differ only in those characters
            // produce the same name.
            return Map.ClientID + "polyline" + ID.Replace(" ", "").Replace(".", "").Replace(",", "").Replace("\"", "").Replace("'", "");
        } 
        #endregion


        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public GooglePolyline()
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ID">The ID</param>
        public GooglePolyline(string ID)
            : this()
        {
            this.ID = ID;
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ID">The ID</param>
        /// <param name="Points">A list of Points to be added</param>
        public GooglePolyline(string ID, List<GoogleLatLng> Points)
            : this(ID)
        {
            this.Points = Points;
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ID">The ID</param>
        /// <param name="Points">The Points in Binary Format</param>
        public GooglePolyline(string ID, byte[] Points)
            : this(ID, GooglePolyline.ReadPointsFromByteArray(Points))
        {

        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ID">The ID</param>
        /// <param name="Points">A list of Points to be added</param>
        /// <param name="Color">The color of the line</param>
        /// <param name="Width">The width of the line</param>
        public GooglePolyline(string ID, List<GoogleLatLng> Points, Color Color, int Width)
            : this(ID, Points)
        {
            this.Color = Color;
            this.Width = Width;
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ID">The ID</param>
        /// <param name="Points">A list of Points to be added</param>
        /// <param name="Color">The color of the line</param>
        /// <param name="Width">The width of the line</param>
        public GooglePolyline(string ID, byte[] Points, Color Color, int Width)
            : this(ID, GooglePolyline.ReadPointsFromByteArray(Points), Color, Width)
        {

        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ID">The ID</param>
        /// <param name="Points">A list of Points to be added</param>
        /// <param name="Color">The color of the line</param>
        /// <param name="Width">The width of the line</param>
        /// <param name="Opacity">The line opacity</param>
        public GooglePolyline(string ID, List<GoogleLatLng> Points, Color Color, int Width, double Opacity)
            : this(ID, Points, Color, Width)
        {
            this.Opacity = Opacity;
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ID">The ID</param>
        /// <param name="Points">A list of Points to be added converted to binary format</param>
        /// <param name="Color">The color of the line</param>
        /// <param name="Width">The width of the line</param>
        /// <param name="Opacity">The line opacity</param>
        public GooglePolyline(string ID, byte[] Points, Color Color, int Width, double Opacity)
            : this(ID, GooglePolyline.ReadPointsFromByteArray(Points), Color, Width, Opacity)
        {

        } 
        #endregion


        /// <summary>
        /// Draws a line resembling a circle on the map.
        /// </summary>
        /// <param name="Center">The center point.</param>
        /// <param name="Radius">The radius.</param>
        /// <param name="Unit">The Unit.</param>
        /// <param name="Segments">The number segmented points to make up the circle.</param>
        /// <returns>A list of points that when connected, form a polyline</returns>
        public static List<GoogleLatLng> DrawCircle(GoogleLatLng Center, double Radius, Units Unit, int Segments)
        {
            List<GoogleLatLng> gllReturn = new List<GoogleLatLng>();
            // Segments + 1 points are produced so the last point repeats the first at 360 degrees
            // and closes the ring; for example, Segments = 4 gives bearings 0, 90, 180, 270 and
            // 360.
            double dblAngle = 360.0 / Segments;
            for (int i = 0; i <= Segments; i++)
            {
                GoogleLatLng gllNext = MapCalculations.CalculatePoint(Center, Radius, dblAngle * i, Unit);
                gllReturn.Add(gllNext);
            }
            return gllReturn;
        }

        /// <summary>
        /// Returns a Polyline that does not reference the object instance used by this object's properties.
        /// Note: The returned object is not assigned to a Map, and must be passed to the GoogleMap's AddOverlay method.
        /// </summary>
        /// <param name="newID">The ID to be assigned to the new object.</param>
        /// <returns>A new GooglePolyline object whos properties are assigned the same values as this newly cloned object. 
        /// The new properties do not point to the reference object, and can be altered independent of this object.</returns>
        public GooglePolyline Clone(string newID)
        {
            // Each point is cloned so the copy's points can change independently; Options and
            // ClientsideHandlers are not carried over.
            GooglePolyline ngpClone = new GooglePolyline(newID, new List<GoogleLatLng>(), Color, Width, Opacity);
            foreach (GoogleLatLng p in Points)
            {
                ngpClone.Points.Add(p.Clone());
            }

            return ngpClone;

        }

        /// <summary>
        /// Returns a value indicating whether the specified LatLng is contained within the polygon formed by this line's points.
        /// It is provided as a convenience to calling methods that accept GooglePolyline or GooglePolygon overlays as parameters.
        /// </summary>
        /// <param name="Point">The LatLng point to seek.</param>
        /// <returns>True if the point lies within the polygon formed by this line's points.</returns>
        public bool Contains(GoogleLatLng Point)
        {
            // The implicit conversion operator below builds a polygon from this line's points, so
            // the point-in-polygon test runs on that shape.
            GooglePolygon gpChild = this;
            return gpChild.Contains(Point);
            
        }

        /// <summary>
        /// Removes and Re-Adds this Polyline to the Map.
        /// </summary>
        /// <param name="Map">The GoogleMap .NET object</param>
        public string Redraw(GoogleMap Map)
        {
            // The removal script comes before the add script so the client drops the old object
            // before one with the same client-side ID is recreated.
            return Map.RemoveOverlay(this) + Map.AddOverlay(this);
        }
        /// <summary>
        /// Removes and Re-Adds this Polyline to the Map.
        /// </summary>
        /// <param name="Map">The GoogleMap .NET object</param>
        /// <param name="Persist">True to save the overlay state, false to update the client only</param>
        public string Redraw(GoogleMap Map, bool Persist)
        {
            if (Persist)
            {
                // Marks the overlay collection as changed so the new state is saved as well as
                // sent to the client.
                Map.Overlays.StateChanged = true;
            }
            return Map.RemoveOverlay(this) + Map.AddOverlay(this);
        }
        /// <summary>
        /// Enables editing this Polyline.
        /// </summary>
        public string EnableEditing(GoogleMap Map)
        {
            return EnableEditing(Map, null);
        }
        /// <summary>
        /// Enables editing this Polyline, with custom settings.
        /// </summary>
        public string EnableEditing(GoogleMap Map, GooglePolyEditingOptions Options)
        {
            // A null Options gives an empty argument list, so the client call uses its own
            // defaults.
            return string.Format("{0}.enableEditing({1}); ", ClientSideID(Map), Options == null ? string.Empty : Options.ToString());
        }
        /// <summary>
        /// Enables editing this Polyline, with custom settings.
        /// </summary>
        public static string EnableEditing()
        {
            // Uses the "this" form for script that runs in the polyline's own client context, such
            // as a handler body.
            return EnableEditing(new GooglePolyEditingOptions());
        }
        /// <summary>
        /// Enables editing this Polyline, with custom settings.
        /// </summary>
        public static string EnableEditing(GooglePolyEditingOptions Options)
        {
            return string.Format("this.enableEditing({0}); ", Options == null ? string.Empty : Options.ToString());
        }
        /// <summary>
        /// Disables editing this Polyline.
        /// </summary>
        public string DisableEditing(GoogleMap Map)
        {
            return string.Format("{0}.disableEditing(); ", ClientSideID(Map));
        }
        /// <summary>
        /// Disables editing this Polyline.
        /// </summary>
        public static string DisableEditing()
        {
            return "this.disableEditing(); ";
        }

        /// <summary>
        /// Clones this GooglePolyline, and returns a new GooglePolyline that contains only a segment of this current GooglePolyline
        /// </summary>
        /// <param name="startPoint">The Starting point of the segment.</param>
        /// <param name="endPoint">The End point of the segment.</param>
        public GooglePolyline GetSegment(GoogleLatLng startPoint, GoogleLatLng endPoint)
        {
            GooglePolyline gpReturn = new GooglePolyline();
            // The private fields are copied directly so Options is not forced into existence on
            // this line, and both clamps are bypassed.
            gpReturn.colColor = this.colColor;
            gpReturn.Opacity = this.Opacity;
            gpReturn.intWidth = this.intWidth;
            gpReturn.optOptions = new GooglePolylineOptions();
            if (this.optOptions != null)
            {
                gpReturn.optOptions.Clickable = this.optOptions.Clickable;
                gpReturn.optOptions.Description = this.optOptions.Description;
                gpReturn.optOptions.Geodesic = this.optOptions.Geodesic;
                gpReturn.optOptions.ID = this.optOptions.ID;
                gpReturn.optOptions.Name = this.optOptions.Name;
                gpReturn.optOptions.Outline = this.optOptions.Outline;
            }
            // The first point equal to each end is used. If endPoint comes before startPoint the
            // count drops to 0 and the segment is empty, and a missing end point also gives an
            // empty segment.
            int StartIndex = this.Points.IndexOf(this.Points.Find(delegate(GoogleLatLng ll) { return ll.Equals(startPoint); }));
            int EndIndex = this.Points.IndexOf(this.Points.Find(delegate(GoogleLatLng ll) { return ll.Equals(endPoint); }));
            if (StartIndex > -1 && EndIndex > -1)
            {
                // GetRange copies the point references into a new list; the GoogleLatLng objects
                // themselves are shared with this line.
                gpReturn.Points = this.Points.GetRange(StartIndex, Math.Max(0, EndIndex - StartIndex + 1)); ;
            }
            else
            {
                gpReturn.Points = new List<GoogleLatLng>();
            }
            return gpReturn;
        }

        #region Override and Operator Methods
        /// <summary>
        /// Returns a String that represents the current Object.
        /// </summary>
        /// <returns>A System.String that represents the current Object. This Overlay's ID property.</returns>
        public override string ToString()
        {
            return ID;
        } 

        /// <summary>
        /// Returns a String containing all Points in this current GooglePolyline in proper encoding format,
        /// which can be decoded on the Client-side. If loaded directly in a Browser through Javascript,
        /// the Google Maps API will properly display the encoded polyline.
        /// </summary>
        /// <returns>string containing encoded points</returns>
        public string ToEncodedString()
        {
            return MapUtils.EncodePoints(Points);
        } 

        /// <summary>
        /// Forms a client-side script string that creates this line with its options and points.
        /// </summary>
        public override string RenderString(GoogleMap Map)
        {
            StringBuilder sbBuilder = new StringBuilder();
            // A fixed en-US culture keeps '.' as the decimal separator, so the emitted JavaScript
            // stays valid under cultures that write a comma.
            CultureInfo ciCulture = new CultureInfo("en-US", false);
            
            sbBuilder.Append(string.Format("var {0} = new GPolyline([", ClientSideID(Map)));
            for (int i = 0; i < Points.Count; i++)
            {
                // The separator goes between points only, never after the last, so the array
                // literal has no trailing comma.
                sbBuilder.Append("new GLatLng(" + Points[i].Latitude.ToString(ciCulture) + ", " + Points[i].Longitude.ToString(ciCulture) + ")");
                if (i != Points.Count - 1)
                {
                    sbBuilder.Append(", ");
                }
            }
            sbBuilder.Append(string.Format("], \"{0}\", {1}, {2}", MapUtils.ColorToHex(Color), Width.ToString(), Opacity.ToString(ciCulture)));

            if (optOptions != null)
            {
                sbBuilder.Append(string.Format(", {0}", optOptions.ToString()));
            }
            sbBuilder.Append("); ");

            //Set Client-side ID on Overlay Object
            sbBuilder.Append(string.Format("{0}.ID = \"{0}\"; ", ClientSideID(Map)));

            if (ch != null)
            {
                sbBuilder.Append(ch.RenderString(Map, this));
            }

            return sbBuilder.ToString();
        } 

        /// <summary>
        /// Renders a Google Earth KML string representing this Polyline.
        /// </summary>
        /// <param name="Name">A Name for the KML</param>
        /// <param name="StandAlone">Indicates whether to make the output StandAlone, for download, or inclusion in another KML file</param>
        public override string ToKML(string Name, bool StandAlone)
        {
            string ReturnValue;
            MemoryStream KmlStream = new MemoryStream();
            XmlTextWriter KmlWriter = new XmlTextWriter(KmlStream, Encoding.UTF8);
            KmlWriter.QuoteChar = "\"".ToCharArray()[0];
            // The reader is read only after Flush and rewinding the stream to position 0,
            // otherwise buffered output would be lost or nothing would be read.
            StreamReader KmlReader = new StreamReader(KmlStream);

            if (StandAlone)
            {
                KmlWriter.WriteStartDocument();
                KmlWriter.WriteStartElement("kml", "http://earth.google.com/kml/2.0");
                KmlWriter.WriteStartElement("Folder");
                KmlWriter.WriteElementString("name", HttpUtility.HtmlEncode(Name));
                KmlWriter.WriteElementString("open", "1");
            }

            KmlWriter.WriteStartElement("Placemark");
            if (optOptions != null)
            {
                if (!string.IsNullOrEmpty(optOptions.Name))
                {
                    KmlWriter.WriteElementString("name", optOptions.Name);
                }
                else
                {
                    KmlWriter.WriteElementString("name", ID);
                }
                if (!string.IsNullOrEmpty(optOptions.Description))
                {
                    KmlWriter.WriteStartElement("description");
                    KmlWriter.WriteCData(optOptions.Description);
                    KmlWriter.WriteEndElement();
                }
            }
            KmlWriter.WriteStartElement("Style");
            KmlWriter.WriteStartElement("LineStyle");
            // KML colours are written alpha first; for example, opacity 0.5 gives
            // Convert.ToByte(127.5), which rounds to 128 (hex 80), so blue becomes
            // 80ff0000. Blue, green and red follow alpha in that order.
            KmlWriter.WriteElementString("color", string.Format("{0:x2}{1:x2}{2:x2}{3:x2}", Convert.ToByte(this.Opacity * 255), this.Color.B, this.Color.G, this.Color.R));
            KmlWriter.WriteElementString("width", this.Width.ToString());
            KmlWriter.WriteEndElement();
            KmlWriter.WriteEndElement();

            KmlWriter.WriteStartElement("LineString");
            KmlWriter.WriteStartElement("coordinates");
            KmlWriter.WriteString("\n");
            StringBuilder KmlBuilder = new StringBuilder();
            // KML coordinates are longitude first, with altitude fixed at 0, and tuples are
            // separated by spaces with none after the last.
            for (int i = 0; i < Points.Count; i++)
            {
                if (i == Points.Count - 1)
                {
                    KmlBuilder.Append(string.Format("{0},{1},0",
                        this.Points[i].Longitude.ToString(MapUtils.GoogleCulture),
                        this.Points[i].Latitude.ToString(MapUtils.GoogleCulture)));
                }
                else
                {
                    KmlBuilder.Append(string.Format("{0},{1},0 ",
                        this.Points[i].Longitude.ToString(MapUtils.GoogleCulture),
                        this.Points[i].Latitude.ToString(MapUtils.GoogleCulture)));
                }
            }
            KmlWriter.WriteString(KmlBuilder.ToString());
            KmlWriter.WriteString("\n");
            KmlWriter.WriteEndElement();
            KmlWriter.WriteEndElement();


            KmlWriter.WriteEndElement();
            if (StandAlone)
            {
                KmlWriter.WriteEndElement();
                KmlWriter.WriteEndElement();
                KmlWriter.WriteEndDocument();
            }
            
            KmlWriter.Flush();
            KmlStream.Position = 0;

            ReturnValue = KmlReader.ReadToEnd();

            KmlWriter.Close();
            KmlReader.Close();
            KmlStream.Close();

            return ReturnValue;
        }

        /// <summary>
        /// Renders a GPX string representing this Polyline.
        /// </summary>
        /// <param name="StandAlone">Indicates whether to make the output StandAlone, for download, or inclusion in another document</param>
        public virtual string ToGPX(bool StandAlone)
        {
            string ReturnValue;
            MemoryStream ms = new MemoryStream();
            XmlTextWriter w = new XmlTextWriter(ms, Encoding.UTF8);
            w.QuoteChar = "\"".ToCharArray()[0];
            StreamReader sr = new StreamReader(ms);

            if (StandAlone)
            {
                w.WriteStartDocument();
                // Without StandAlone there is no enclosing element, so the name and rtept elements
                // are written as siblings and the caller must supply the container.
                w.WriteStartElement("rte");
            }

            w.WriteElementString("name", ID);


            foreach (GoogleLatLng p in Points)
            {
                w.WriteStartElement("rtept");
                w.WriteAttributeString("lat", p.Latitude.ToString(MapUtils.GoogleCulture));
                w.WriteAttributeString("lon", p.Longitude.ToString(MapUtils.GoogleCulture));
                w.WriteEndElement();
            }

            if (StandAlone)
            {
                w.WriteEndElement();
                w.WriteEndDocument();
            }

            w.Flush();
            ms.Position = 0;

            ReturnValue = sr.ReadToEnd();

            w.Close();
            sr.Close();
            ms.Close();

            return ReturnValue;
        }

        public override string ToLineString2D(string Name, string seperator)
        {

            StringBuilder res = new StringBuilder();
            for (int i = 0; i < Points.Count; i++)
            {
                if (i > 0)
                {
                    res.Append(seperator);
                }
                GoogleLatLng pt = Points[i];
                // Longitude comes before latitude, separated by a space, as in WKT coordinate
                // order.
                res.Append(pt.Longitude.ToString(MapUtils.GoogleCulture));
                res.Append(" ");
                res.Append(pt.Latitude.ToString(MapUtils.GoogleCulture));
            }


            return res.ToString();
        }
        public override string ToWKT2D(string Name, bool GeographyCoordinates)
        {
            StringBuilder res = new StringBuilder();

            res.Append("LINESTRING");
            res.Append("(");
            for (int i = 0; i < Points.Count; i++)
            {
                if (i > 0)
                {
                    res.Append(",");
                }
                GoogleLatLng pt = Points[i];
                if (GeographyCoordinates)
                {
                    res.Append(pt.Longitude.ToString(MapUtils.GoogleCulture));
                    res.Append(" ");
                    res.Append(pt.Latitude.ToString(MapUtils.GoogleCulture));
                }
                else
                {
                    // For projected output the Y value is written before X.
                    res.Append(pt.Y.ToString(MapUtils.GoogleCulture));
                    res.Append(" ");
                    res.Append(pt.X.ToString(MapUtils.GoogleCulture));
                }
            }
            res.Append(")");

            return res.ToString();
        }
        public override string ToWKT2DReversed(string Name, bool GeographyCoordinates)
        {
            StringBuilder res = new StringBuilder();

            res.Append("LINESTRING");
            res.Append("(");
            // Walks backwards; the comma test checks whether this is the first point written, not
            // the first point in the list.
            for (int i = Points.Count - 1 ; i >= 0; i--)
            {
                if (i < Points.Count - 1)
                {
                    res.Append(",");
                }
                GoogleLatLng pt = Points[i];
                if (GeographyCoordinates)
                {
                    res.Append(pt.Longitude.ToString(MapUtils.GoogleCulture));
                    res.Append(" ");
                    res.Append(pt.Latitude.ToString(MapUtils.GoogleCulture));
                }
                else
                {
                    res.Append(pt.Y.ToString(MapUtils.GoogleCulture));
                    res.Append(" ");
                    res.Append(pt.X.ToString(MapUtils.GoogleCulture));
                }
            }
            res.Append(")");

            return res.ToString();
        }

        /// <summary>
        /// Extracts the two end points from the Polyline.
        /// </summary>
        public override string EndPointsLineString(string Name, string seperator)
        {
            StringBuilder res = new StringBuilder();

            // A single point or an empty line yields an empty string. This variant puts latitude
            // first, unlike the WKT variant below.
            if (Points.Count > 1)
            {
                GoogleLatLng pt1 = Points[0];
                GoogleLatLng pt2 = Points[Points.Count - 1];
                res.Append(pt1.Latitude.ToString(MapUtils.GoogleCulture));
                res.Append(" ");
                res.Append(pt1.Longitude.ToString(MapUtils.GoogleCulture));

                res.Append(seperator);
                res.Append(pt2.Latitude.ToString(MapUtils.GoogleCulture));
                res.Append(" ");
                res.Append(pt2.Longitude.ToString(MapUtils.GoogleCulture));
            }

            return res.ToString();
            
        }
        public override string EndPointsWKT(string Name, string seperator)
        {
            StringBuilder res = new StringBuilder();

            if (Points.Count > 1)
            {

                GoogleLatLng pt1 = Points[0];
                res.Append("POINT");
                res.Append("(");
                res.Append(pt1.Longitude.ToString(MapUtils.GoogleCulture));
                res.Append(" ");
                res.Append(pt1.Latitude.ToString(MapUtils.GoogleCulture));
                res.Append(")");

                res.Append(seperator);

                GoogleLatLng pt2 = Points[Points.Count - 1];
                res.Append("POINT");
                res.Append("(");
                res.Append(pt2.Longitude.ToString(MapUtils.GoogleCulture));
                res.Append(" ");
                res.Append(pt2.Latitude.ToString(MapUtils.GoogleCulture));
                res.Append(")");
            }
            return res.ToString();

        }

        /// <summary>
        /// Merges the Points of two Lines. This appends any Points in the second line to the end of the first Line, creatng another Polyline.
        /// This does not merge any attributes that are not Points. You may need to use additional logic to handle that on your own.
        /// </summary>
        /// <param name="Line1">The First line</param>
        /// <param name="Line2">The second Line</param>
        public static GooglePolyline operator +(GooglePolyline Line1, GooglePolyline Line2)
        {
            // Changes and returns Line1 itself rather than a new line, so a + b also alters a.
            Line1.Points.AddRange(Line2.Points);
            return Line1;
        }
        /// <summary>
        /// Adds a point to the end of the GooglePolyline
        /// </summary>
        /// <param name="Line">The GooglePolyline to add the point to</param>
        /// <param name="Point">The point in which to add.</param>
        public static GooglePolyline operator +(GooglePolyline Line, GoogleLatLng Point)
        {
            Line.Points.Add(Point);
            return Line;
        }
        /// <summary>
        /// Removes a point from the Polyline.
        /// </summary>
        /// <param name="Line">The Line to subtract the point from</param>
        /// <param name="Point">The point to remove</param>
        public static GooglePolyline operator -(GooglePolyline Line, GoogleLatLng Point)
        {
            // Removes only the first point that matches; if none matches, the line is returned
            // unchanged.
            Line.Points.Remove(Point);
            return Line;
        }
        /// <summary>
        /// Removes a point at a specified index from the Polyline.
        /// </summary>
        /// <param name="Line">The Line to subtract the point from</param>
        /// <param name="Index">The Index of the point to remove</param>
        public static GooglePolyline operator -(GooglePolyline Line, int Index)
        {
            Line.Points.RemoveAt(Index);
            return Line;
        } 
        #endregion
        

        #region Shared helper methods
        /// <summary>
        /// Converts a string containing coordinate points from a poly-assigned string, or poly-encoded string
        /// returned from a shape created by the GoogleMap object.
        /// This conversion assumes the Points are structured with Latitude First, which is standard with Google Maps API
        /// </summary>
        /// <param name="Points">poly-assigned string, or poly-encoded string
        /// returned from a shape created by the GoogleMap object containing coordinate points
        /// </param>
        /// <returns>List of GoogleLatLng objects</returns>
        public static List<GoogleLatLng> ParsePointString(string Points)
        {
            return ParsePointString(Points, true);
        }
        /// <summary>
        /// Converts a string containing coordinate points from a poly-assigned string, or poly-encoded string
        /// returned from a shape created by the GoogleMap object.
        /// This conversion assumes the Points are structured with Latitude First, which is standard with Google Maps API, 
        /// and can be reversed by passing a value of false to the second parameter.
        /// </summary>
        /// <param name="Points">poly-assigned string, or poly-encoded string
        /// returned from a shape created by the GoogleMap object containing coordinate points
        /// </param>
        /// <param name="LatitudeFirst">A Boolean indicating whether latitude, or longitude comes first in the coordinate structure. Default is true.</param>
        /// <returns>List of GoogleLatLng objects</returns>
        public static List<GoogleLatLng> ParsePointString(string Points, bool LatitudeFirst)
        {
            // Only coordinates with a decimal point are matched, with no space around the comma;
            // for example "12,34" is ignored.
            System.Text.RegularExpressions.Regex rxParse = new System.Text.RegularExpressions.Regex(@"-?\d+?\.\d+?,-?\d+?\.\d+");
            System.Text.RegularExpressions.MatchCollection mcMatches = rxParse.Matches(Points);
            List<GoogleLatLng> gllReturn = null;
            // Returns null, not an empty list, when nothing matches.
            if (mcMatches.Count > 0)
            {
                gllReturn = new List<GoogleLatLng>();
                GoogleLatLng gllNext;
                foreach (System.Text.RegularExpressions.Match match in mcMatches)
                {
                    gllNext = new GoogleLatLng();
                    string[] sVal = match.Value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    if (LatitudeFirst)
                    {
                        gllNext.Latitude = double.Parse(sVal[0], MapUtils.GoogleCulture);
                        gllNext.Longitude = double.Parse(sVal[1], MapUtils.GoogleCulture);
                    }
                    else
                    {
                        gllNext.Longitude = double.Parse(sVal[0], MapUtils.GoogleCulture);
                        gllNext.Latitude = double.Parse(sVal[1], MapUtils.GoogleCulture);
                    }
                    gllReturn.Add(gllNext);
                }
            }
            return gllReturn;
        }

        /// <summary>
        /// Converts a string containing encoded coordinate points from a poly-assigned string, or poly-encoded string
        /// returned from a shape created by the GoogleMap object.
        /// </summary>
        /// <param name="points">poly-assigned string, or poly-encoded string</param>
        /// <returns>List of GoogleLatLng objects</returns>
        public static List<GoogleLatLng> ParseEncodedString(string points)
        {
            return MapUtils.decodeLine(points);
        }

        /// <summary>
        /// Converts a list of GoogleLatLng's to a string suitable for use with Google Maps API polygon methods and poly-assinged fields.
        /// This conversion sets Latitude First in the coordinate structure, which is standard with 
        /// Google Maps API and the default overload method.
        /// </summary>
        /// <param name="Points">LatLng points to convert.</param>
        /// <returns>string containing points</returns>
        public static string WritePointString(List<GoogleLatLng> Points)
        {
            return WritePointString(Points, true);
        }
        /// <summary>
        /// Converts a list of GoogleLatLng's to a string suitable for use with Google Maps API polygon methods and poly-assinged fields.
        /// This conversion assumes the Points are structured with Latitude First, which is standard with Google Maps API, 
        /// and can be reversed by passing a value of false to the second parameter.
        /// </summary>
        /// <param name="Points">LatLng points to convert.</param>
        /// <param name="LatitudeFirst">A Boolean indicating whether latitude, or longitude comes first in the coordinate structure. Default is true.</param>
        /// <returns>string containing points</returns>
        public static string WritePointString(List<GoogleLatLng> Points, bool LatitudeFirst)
        {
            StringBuilder sbReturn = new StringBuilder();

            foreach (GoogleLatLng p in Points)
            {
                if (LatitudeFirst)
                {
                    // Six decimal places, so for example 51.5 is written as 51.500000; the
                    // trailing space is trimmed after the loop.
                    sbReturn.Append(string.Format("{0},{1} ", p.Latitude.ToString("f6", MapUtils.GoogleCulture), p.Longitude.ToString("f6", MapUtils.GoogleCulture)));
                }
                else
                {
                    sbReturn.Append(string.Format("{0},{1} ", p.Longitude.ToString("f6", MapUtils.GoogleCulture), p.Latitude.ToString("f6", MapUtils.GoogleCulture)));
                }
            }
            return sbReturn.ToString().TrimEnd(" ".ToCharArray());

        }

        /// <summary>
        /// Converts a list of GoogleLatLng's to a byte array. This is useful for databinding these values to 
        /// a robust field type. This method can be very convenient when populating GoogleMarker collections objects.
        /// </summary>
        /// <param name="Points">LatLng points to convert.</param>
        /// <returns>A byte array</returns>
        public static byte[] WritePointsToByteArray(List<GoogleLatLng> Points)
        {
            // Each point takes 16 bytes: latitude then longitude as 8-byte doubles in machine byte
            // order.
            List<byte> bReturn = new List<byte>();
            foreach (GoogleLatLng gll in Points)
            {
                byte[] lat = BitConverter.GetBytes(gll.Latitude);
                foreach (byte b in lat)
                {
                    bReturn.Add(b);
                }
                byte[] lon = BitConverter.GetBytes(gll.Longitude);
                foreach (byte b in lon)
                {
                    bReturn.Add(b);
                }
            }
            return bReturn.ToArray();
        }


        /// <summary>
        /// Converts a Byte Array to a LatLng point structure. The input is assumed to be structured with Latitude first.
        /// Valid byte Arrays are preferrably retrieved from fields acquired with this method.
        /// </summary>
        /// <param name="Points">Byte array of 8-Byte Double CLR Latitude,Longitude data.</param>
        /// <returns>List of GoogleLatLng points</returns>
        public static List<GoogleLatLng> ReadPointsFromByteArray(byte[] Points)
        {
            List<GoogleLatLng> glReturn = new List<GoogleLatLng>();
            for (int i = 0; i < Points.Length; i += 16)
            {
                GoogleLatLng gll = new GoogleLatLng();
                gll.Latitude = BitConverter.ToDouble(Points, i);
                gll.Longitude = BitConverter.ToDouble(Points, i + 8);
                glReturn.Add(gll);
            }
            return glReturn;
        }
        #endregion


        public static implicit operator GooglePolygon(GooglePolyline Line)
        {
            // The polygon is given this line's own Points list, not a copy, so edits to either
            // affect both.
            return new GooglePolygon(Line.ID) { Points = Line.Points, BorderColor = Line.Color, BorderOpacity = Line.Opacity, BorderWidth = Line.Width, Options = Line.optOptions };
        }

        #region Serialization
        public override void ReadXml(XmlReader reader)
        {
            // Reads until EOF and closes the reader, so the reader handed in must be scoped to
            // this element only.
            while (!reader.EOF)
            {
                if (reader.IsStartElement() && reader.Depth == 1)
                {
                    switch (reader.Name)
                    {
                        case "ID":
                            ID = reader.ReadElementContentAsString();
                            break;
                        case "Opacity":
                            // Set directly, so stored values are not clamped.
                            dblOpacity = reader.ReadElementContentAsDouble();
                            break;
                        case "Width":
                            intWidth = reader.ReadElementContentAsInt();
                            break;
                        case "Color":
                            colColor = Color.FromArgb(reader.ReadElementContentAsInt());
                            break;
                        case "GooglePolylineOptions":
                            XmlSerializer xsOptions = new XmlSerializer(typeof(GooglePolylineOptions));
                            optOptions = (GooglePolylineOptions)xsOptions.Deserialize(reader.ReadSubtree());
                            break;
                        case "Points":
                            XmlReader rPoints = reader.ReadSubtree();
                            while (!rPoints.EOF)
                            {
                                if (rPoints.IsStartElement() && rPoints.Depth == 1)
                                {
                                    if (!string.IsNullOrEmpty(rPoints["Type"]))
                                    {
                                        // The element's Type attribute names the concrete point
                                        // type to deserialize.
                                        Type t = Type.GetType(rPoints["Type"]);
                                        if (t != null && typeof(GoogleLatLng).IsAssignableFrom(t))
                                        {
                                            XmlSerializer xsLatLng = new XmlSerializer(t);
                                            gPoints.Add((GoogleLatLng)xsLatLng.Deserialize(rPoints.ReadSubtree()));
                                        }
                                        else
                                        {
                                            rPoints.Read();
                                        }
                                    }
                                    else
                                    {
                                        rPoints.Read();
                                    }
                                }
                                else
                                {
                                    rPoints.Read();
                                }
                            }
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
            reader.Close();
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Type", GetType().AssemblyQualifiedName);
            writer.WriteElementString("ID", ID);

            // Values equal to the field defaults are skipped, and ReadXml then leaves the default
            // in place.
            if (dblOpacity != 0.5)
            {
                writer.WriteStartElement("Opacity");
                writer.WriteValue(dblOpacity);
                writer.WriteEndElement();
            }

            if (intWidth != 3)
            {
                writer.WriteStartElement("Width");
                writer.WriteValue(intWidth);
                writer.WriteEndElement();
            }

            if (colColor != System.Drawing.Color.Blue)
            {
                writer.WriteStartElement("Color");
                writer.WriteValue(colColor.ToArgb());
                writer.WriteEndElement();
            }

            if (optOptions != null)
            {
                XmlSerializer xsOptions = new XmlSerializer(typeof(GooglePolylineOptions));
                xsOptions.Serialize(writer, optOptions);
            }

            if (gPoints.Count > 0)
            {
                writer.WriteStartElement("Points");
                foreach (GoogleLatLng gll in gPoints)
                {
                    XmlSerializer xsLatLng = new XmlSerializer(typeof(GoogleLatLng));
                    xsLatLng.Serialize(writer, gll);
                }
                writer.WriteEndElement();
            }
        } 
        #endregion
    }

}
