using System.Collections.Generic;
using System.Web.UI;
using System.Drawing;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;
using System;
using Tellelin.Map.Accessories;
using System.Xml;
using System.IO;
using System.Xml.Serialization;

namespace Tellelin.Map
{
    /// <summary>
    /// This class draws a Polygon object on a map
    /// </summary>
    [Serializable]
    [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
    public class GooglePolygon : GoogleOverlay
    {

        /// <summary>
        /// Represents the width of the border of the polygon.
        /// </summary>
        private int intBorWidth;
        /// <summary>
        /// Represents the opacity of the border of the polygon.
        /// </summary>
        private double dblBorOpacity = 0.5;
        /// <summary>
        /// Represents the fill opacity of the polygon.
        /// </summary>
        private double dblFillOpacity = 0.5;
        /// <summary>
        /// Represents the color of the border of the polygon.
        /// </summary>
        private Color borColor = Color.Blue;
        /// <summary>
        /// Represents the fill color of the polygon.
        /// </summary>
        private Color colFillColor = Color.Blue;
        /// <summary>
        /// Represents a collection containing all the LatLng coordinates for the points of the polygon.
        /// </summary>
        private List<GoogleLatLng> gPoints = new List<GoogleLatLng>();
        /// <summary>
        /// Represents options for the polygon. To render <seealso cref="GooglePolygon.Options"/>, 
        /// set <seealso cref="GooglePolygon.Options" /> to an 
        /// instance of <seealso cref="GooglePolylineOptions"/>.
        /// </summary>
        private GooglePolylineOptions optOptions;
        /// <summary>
        /// Represents the collection of client-side event handlers.
        /// To render <see cref="ClientsideHandlers"/>, set it to an instance of
        /// <seealso cref="PolylineClientSideHandlers"/>.
        ///</summary>
        private PolylineClientSideHandlers ch;


        /// <summary>
        /// Initializes a new instance of the <see cref="GooglePolygon"/> class.
        /// </summary>
        public GooglePolygon()
            : base()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="GooglePolygon"/> class with
        /// the specified ID.
        /// </summary>
        /// <param name="ID">The id of the polygon. Set <seealso cref="GooglePolygon.ID"/>
        /// to this value.</param>
        public GooglePolygon(string ID)
            : this()
        {
            this.ID = ID;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="GooglePolygon"/> class with
        /// the specified ID, and points.
        /// </summary>
        /// <param name="ID">The id of the polygon. Set <seealso cref="GooglePolygon.ID"/>
        /// to this value.</param>
        /// <param name="Points">The points of the polygon. Set <seealso cref="GooglePolygon.Points"/>
        /// to this value.</param>
        public GooglePolygon(string ID, List<GoogleLatLng> Points)
            : this(ID)
        {
            // The list passed in is stored by reference, not copied.
            this.Points = Points;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="GooglePolygon"/> class with
        /// the specified ID, and set of points stored in a byte array.
        /// </summary>
        /// <param name="ID">The id of the polygon. Set <seealso cref="GooglePolygon.ID"/>
        /// to this value.</param>
        /// <param name="Points">A set of doubles representing the latitudes
        /// and longitudes used by this polygon, stored in a byte array.</param>
        public GooglePolygon(string ID, byte[] Points)
            : this(ID, ReadPointsFromByteArray(Points))
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="GooglePolygon"/> class with
        /// the specified ID, Points, FillColor and FillOpacity.
        /// </summary>
        /// <param name="ID">The id of the polygon. Set <seealso cref="GooglePolygon.ID"/>
        /// to this value.</param>
        /// <param name="Points">The points of the polygon. Set <seealso cref="GooglePolygon.Points"/>
        /// to this value.</param>
        /// <param name="FillColor">Set <seealso cref="GooglePolygon.FillColor"/>
        /// to this value.</param>
        /// <param name="FillOpacity">Set <seealso cref="GooglePolygon.FillOpacity"/>
        /// to this value.</param>
        public GooglePolygon(string ID, List<GoogleLatLng> Points,
            Color FillColor, double FillOpacity)
            : this(ID, Points)
        {
            this.FillColor = FillColor;
            this.FillOpacity = FillOpacity;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="GooglePolygon"/> class with
        /// the specified ID, Points, FillColor and FillOpacity.
        /// </summary>
        /// <param name="ID">The id of the polygon. Set <seealso cref="GooglePolygon.ID"/>
        /// to this value.</param>
        /// <param name="Points">A set of doubles representing the latitudes
        /// and longitudes used by this polygon, stored in a byte array.</param>
        /// <param name="FillColor">Set <seealso cref="GooglePolygon.FillColor"/>
        /// to this value.</param>
        /// <param name="FillOpacity">Set <seealso cref="GooglePolygon.FillOpacity"/>
        /// to this value.</param>
        public GooglePolygon(string ID, byte[] Points,
            Color FillColor, double FillOpacity)
            : this(ID, ReadPointsFromByteArray(Points), FillColor, FillOpacity)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="GooglePolygon"/> class with
        /// the specified ID, Points, BorderColor, BorderWidth, BorderOpacity,
        /// FillColor and FillOpacity.
        /// </summary>
        /// <param name="ID">The id of the polygon. Set <seealso cref="GooglePolygon.ID"/>
        /// to this value.</param>
        /// <param name="Points">The points of the polygon. Set <seealso cref="GooglePolygon.Points"/>
        /// to this value.</param>
        /// <param name="BorderColor">Set <seealso cref="GooglePolygon.BorderColor"/>
        /// to this value.</param>
        /// <param name="BorderWidth">Set <seealso cref="GooglePolygon.BorderWidth"/>
        /// to this value.</param>
        /// <param name="BorderOpacity">Set <seealso cref="GooglePolygon.BorderOpacity"/>
        /// to this value.</param>
        /// <param name="FillColor">Set <seealso cref="GooglePolygon.FillColor"/>
        /// to this value.</param>
        /// <param name="FillOpacity">Set <seealso cref="GooglePolygon.FillOpacity"/>
        /// to this value.</param>
        public GooglePolygon(string ID, List<GoogleLatLng> Points,
            Color BorderColor, int BorderWidth, double BorderOpacity,
            Color FillColor, double FillOpacity)
            : this(ID, Points, FillColor, FillOpacity)
        {
            this.BorderColor = BorderColor;
            this.BorderWidth = BorderWidth;
            this.BorderOpacity = BorderOpacity;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="GooglePolygon"/> class with
        /// the specified ID, Points, BorderColor, BorderWidth, BorderOpacity,
        /// FillColor and FillOpacity.
        /// </summary>
        /// <param name="ID">The id of the polygon. Set <seealso cref="GooglePolygon.ID"/>
        /// to this value.</param>
        /// <param name="Points">A set of doubles representing the latitudes
        /// and longitudes used by this polygon, stored in a byte array.</param>
        /// <param name="BorderColor">Set <seealso cref="GooglePolygon.BorderColor"/>
        /// to this value.</param>
        /// <param name="BorderWidth">Set <seealso cref="GooglePolygon.BorderWidth"/>
        /// to this value.</param>
        /// <param name="BorderOpacity">Set <seealso cref="GooglePolygon.BorderOpacity"/>
        /// to this value.</param>
        /// <param name="FillColor">Set <seealso cref="GooglePolygon.FillColor"/>
        /// to this value.</param>
        /// <param name="FillOpacity">Set <seealso cref="GooglePolygon.FillOpacity"/>
        /// to this value.</param>
        public GooglePolygon(string ID, byte[] Points,
            Color BorderColor, int BorderWidth, double BorderOpacity,
            Color FillColor, double FillOpacity)
            : this(ID, ReadPointsFromByteArray(Points), BorderColor, BorderWidth, BorderOpacity, FillColor, FillOpacity)
        {
        }

        /// <summary>
        /// Gets and sets options of the shape.
        /// </summary>
        /// <value>A <see cref="GooglePolylineOptions"/> object containing rendering options
        /// for the polygon.</value>
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        public GooglePolylineOptions Options { get { if (optOptions == null) { optOptions = new GooglePolylineOptions(); } return optOptions; } set { optOptions = value; } }
        /// <summary>
        /// Gets or sets the border width of the polygon.
        /// </summary>
        /// <value>An integer representing a style for the <see cref="GooglePolygon"/> class.
        /// Can't be less than 0.</value>
        [PersistenceModeAttribute(PersistenceMode.Attribute)]
        public int BorderWidth
        {
            get
            {
                return intBorWidth;
            }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                intBorWidth = value;
            }
        }
        /// <summary>
        /// Gets or sets the border opacity of the polygon.
        /// </summary>
        /// <value>A double representing a style for the <see cref="GooglePolygon"/> class.
        /// Is set to go from 0.0 (transparent) to 1.0 (solid). By default, polygon line opacity
        /// is set to 0.5.</value>
        [PersistenceModeAttribute(PersistenceMode.Attribute)]
        public double BorderOpacity
        {
            get
            {
                return dblBorOpacity;
            }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                if (value > 1)
                {
                    value = 1;
                }
                dblBorOpacity = value;
            }
        }
        /// <summary>
        /// Gets or sets the fill opacity of the polygon.
        /// </summary>
        /// <value>A double representing a style for the <see cref="GooglePolygon"/> class.
        /// Is set to go from 0.0 (transparent) to 1.0 (solid). By default, polygon fill
        /// opacity is set to 0.5</value>
        [PersistenceModeAttribute(PersistenceMode.Attribute)]
        public double FillOpacity
        {
            get
            {
                return dblFillOpacity;
            }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                if (value > 1)
                {
                    value = 1;
                }
                dblFillOpacity = value;
            }
        }
        /// <summary>
        /// Gets or sets the border color of the polygon.
        /// </summary>
        /// <value>A <see cref="System.Drawing.Color"/> representing a style for
        /// the <see cref="GooglePolygon"/> class. Represents the color of the polygon.</value>
        [PersistenceModeAttribute(PersistenceMode.Attribute)]
        public System.Drawing.Color BorderColor
        {
            get
            {
                return borColor;
            }
            set
            {
                borColor = value;
            }
        }
        /// <summary>
        /// Gets or sets the fill color of the polygon.
        /// </summary>
        /// <value>A <see cref="System.Drawing.Color"/> representing a style for
        /// the <see cref="GooglePolygon"/> class. Represents the color of the polygon.</value>
        [PersistenceModeAttribute(PersistenceMode.Attribute)]
        public System.Drawing.Color FillColor
        {
            get
            {
                return colFillColor;
            }
            set
            {
                colFillColor = value;
            }
        }
        /// <summary>
        /// Gets or sets the points of the polygon.
        /// </summary>
        /// <value>A list of <see cref="GoogleLatLng"/> representing the latitudes and
        /// longitudes used by this polygon.</value>
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        public System.Collections.Generic.List<GoogleLatLng> Points
        {
            get
            {
                return gPoints;
            }
            set
            {
                gPoints = value;
            }
        }
        /// <summary>
        /// Gets a value representing the bounds of this shape.
        /// </summary>
        public override GoogleBounds Bounds
        {
            get
            {
                // An empty polygon has no bounds and returns null, so callers must check for it.
                // The first point seeds a zero-size box, and each later point widens it.
                if (gPoints.Count > 0)
                {
                    GoogleBounds gb = new GoogleBounds(gPoints[0].Latitude, gPoints[0].Longitude, gPoints[0].Latitude,
                        gPoints[0].Longitude);
                    if (gPoints.Count > 1)
                    {
                        for (int i = 1; i < gPoints.Count; i++)
                        {
                            gb.Add(gPoints[i]);
                        }
                    }

                    return gb;
                }
                else
                {
                    return null;
                }

            }
        }
        /// <summary>
        /// Gets or sets client-side event handlers.
        /// To render <see cref="ClientsideHandlers"/>, set it to an instance
        /// of <see cref="PolylineClientSideHandlers"/>.
        /// </summary>
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        public PolylineClientSideHandlers ClientsideHandlers
        {
            get
            {
                if (ch == null)
                {
                    ch = new PolylineClientSideHandlers();
                }
                return ch;
            }
            set
            {
                ch = value;
            }
        }
        /// <summary>
        /// Draws a circle around a <see cref="GoogleLatLng"/> point.
        /// </summary>
        /// <param name="Center">The center of the circle.</param>
        /// <param name="Radius">The radius of the circle.</param>
        /// <param name="Unit">The unit of measurement of the radius. 
        /// <seealso cref="GoogleMap.Unit"/>.</param>
        /// <param name="Segments">Specifies the number of line segments to be drawn 
        /// in the perimeter of the circle. 
        /// Increasing segments will make the circle look more perfect.
        /// Drawing too many segments slows down rendering. 
        /// Drawing too few segments makes the circle look rough.
        /// </param>
        /// <returns>A <see cref="System.Collections.Generic.List{GoogleLatLng}"/>
        /// representing the points of the circle.</returns>
        public static System.Collections.Generic.List<GoogleLatLng> DrawCircle(GoogleLatLng Center, double Radius, Units Unit, int Segments)
        {

            //build a circle
            //parameter is plot (how many points)
            var pts = new System.Collections.Generic.List<GoogleLatLng>();
            // Segments must be positive. Zero divides to infinity and makes every bearing
            // meaningless. Example: Segments 4 gives a bearing step of 90 degrees.
            double bearing = 360.0 / Segments;
            //this is the bearing

            for (int bd = 0; bd <= Segments; bd++)
            {
                //calculate new lat long based on a point, distance, and bearing
                GoogleLatLng gll = Accessories.MapCalculations.CalculatePoint(Center, Radius, bearing * bd, Unit);

                //add the new lat long to list
                pts.Add(gll);
            }
            return pts;
        }
        /// <summary>
        /// Copies a polygon object to a new one.
        /// </summary>
        /// <param name="newID">The id of the newly cloned polygon.</param>
        /// <returns>A <see cref="GooglePolygon"/> object representing
        /// the cloned polygon.</returns>
        public GooglePolygon Clone(string newID)
        {
            // Styles are copied by value. Each point is cloned so the copy's points can be edited
            // without touching this polygon.
            GooglePolygon pg = new GooglePolygon(newID, new List<GoogleLatLng>(), BorderColor, BorderWidth, BorderOpacity, FillColor, FillOpacity);
            this.Points.ForEach(delegate(GoogleLatLng ll) { pg.Points.Add(ll.Clone()); });
            return pg;
        }
        /// <summary>
        /// Checks whether a point is contained within the current polygon.
        /// </summary>
        /// <param name="Point">The point to be checked.</param>
        /// <returns>A bool value indicating that if the specified point
        /// is contained within the polygon</returns>
        public bool Contains(GoogleLatLng Point)
        {
            int j = 0;
            bool oddNodes = false;


            for (int i = 0; i < this.Points.Count; i++)
            {
                // j is always the vertex after i, and it wraps to 0 on the last pass, so the
                // closing edge from the last point back to the first is tested even when the list
                // does not repeat the first point.
                j++;
                if (j == this.Points.Count)
                {
                    j = 0;
                }

                // This is a ray-casting test over the edge from vertex i to vertex j. An edge
                // counts only when it straddles the point's latitude, below on one end and at or
                // above on the other. The half-open test stops a vertex lying exactly on that
                // latitude from being counted twice, once by each edge that meets it.
                if ((this.Points[i].Latitude < Point.Latitude && this.Points[j].Latitude >= Point.Latitude)
                   || (this.Points[j].Latitude < Point.Latitude && this.Points[i].Latitude >= Point.Latitude))
                {
                    // The straddle test above guarantees the two latitudes differ, so this
                    // division never divides by zero. The expression gives the edge's longitude at
                    // the point's latitude. Example: edge (0,0)-(10,10) at latitude 5 gives
                    // longitude 5, so a point at longitude 6 lies east of it and flips the parity.
                    if ((this.Points[i].Longitude + (((Point.Latitude - this.Points[i].Latitude) / (this.Points[j].Latitude - this.Points[i].Latitude)) * (this.Points[j].Longitude - this.Points[i].Longitude))) < Point.Longitude)
                    {
                        oddNodes = !oddNodes;
                    }
                }


            }

            // An odd number of crossings means inside. An empty polygon never enters the loop and
            // returns false. With one point j wraps to i, the straddle test fails, and the result
            // is false. Planar interpolation is used, so edges are treated as straight in latitude
            // and longitude.
            return oddNodes;
        }
        /// <summary>
        /// Checks whether a point is contained within the current polygon.
        /// </summary>
        /// <param name="Latitude">The latitude value of the point to be checked</param>
        /// <param name="Longitude">The longitude value of the point to be checked</param>
        /// <returns>A <see cref="System.Boolean"/> value indicating if the specified latitude and longitude
        /// values represents a point that is contained within the current polygon.</returns>
        public bool Contains(double Latitude, double Longitude)
        {
            return Contains(new GoogleLatLng(Latitude, Longitude));
        }
        /// <summary>
        /// Redraws the shape on the map.
        /// </summary>
        /// <param name="Map">The map on which to redraw the shape.</param>
        /// <returns>A <see cref="System.String"/> containing the code.</returns>
        public string Redraw(GoogleMap Map)
        {
            // Remove comes before add, so the client drops the old object before the new script
            // declares it again under the same name.
            return Map.RemoveOverlay(this) + Map.AddOverlay(this);
        }
        /// <summary>
        /// Redraws the shape on the map.
        /// </summary>
        /// <param name="Map">The map on which to redraw the shape.</param>
        /// <param name="Persist">Specifies whether this change should be stored for PostBack operations</param>
        /// <returns>A <see cref="System.String"/> containing the code.</returns>
        public string Redraw(GoogleMap Map, bool Persist)
        {
            if (Persist)
            {
                // Marks the overlay collection as changed so the redraw is kept across postbacks.
                // Without Persist only the returned script reflects the change.
                Map.Overlays.StateChanged = true;
            }
            return Map.RemoveOverlay(this) + Map.AddOverlay(this);
        }
        /// <summary>
        /// Returns the client-side script to enable editing on this shape.
        /// </summary>
        /// <param name="Map">The <see cref="GoogleMap"/> control containing
        /// the shape.</param>
        /// <returns>A <see cref="System.String"/> that represents the script
        /// to enable editing of this shape.</returns>
        public string EnableEditing(GoogleMap Map)
        {
            return EnableEditing(Map, null);
        }
        /// <summary>
        /// Returns the client-side script to enable editing on this shape.
        /// </summary>
        /// <param name="Map">The <see cref="GoogleMap"/> control containing
        /// the shape.</param>
        /// <param name="Options">A <see cref="Tellelin.Map.GooglePolyEditingOptions"/>
        /// containing the edit options for the shape. Setting this parameter to null
        /// renders no options.</param>
        /// <returns>A <see cref="System.String"/> that represents the script
        /// to enable editing of this shape.</returns>
        public string EnableEditing(GoogleMap Map, GooglePolyEditingOptions Options)
        {
            // A null Options object renders empty parentheses, so the client uses its own
            // defaults.
            return string.Format("{0}.enableEditing({1}); ", ClientSideID(Map), Options == null ? string.Empty : Options.ToString());
        }
        /// <summary>
        /// Enables editing on a client-side polyline, wtihin an
        /// event handler with default edit options.
        /// </summary>
        /// <returns>A <see cref="System.String"/> value indicating the script
        /// for enabling editing.</returns>
        /// <remarks>The result of this function should only be used within an
        /// event handler of on a client-side polyline. You can use this function
        /// to specify a variable for the event handler. To enable editing outside of the
        /// event handler, use <see cref="GooglePolygon.EnableEditing(GoogleMap,GooglePolyEditingOptions)"/>
        /// instead.</remarks>
        public static string EnableEditing() { return EnableEditing(new GooglePolyEditingOptions()); }
        /// <summary>
        /// Enables editing on a client-side polyline, wtihin an
        /// event handler.
        /// </summary>
        /// <param name="Options">A <see cref="Tellelin.Map.GooglePolyEditingOptions"/>
        /// containing the edit options for the shape. Setting this parameter to null
        /// renders no options.</param>
        /// <returns>A <see cref="System.String"/> value indicating the script
        /// for enabling editing.</returns>
        /// <remarks>The result of this function should only be used within an
        /// event handler of on a client-side polyline. You can use this function
        /// to specify a variable for the event handler. To enable editing outside of the
        /// event handler, use <see cref="GooglePolygon.EnableEditing(GoogleMap,GooglePolyEditingOptions)"/>
        /// instead.</remarks>
        public static string EnableEditing(GooglePolyEditingOptions Options)
        {
            // "this" is valid only inside a client-side event handler bound to the shape, so this
            // overload needs no map.
            return string.Format("this.enableEditing({0}); ", Options == null ? string.Empty : Options.ToString());
        }
        /// <summary>
        /// Disables editing on a client-side polyline.
        /// </summary>
        /// <param name="Map">The <see cref="GoogleMap"/> control containing
        /// the shape.</param>
        /// <returns>A <see cref="System.String"/> that represents the script
        /// to disable editing of this shape. </returns>
        /// <remarks>The result of this function should only be used outside of
        /// an event handler, otherwise a JavaScript error will occur. To disable
        /// editing client-side polyline within the event handler, use 
        /// <see cref="GooglePolyline.DisableEditing"/></remarks>
        public string DisableEditing(GoogleMap Map)
        {
            return string.Format("{0}.disableEditing(); ", ClientSideID(Map));
        }
        /// <summary>
        /// Disables editing on a client-side polyline, within an event handler.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the script
        /// to disable editing of this shape</returns>
        /// <remarks>The result of this function should only be used within an event
        /// handler, otherwise a JavaScript error will occur. To disable editing on
        /// a client-side polyline outside of an event handler, use <see cref="GooglePolyline.DisableEditing(GoogleMap)"/>
        /// instead.</remarks>
        public static string DisableEditing()
        {
            return "this.disableEditing(); ";
        }
        /// <summary>
        /// When overiden in a derived class, Returns a string that represents
        /// the current shape.
        /// </summary>
        /// <param name="Map">The <see cref="GoogleMap"/> control containing the shape.</param>
        /// <returns>A <see cref="System.String"/> that represents
        /// the current shape.</returns>
        public override string RenderString(GoogleMap Map)
        {
            StringBuilder sbPolygon = new StringBuilder();
            // The script declares a global variable named by ClientSideID. Other generated script
            // refers to the shape by this same name.
            sbPolygon.Append(string.Format("var {0} = new GPolygon([", ClientSideID(Map)));

            //add all the points to the string.
            for (int i = 0; i < Points.Count; i++)
            {
                // Numbers are formatted with MapUtils.GoogleCulture rather than the thread
                // culture, so the emitted script does not depend on the server locale.
                sbPolygon.Append(string.Format("new GLatLng({0}, {1})",
                    Points[i].Latitude.ToString(Accessories.MapUtils.GoogleCulture),
                    Points[i].Longitude.ToString(Accessories.MapUtils.GoogleCulture)));
                if (i != Points.Count - 1)
                {
                    sbPolygon.Append(", ");
                }
            }
            // The GPolygon arguments after the point array are border color, border width, border
            // opacity, fill color and fill opacity, in that order.
            sbPolygon.Append(string.Format("], \"{0}\", {1}, {2}, \"{3}\", {4}",
                Tellelin.Map.Accessories.MapUtils.ColorToHex(BorderColor), BorderWidth.ToString(),
                BorderOpacity.ToString(Accessories.MapUtils.GoogleCulture),
                Accessories.MapUtils.ColorToHex(FillColor), FillOpacity.ToString(Accessories.MapUtils.GoogleCulture)));

            // The options argument is emitted only when options were set or read through the
            // Options getter. That getter creates options on first access, so reading it alone
            // makes them render.
            if (optOptions != null)
            {
                sbPolygon.Append(string.Format(", {0}", optOptions.ToString()));
            }
            sbPolygon.Append("); ");
            // The client object's ID property is set to the same sanitized client-side name.
            sbPolygon.Append(string.Format("{0}.ID = \"{0}\"; ", ClientSideID(Map)));

            // Handlers render only if ClientsideHandlers was assigned or read. Its getter also
            // creates an instance on first access.
            if (ch != null)
            {
                sbPolygon.Append(ch.RenderString(Map, this));
            }
            return sbPolygon.ToString();
        }
        /// <summary>
        /// Returns the clientside id of this shape, taken from the given
        /// map control.
        /// </summary>
        /// <param name="Map">The map control containing this shape.</param>
        /// <returns>A <see cref="String"/> representing the id of this shape,
        /// as it is known by client-side javascript.</returns>
        public override string ClientSideID(GoogleMap Map)
        {
            // Spaces, dots, commas and both quote characters are stripped so the result can serve
            // as a script identifier and sit inside quoted strings. Different IDs can map to the
            // same name, for example "a b" and "ab". ID must not be null.
            return Map.ClientID + "polygon" + this.ID.Replace(" ", "").Replace(".", "").Replace(",", "").Replace("\"", "").Replace("'", "");
        }
        /// <summary>
        /// Returns the kml string of the polygon.
        /// </summary>
        /// <param name="Name">The name of the polygon.</param>
        /// <param name="StandAlone">A boolean value indicating if the string should be rendered
        /// as a stand-alone KML document. If this value is false, only the placemark
        /// is returned in KML format.</param>
        /// <returns>A <see cref="System.String"/> representing the KML
        /// document.</returns>
        public override string ToKML(string Name, bool StandAlone)
        {
            string result;
            // The writer and the reader share one MemoryStream. The XML is fully written and
            // flushed, then the position is rewound so the reader starts from the first byte.
            MemoryStream ms = new MemoryStream();
            XmlTextWriter xtw = new XmlTextWriter(ms, System.Text.Encoding.UTF8);

            // Sets double quotes as the attribute quote character.
            xtw.QuoteChar = "\"".ToCharArray()[0];

            // The reader is created before anything is written but reads nothing until the stream
            // is rewound below. It detects the encoding from the bytes written by the UTF-8
            // writer.
            StreamReader srr = new StreamReader(ms);

            if (StandAlone)
            {
                // The document, kml and Folder elements are opened only in stand-alone mode, and
                // they are closed in the matching block after the Placemark.
                xtw.WriteStartDocument();
                xtw.WriteStartElement("kml", "http://earth.google.com/kml/2.0");
                xtw.WriteStartElement("Folder");
                xtw.WriteElementString("name", HttpUtility.HtmlEncode(Name));
                xtw.WriteElementString("open", "1");
            }
            xtw.WriteStartElement("Placemark");

            // Name and description are written only when options exist. Without options the
            // Placemark has no name element, not even the ID.
            if (optOptions != null)
            {
                if (!string.IsNullOrEmpty(optOptions.Name))
                {
                    xtw.WriteElementString("name", optOptions.Name);
                }
                else
                {
                    xtw.WriteElementString("name", this.ID);
                }

                if (!string.IsNullOrEmpty(optOptions.Description))
                {
                    xtw.WriteStartElement("description");
                    xtw.WriteCData(optOptions.Description);
                    xtw.WriteEndElement();
                }
            }
            xtw.WriteStartElement("Style");
            xtw.WriteStartElement("LineStyle");
            // KML color is alpha, blue, green, red. Opacity is always within 0..1 through
            // the setters, so opacity*255 fits a byte. Convert.ToByte rounds half to even, so the
            // default 0.5 gives 127.5, then 128, then "80".
            xtw.WriteElementString("color", string.Format("{0:x2}{1:x2}{2:x2}{3:x2}",
                Convert.ToByte(BorderOpacity * 255),
                BorderColor.B, BorderColor.G, BorderColor.R));
            xtw.WriteElementString("width", BorderWidth.ToString());
            xtw.WriteEndElement();
            xtw.WriteStartElement("PolyStyle");
            xtw.WriteElementString("color", string.Format("{0:x2}{1:x2}{2:x2}{3:x2}",
                Convert.ToByte(FillOpacity * 255),
                FillColor.B, FillColor.G, FillColor.R));
            xtw.WriteEndElement();
            xtw.WriteEndElement();
            xtw.WriteStartElement("Polygon");
            xtw.WriteElementString("altitudeMode", "clampToGround");
            xtw.WriteStartElement("outerBoundaryIs");
            xtw.WriteStartElement("LinearRing");
            xtw.WriteStartElement("coordinates");
            xtw.WriteString("\n");

            StringBuilder sbCoords = new StringBuilder();

            for (int i = 0; i < Points.Count; i++)
            {
                if (i == Points.Count - 1)
                {
                    // KML order is longitude, latitude, altitude, with altitude fixed at 0. Tuples
                    // are separated by single spaces and there is no space after the last one.
                    // Example: "10,50,0 11,51,0".
                    sbCoords.Append(string.Format("{0},{1},0", Points[i].Longitude.ToString(MapUtils.GoogleCulture),
                        Points[i].Latitude.ToString(MapUtils.GoogleCulture)));
                }
                else
                {
                    sbCoords.Append(string.Format("{0},{1},0 ", Points[i].Longitude.ToString(MapUtils.GoogleCulture),
                        Points[i].Latitude.ToString(MapUtils.GoogleCulture)));
                }
            }
            xtw.WriteString(sbCoords.ToString());
            xtw.WriteString("\n");
            xtw.WriteEndElement();
            xtw.WriteEndElement();
            xtw.WriteEndElement();
            xtw.WriteEndElement();
            xtw.WriteEndElement();

            if (StandAlone)
            {
                xtw.WriteEndElement();
                xtw.WriteEndElement();
                xtw.WriteEndDocument();
            }
            // Flush must come before the rewind, or buffered output would be missing from the
            // result.
            xtw.Flush();

            ms.Position = 0;

            result = srr.ReadToEnd();

            xtw.Close();
            srr.Close();
            ms.Close();

            return result;
        }
        /// <summary>
        /// Returns the points of this polygon as an encoded string.
        /// </summary>
        public string ToEncodedString()
        {
            return MapUtils.EncodePoints(Points);
        }
        /// <summary>
        /// Returns the LineString representation of this shape.
        /// </summary>
        /// <param name="Name">Currently unused.</param>
        /// <param name="seperator">The seperator to use for space coordinates.</param>
        /// <returns>A <see cref="System.String"/> containing the LineString
        /// representation of this shape.</returns>
        public override string ToLineString2D(string Name, string seperator)
        {
            // Entries are "longitude latitude" pairs joined by the separator, with none before the
            // first or after the last. The first point is not repeated at the end.
            System.Text.StringBuilder sbLineString = new System.Text.StringBuilder();

            for (int i = 0; i < Points.Count; i++)
            {
                if (i > 0)
                {
                    sbLineString.Append(seperator);
                }
                if (i == Points.Count - 1)
                {
                    sbLineString.Append(string.Format("{0} {1}", Points[i].Longitude.ToString(MapUtils.GoogleCulture),
                        Points[i].Latitude.ToString(MapUtils.GoogleCulture)));
                }
                else
                {
                    sbLineString.Append(string.Format("{0} {1}", Points[i].Longitude.ToString(MapUtils.GoogleCulture),
                     Points[i].Latitude.ToString(MapUtils.GoogleCulture)));
                }
            }

            return sbLineString.ToString();
        }
        /// <summary>
        /// Returns the Well-known representation of this shape.
        /// </summary>
        /// <param name="Name">Currently unused.</param>
        /// <param name="GeographyCoordinates">Specified if the geography coordinates should be used.</param>
        /// <returns>A <see cref="System.String"/> containing the WKT-rep
        /// of this shape.</returns>
        /// <remarks>Learn more about MS SQL 2008 Spatial WKT-representation
        /// <a target="_blank" href="http://msdn.microsoft.com/en-us/library/bb933902.aspx">
        /// here.</a></remarks>
        public override string ToWKT2D(string Name, bool GeographyCoordinates)
        {
            // The ring holds exactly the stored points. It is closed only if the list already
            // repeats its first point at the end. An empty list yields "POLYGON(())".
            StringBuilder sb = new StringBuilder();
            sb.Append("POLYGON");
            sb.Append("(");
            sb.Append("(");
            for (int i = 0; i < Points.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(",");
                }


                // Geography output is longitude then latitude. The other branch writes Y and then
                // X of the same point.
                if (GeographyCoordinates)
                {
                    if (i == Points.Count - 1)
                    {
                        sb.Append(string.Format("{0} {1}", Points[i].Longitude.ToString(MapUtils.GoogleCulture),
                            Points[i].Latitude.ToString(MapUtils.GoogleCulture)));
                    }
                    else
                    {
                        sb.Append(string.Format("{0} {1}", Points[i].Longitude.ToString(MapUtils.GoogleCulture),
                         Points[i].Latitude.ToString(MapUtils.GoogleCulture)));
                    }
                }
                else
                {
                    if (i == Points.Count - 1)
                    {
                        sb.Append(string.Format("{0} {1}", Points[i].Y.ToString(MapUtils.GoogleCulture),
                           Points[i].X.ToString(MapUtils.GoogleCulture)));
                    }
                    else
                    {
                        sb.Append(string.Format("{0} {1}", Points[i].Y.ToString(MapUtils.GoogleCulture),
                         Points[i].X.ToString(MapUtils.GoogleCulture)));
                    }
                }
            }

            sb.Append(")");
            sb.Append(")");

            return sb.ToString();
        }
        /// <summary>
        /// Returns the reversed Well-known representation of this shape
        /// </summary>
        /// <param name="Name">Currently unused.</param>
        /// <param name="GeographyCoordinates">Specifies whether to use geography coordinates.</param>
        /// <returns>A <see cref="System.String"/> containing the reversed WKT-rep
        /// of this shape.</returns>
        /// <remarks>This funciton is used to create polygons
        /// with exterior ring orientation, for instance for SQL Server 2008.</remarks>
        public override string ToWKT2DReversed(string Name, bool GeographyCoordinates)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("POLYGON");
            sb.Append("(");
            sb.Append("(");
            // The points are written last to first, which reverses the ring's orientation. The
            // comma goes before every entry except the first one written, which is the last stored
            // point.
            for (int i = Points.Count - 1; i >= 0; i--)
            {
                if (i < Points.Count - 1)
                {
                    sb.Append(",");
                }

                if (GeographyCoordinates)
                {
                    if (i == Points.Count - 1)
                    {
                        sb.Append(string.Format("{0} {1}", Points[i].Longitude.ToString(MapUtils.GoogleCulture),
                            Points[i].Latitude.ToString(MapUtils.GoogleCulture)));
                    }
                    else
                    {
                        sb.Append(string.Format("{0} {1}", Points[i].Longitude.ToString(MapUtils.GoogleCulture),
                         Points[i].Latitude.ToString(MapUtils.GoogleCulture)));
                    }
                }
                else
                {
                    if (i == Points.Count - 1)
                    {
                        sb.Append(string.Format("{0} {1}", Points[i].Y.ToString(MapUtils.GoogleCulture),
                          Points[i].X.ToString(MapUtils.GoogleCulture)));
                    }
                    else
                    {
                        sb.Append(string.Format("{0} {1}", Points[i].Y.ToString(MapUtils.GoogleCulture),
                         Points[i].X.ToString(MapUtils.GoogleCulture)));
                    }
                }
            }

            sb.Append(")");
            sb.Append(")");

            return sb.ToString();
        }
        /// <summary>
        /// Returns the string representation of a polyline starting and ending with same points.
        /// For a polygon this is always an empty string.
        /// </summary>
        /// <param name="Name">Currently unused.</param>
        /// <param name="seperator">Currently unused.</param>
        /// <returns>An empty <see cref="System.String"/>.</returns>
        public override string EndPointsLineString(string Name, string seperator)
        {
            return string.Empty;
        }
        /// <summary>
        /// Returns the string representation of a multilinestring starting and ending with same points.
        /// For a polygon this is always an empty string.
        /// </summary>
        /// <param name="Name">Currently unused.</param>
        /// <param name="seperator">Currently unused.</param>
        /// <returns>An empty <see cref="System.String"/>.</returns>
        public override string EndPointsWKT(string Name, string seperator)
        {
            return string.Empty;
        }
        /// <summary>
        /// Parses a string representation of polygon points and returns a generic
        /// list of <see cref="GoogleLatLng"/>.
        /// </summary>
        /// <param name="Points">The string representation of the polygon points.</param>
        /// <returns>A generic <see cref="List{GoogleLatLng}"/> representing the persed
        /// points.</returns>
        public static List<GoogleLatLng> ParsePointString(string Points) { return ParsePointString(Points, true); }
        /// <summary>
        /// Parses a string representation of polygon points and returns a generic
        /// list of <see cref="GoogleLatLng"/>.
        /// </summary>
        /// <param name="Points">The string representation of the polygon points.</param>
        /// <param name="LatitudeFirst">Specifies whether the string representation has latitude coordinates
        /// first when reading the coordinates. If false, the longitude coordinates will be read first.</param>
        /// <returns>A generic <see cref="List{GoogleLatLng}"/> representing the persed
        /// points.</returns>
        public static List<GoogleLatLng> ParsePointString(string Points, bool LatitudeFirst)
        {
            // Both numbers must contain a decimal point. Example: "50.1,4.2" matches but "50,4"
            // does not. Any other text between pairs is ignored.
            Regex regextLatLng = new Regex(@"-?\d+?\.\d+?,-?\d+?\.\d+");
            MatchCollection matches = regextLatLng.Matches(Points);
            List<GoogleLatLng> gPoints = null;
            // No match returns null, not an empty list, so callers must check for null.
            if (matches.Count > 0)
            {
                gPoints = new List<GoogleLatLng>();

                foreach (Match m in matches)
                {
                    GoogleLatLng gPoint = new GoogleLatLng();
                    // A match always holds exactly one comma with digits on both sides, so the
                    // split always yields two parts.
                    string[] points = m.Value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (LatitudeFirst)
                    {
                        gPoint.Latitude = double.Parse(points[0], MapUtils.GoogleCulture);
                        gPoint.Longitude = double.Parse(points[1], MapUtils.GoogleCulture);
                    }
                    else
                    {
                        gPoint.Longitude = double.Parse(points[0], MapUtils.GoogleCulture);
                        gPoint.Latitude = double.Parse(points[1], MapUtils.GoogleCulture);
                    }
                    gPoints.Add(gPoint);
                }
            }

            return gPoints;
        }
        /// <summary>
        /// Parses an encoded character string, describing coordinates of this polygon,
        /// and returns a <see cref="List{GoogleLatLng}"/> of the performed operation.
        /// </summary>
        /// <param name="points">The <see cref="String"/> representing the encoded coordinates.</param>
        /// <returns>A <see cref="List{GoogleLatLng}"/> representing the parsed coordinates.</returns>
        public static List<GoogleLatLng> ParseEncodedString(string points) { return MapUtils.decodeLine(points); }
        /// <summary>
        /// Writes a generic list of <see cref="GoogleLatLng"/> to a string representation, that
        /// can be parsed when the control is in the same page as the map control.
        /// </summary>
        /// <param name="Points">The generic list of points to write to string.</param>
        /// <returns>A <see cref="System.String"/> containing the string representation
        /// of the generic list of points.</returns>
        public static string WritePointString(List<GoogleLatLng> Points) { return WritePointString(Points, true); }
        /// <summary>
        /// Writes a generic list of <see cref="GoogleLatLng"/> to a string representation, that
        /// can be parsed when the control is in the same page as the map control.
        /// </summary>
        /// <param name="Points">The generic list of points to write to string.</param>
        /// <param name="LatitudeFirst">Specifies whether to write a list with latitude coordinates to
        /// be written first in the string. If false, longitude coordinates will be written first.</param>
        /// <returns>A <see cref="System.String"/> containing the string representation
        /// of the generic list of points.</returns>
        /// <remarks>The string representation can be parsed on client-side
        /// by javascript functions.</remarks>
        public static string WritePointString(List<GoogleLatLng> Points, bool LatitudeFirst)
        {
            StringBuilder sb = new StringBuilder();

            foreach (GoogleLatLng gll in Points)
            {
                if (LatitudeFirst)
                {
                    // Six fixed decimals keep the decimal point that ParsePointString requires.
                    // Example: 50 is written as "50.000000". Pairs are joined by single spaces
                    // with the trailing space trimmed, so an empty list gives an empty string.
                    sb.Append(string.Format("{0},{1} ",
                        gll.Latitude.ToString("f6", MapUtils.GoogleCulture),
                        gll.Longitude.ToString("f6", MapUtils.GoogleCulture)));
                }
                else
                {
                    sb.Append(string.Format("{0},{1} ",
                        gll.Longitude.ToString("f6", MapUtils.GoogleCulture),
                        gll.Latitude.ToString("f6", MapUtils.GoogleCulture)));
                }
            }

            return sb.ToString().TrimEnd(" ".ToCharArray());
        }
        /// <summary>
        /// Writes a <see cref="List{GoogleLatLng}"/> structure to an array of
        /// <see cref="System.Byte"/>.
        /// </summary>
        /// <param name="Points">The <see cref="List{GoogleLatLng}"/> to
        /// write to a byte array.</param>
        /// <returns>A <see cref="System.Array"/> of byte.</returns>
        public static byte[] WritePointsToByteArray(List<GoogleLatLng> Points)
        {
            List<byte> lstBytes = new List<byte>();
            foreach (GoogleLatLng gll in Points)
            {
                // Each point takes 16 bytes, latitude first and then longitude. The byte order is
                // the machine's native order from BitConverter.
                byte[] btLat = BitConverter.GetBytes(gll.Latitude);
                byte[] btLng = BitConverter.GetBytes(gll.Longitude);

                foreach (byte b in btLat)
                {
                    lstBytes.Add(b);
                }
                foreach (byte b in btLng)
                {
                    lstBytes.Add(b);
                }
            }
            return lstBytes.ToArray();
        }
        /// <summary>
        /// Writes a byte array that was originally produced by 
        /// <see cref="GooglePolygon.WritePointsToByteArray"/>
        /// to a generic <see cref="List{GoogleLatLng}"/>.
        /// </summary>
        /// <param name="Points">The byte array that was produced by
        /// <see cref="GooglePolygon.WritePointsToByteArray"/>.</param>
        /// <returns>A <see cref="List{GoogleLatLng}"/>.</returns>
        public static List<GoogleLatLng> ReadPointsFromByteArray(byte[] Points)
        {
            List<GoogleLatLng> gPoints = new List<GoogleLatLng>();

            for (int i = 0; i < Points.Length; i += 16)
            {
                GoogleLatLng gll = new GoogleLatLng();
                gll.Latitude = BitConverter.ToDouble(Points, i);
                gll.Longitude = BitConverter.ToDouble(Points, i + 8);
                gPoints.Add(gll);
            }

            return gPoints;
        }
        /// <summary>
        /// Implicit operator for converting a GooglePolygon to a GooglePolyline.
        /// </summary>
        /// <param name="Shape">The GooglePolygon to convert to GooglePolyline.</param>
        public static implicit operator GooglePolyline(GooglePolygon Shape)
        {
            // The polyline gets this polygon's own Points list and options object, not copies, so
            // changes through either shape show up in both. Fill settings have no counterpart on a
            // polyline and are dropped.
            return new GooglePolyline(Shape.ID, Shape.Points, Shape.BorderColor, Shape.BorderWidth, Shape.BorderOpacity) { Options = Shape.optOptions };
        }
        /// <summary>
        /// Reads xml input into the current class.
        /// </summary>
        /// <param name="reader">The <see cref="System.Xml.XmlReader"/> instance containing the XML
        /// elements that replesents this instance of <see cref="GooglePolygon"/>.</param>
        /// <remarks>It is not recommended to override this method. The purpose of this method is
        /// to support serialization of this class.</remarks>
        public override void ReadXml(XmlReader reader)
        {
            #region Parsing
            while (!reader.EOF)
            {
                // Only direct children of the polygon element are matched by name. Deeper
                // elements, text and end tags fall through to a plain Read so the loop always
                // moves forward and ends at EOF.
                if (reader.IsStartElement() && reader.Depth == 1)
                {
                    switch (reader.Name)
                    {
                        case "ID":
                            // Values read here are stored straight into the backing fields, so the
                            // clamping done by the BorderWidth and opacity setters is not applied
                            // to XML input.
                            ID = reader.ReadElementContentAsString();
                            break;
                        case "BorderOpacity":
                            dblBorOpacity = reader.ReadElementContentAsDouble();
                            break;
                        case "FillOpacity":
                            dblFillOpacity = reader.ReadElementContentAsDouble();
                            break;
                        case "BorderWidth":
                            intBorWidth = reader.ReadElementContentAsInt();
                            break;
                        case "BorderColor":
                            // The color is stored as the signed 32-bit ARGB integer that WriteXml
                            // produces with ToArgb, so alpha survives the round trip.
                            borColor = Color.FromArgb(reader.ReadElementContentAsInt());
                            break;
                        case "FillColor":
                            colFillColor = Color.FromArgb(reader.ReadElementContentAsInt());
                            break;
                        case "GooglePolylineOptions":
                            // ReadSubtree limits the serializer to this one element. When the
                            // subtree is consumed, the outer reader sits on its end tag, and the
                            // loop's next Read moves past it.
                            optOptions = (GooglePolylineOptions)new XmlSerializer(typeof(GooglePolylineOptions)).Deserialize(reader.ReadSubtree());
                            break;
                        case "Points":
                            // Each child of Points must carry a Type attribute naming a type that
                            // is GoogleLatLng or derives from it. Other children are stepped over
                            // one node at a time and add nothing.
                            XmlReader r = reader.ReadSubtree();
                            while (!r.EOF)
                            {
                                if (r.IsStartElement() && r.Depth == 1)
                                {
                                    if (!string.IsNullOrEmpty(r["Type"]))
                                    {
                                        Type t = Type.GetType(r["Type"]);
                                        if (t != null && typeof(GoogleLatLng).IsAssignableFrom(t))
                                        {
                                            // Points are appended to the existing list and it is
                                            // not cleared first, so reading into an instance that
                                            // already has points keeps them ahead of the loaded
                                            // ones.
                                            gPoints.Add((GoogleLatLng)new XmlSerializer(t).Deserialize(r.ReadSubtree()));
                                        }
                                        else
                                        {
                                            r.Read();
                                        }
                                    }
                                    else
                                    {
                                        r.Read();
                                    }
                                }
                                else
                                {
                                    r.Read();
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
            // The reader passed in is closed here, so the caller cannot read anything after this
            // element from it.
            reader.Close();
            #endregion
        }
        /// <summary>
        /// Writes xml of the current class to xml.
        /// </summary>
        /// <param name="writer">A reference to the <see cref="System.Xml.XmlWriter"/> instance
        /// where to write xml to.</param>
        /// <remarks>It is not recommended to override this method. The purpose of this method is
        /// to support serialization of this class.</remarks>
        public override void WriteXml(XmlWriter writer)
        {
            #region Writing
            // The assembly-qualified type name lets a reader rebuild the exact overlay type rather
            // than only the declared base type.
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
            writer.WriteElementString("ID", ID);
            // Values equal to 0.5 are not written. ReadXml then leaves the field at its own 0.5
            // default, so omission and the default agree.
            if (dblBorOpacity != 0.5)
            {
                writer.WriteStartElement("BorderOpacity");
                writer.WriteValue(dblBorOpacity);
                writer.WriteEndElement();

            }
            if (dblFillOpacity != 0.5)
            {
                writer.WriteStartElement("FillOpacity");
                writer.WriteValue(dblFillOpacity);
                writer.WriteEndElement();

            }
            if (intBorWidth != 0)
            {
                writer.WriteStartElement("BorderWidth");
                writer.WriteValue(intBorWidth);
                writer.WriteEndElement();

            }

            // Blue matches the field initializers, so an unwritten color reads back as Blue.
            if (borColor != Color.Blue)
            {
                writer.WriteStartElement("BorderColor");
                writer.WriteValue(borColor.ToArgb());
                writer.WriteEndElement();
            }

            if (colFillColor != Color.Blue)
            {
                writer.WriteStartElement("FillColor");
                writer.WriteValue(colFillColor.ToArgb());
                writer.WriteEndElement();
            }

            if (optOptions != null)
            {
                new XmlSerializer(typeof(GooglePolylineOptions)).Serialize(writer, optOptions);
            }

            // An empty point list writes no Points element at all, and ReadXml then leaves the
            // list as it was.
            if (gPoints.Count > 0)
            {
                writer.WriteStartElement("Points");
                foreach (GoogleLatLng ll in gPoints)
                {
                    new XmlSerializer(typeof(GoogleLatLng)).Serialize(writer, ll);
                }
                writer.WriteEndElement();
            }
            #endregion
        }

    }
}
