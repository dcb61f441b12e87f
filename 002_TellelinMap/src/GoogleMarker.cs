/*
 * Models one marker on a server-side GoogleMap and turns it into JavaScript and into export
 * formats. The marker keeps its coordinates in one GoogleLatLng that is never replaced, a
 * pre-escaped infowindow text, and options and client-side handlers that are created on first
 * read. RenderString emits the script that builds the GMarker. The client-side functions return
 * script snippets that either look the marker up by ClientSideID in the map's Overlays or act on
 * `this`. WriteXml and ReadXml round-trip the state, and equality and hashing depend only on ID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Web.UI;
using System.Collections;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Web;

using Tellelin.Map.Accessories;
using Tellelin.Map;

namespace Tellelin.Map
{
/// <summary>
/// Summary description for GoogleMarker
/// </summary>
/// <remarks>
/// This class represents a Google marker which you can place on your custom maps
/// <example>
/// The following example shows how to add a marker at Munich to your GoogleMap and
/// display a custom HTML text within the marker's infowindow when the user clicks on it:
/// <code>
/// GoogleMap Map1 = new GoogleMap();   // Creates a new map
/// GoogleMarker Marker1 = new GoogleMarker("Munich", new GoogleLatLng(48.14, 11.58));  // Creates a marker
/// Marker1.MarkerText = "Welcome to Munich";   // Sets the text within the infowindow
/// Map1.Overlays.Add(Marker1);   // Puts the marker on the map
/// </code>
/// </example>
/// </remarks>
    [Serializable()]
    [ParseChildren(true)]
    public class GoogleMarker : GoogleOverlay, IEqualityComparer<GoogleMarker>
    {
/// <summary>
/// Default constructor
/// </summary>
        public GoogleMarker()
            : base()
        {
        }
	
/// <summary>
/// Constructor with ID and Point
/// </summary>
/// <param name="ID">The ID of the marker</param>
/// <param name="Point">The coordinates of the marker</param>
       public GoogleMarker(string ID, GoogleLatLng Point)
            : this(ID)
        {
            // this(ID) has already set ID, so this repeats it; the marker is usable even if the
            // chained constructor changes.
            this.ID = ID;
            // Goes through the Point setter, which copies the clamped latitude and wrapped
            // longitude into the marker's own GoogleLatLng instead of keeping the caller's object.
            this.Point = Point;
        }

/// <summary>
/// Constructor with ID and Latitude/Longitude
/// </summary>
        /// <param name="ID">The ID of the marker</param>
        /// <param name="Latitude">The latitude of the marker</param>
        /// <param name="Longitude">The longitude of the marker</param>
        public GoogleMarker(string ID, double Latitude, double Longitude)
            : this(ID, new GoogleLatLng(Latitude, Longitude))
        {
        }
	
/// <summary>
/// Constructor with ID, Latitude/Longitude and Options
/// </summary>
        /// <param name="ID">The ID of the marker</param>
        /// <param name="Latitude">The latitude of the marker</param>
        /// <param name="Longitude">The longitude of the marker</param>
        public GoogleMarker(string ID, double Latitude, double Longitude, GoogleMarkerOptions Options)
            : this(ID, Latitude, Longitude)
        {
            // Assigns the field, not the Options property, so passing null keeps the marker on the
            // no-options branch of RenderString.
            optOptions = Options;
        }

/// <summary>
/// Constructor with ID, Point and Options
/// </summary>
/// <param name="ID">The ID of the marker</param>
/// <param name="Point">The coordinates of the marker</param>
/// <param name="Options">The options of the marker</param>
        public GoogleMarker(string ID, GoogleLatLng Point, GoogleMarkerOptions Options)
            : this(ID, Point)
        {
            optOptions = Options;
        }

/// <summary>
/// Constructor with ID
/// </summary>
/// <param name="ID">The ID of the marker</param>
        public GoogleMarker(string ID)
            : this()
        {
            // ID feeds ClientSideID, equality and hashing, so it should be set before the marker
            // is rendered or put in a hashed collection.
            this.ID = ID;
        }

        /// <summary>
        /// The single coordinate instance for the marker; the Point setter only overwrites its
        /// fields, so a reference returned by Point stays current.
        /// </summary>
        private GoogleLatLng gllPoint = new GoogleLatLng(0, 0);
        /// <summary>
        /// The coordinates of the marker
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GoogleLatLng Point
        {
            get { return gllPoint; }
            // The getter returns this same instance, so callers (and ReadXml) who assign
            // Point.Latitude or Point.Longitude directly bypass the clamping done here.
            set
            {
                // Latitude is clamped to [-90, 90]; for example 95 is stored as 90 and -100 as
                // -90.
                if (value.Latitude > 90)
                    gllPoint.Latitude = 90;
                else if (value.Latitude < -90)
                    gllPoint.Latitude = -90;
                else
                    gllPoint.Latitude = value.Latitude;

                // Longitude is shifted by 360 once when it leaves [-180, 180]; for example 190
                // becomes -170 and -200 becomes 160, while 550 only becomes 190.
                if (value.Longitude > 180)
                    gllPoint.Longitude = value.Longitude - 360;
                else if (value.Longitude < -180)
                    gllPoint.Longitude = value.Longitude + 360;
                else
                    gllPoint.Longitude = value.Longitude;
            }
        }
        /// <summary>
        /// The latitude of the marker
        /// </summary>
        [Obsolete("Use Point property instead.", true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public double Latitude
        {
            get { return gllPoint.Latitude; }
            // Obsolete as an error, so code that names this property does not compile; the setter
            // clamps latitude the same way Point does.
            set
            {
                if (value > 90)
                    gllPoint.Latitude = 90;
                else if (value < -90)
                    gllPoint.Latitude = -90;
                else
                    gllPoint.Latitude = value;
            }
        }
        /// <summary>
        /// The longitude of the marker
        /// </summary>
        [Obsolete("Use Point property instead.", true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public double Longitude
        {
            get { return gllPoint.Longitude; }
            set
            {
                // This setter only shifts values beyond ±360, by a single 360; for example 370
                // becomes 10 and 200 is stored unchanged.
                if (value > 360)
                {
                    gllPoint.Longitude = value - 360;
                }
                else if (value < -360)
                {
                    gllPoint.Longitude = value + 360;
                }
                else gllPoint.Longitude = value;
            }
        }
        /// <summary>
        /// Overrides GoogleOverlay.Bounds
        /// </summary>
        public override GoogleBounds Bounds { get { return new GoogleBounds(this.Point, this.Point); } }
        /// <summary>
        /// Holds the infowindow text already escaped by the MarkerText setter; ReadXml and WriteXml
        /// use the field directly, so stored text is not escaped twice.
        /// </summary>
        private String strHTML = String.Empty;
        /// <summary>
        /// The text that will be rendered in the marker's infowindow
        /// </summary>
        [PersistenceMode(PersistenceMode.Attribute)]
        public String MarkerText
        {
            get { return this.strHTML; }
            // Prepares text for a single-quoted JavaScript string: "It's\r\nhere" becomes
            // "It\'s<br />here", because \n is turned into <br /> before the leftover \r is
            // removed. A null value throws when Replace is called.
            set { strHTML = value.Replace("'", "\\'").Replace("\n", "<br />").Replace("\r", ""); }
        }
        /// <summary>
        /// Stays null until the Options getter or a constructor sets it; RenderString and WriteXml
        /// check this field, not the property.
        /// </summary>
        private GoogleMarkerOptions optOptions;
        /// <summary>
        /// The options of this marker
        /// </summary>
        /// <remarks>
        /// This property gives access to many settings of the marker, such as the marker image
        /// </remarks>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GoogleMarkerOptions Options
        {
            get  {
                // Reading Options creates the object, which also switches RenderString to the
                // with-options branch and makes WriteXml write it; ToKML reads it this way.
                if (optOptions == null)
                    optOptions = new GoogleMarkerOptions();
                return optOptions; 
            }
            set { optOptions = value; }
        }
        /// <summary>
        /// Like optOptions, null means no handlers are rendered or serialized until the
        /// ClientSideHandlers getter creates one.
        /// </summary>
        private MarkerClientSideHandlers ch;
        /// <summary>
        /// The client-side event handlers of the marker
        /// </summary>
        /// <remarks>
        /// GoogleMarker supports many JavaScript handlers, check the documention of the MarkerClientSideHandlers class
        /// </remarks>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public MarkerClientSideHandlers ClientSideHandlers
        {
            get
            {
                // Reading the property is enough to create the handlers, after which RenderString
                // appends their script and WriteXml serializes them.
                if (ch == null)
                    ch = new MarkerClientSideHandlers();
                return ch;
            }
            set { ch = value; }
        }
        #region "Client-side Functions"

/// <summary>
/// Overrides GoogleOverlay.ClientSideID(GoogleMap)
/// </summary>
/// <remarks>
/// This function generates a unique client-side object identifier for this marker
/// </remarks>
        public override string ClientSideID(GoogleMap Map)
        {
            // Prefixing the map's ClientID gives markers with the same ID on different maps
            // different script variable names; RenderString declares a variable with this name.
            return Map.ClientID + "marker" + MapUtils.RemoveProtectedCharacters(ID);
        }
        /// <summary>
        /// Enables dragging of the marker
        /// </summary>
        /// <returns>A JavaScript function</returns>
        public string EnableDragging(GoogleMap Map)
        {
            // Instance variants locate the rendered marker through tellelin.map.getItem by its
            // ClientSideID within this map's Overlays collection, so the map must already have
            // rendered it.
            return "tellelin.map.getItem('" + ClientSideID(Map) + "', " + Map.ClientSideID +".Overlays).enableDragging(); ";
        }

        /// <summary>
        /// Static variants act on `this` and are only valid in script where `this` is the marker
        /// object itself.
        /// </summary>
        public static string EnableDragging()
        {
            return "this.enableDragging();";
        }

        public string DisableDragging(GoogleMap Map)
        {
            return "tellelin.map.getItem('" + this.ClientSideID(Map) + "', " + Map.ClientSideID + ".Overlays).disableDragging(); ";
        }

        public static string DisableDragging()
        {
            return "this.disableDragging(); ";
        }

        public string Show(GoogleMap Map)
        {
            return "tellelin.map.getItem('" + this.ClientSideID(Map) + "', " + Map.ClientSideID + ".Overlays).show(); ";
        }

        public static string Show()
        {
            return "this.show(); ";
        }

        public string Hide(GoogleMap Map)
        {
            return "tellelin.map.getItem('" + this.ClientSideID(Map) + "', " + Map.ClientSideID + ".Overlays).hide(); ";
        }

        public static string Hide()
        {
            return "this.hide(); ";
        }

        public string IsHidden(GoogleMap Map)
        {
            return "tellelin.map.getItem('" + this.ClientSideID(Map) + "', " + Map.ClientSideID + ".Overlays).isHidden(); ";
        }

        public static string IsHidden()
        {
            return "this.isHidden(); ";
        }

        public string ChangePoint(GoogleMap Map, GoogleLatLng Point)
		{
            // Moves the marker on the client only; the server-side Point is left unchanged.
            // Point.ToString() must produce a constructor expression because "new " is prepended.
            return "tellelin.map.getItem('" + this.ClientSideID(Map) + "', " + Map.ClientSideID + ".Overlays).setPoint(new " + Point.ToString() + "); tellelin.map.getItem('" + this.ClientSideID(Map) + "', " + Map.ClientSideID + ".Overlays).redraw(true); ";
        }

        public string ChangePoint(GoogleMap Map, GoogleLatLng Point, bool Persist)
        {
            // With Persist the new point is also stored here, so it survives the next render.
            if (Persist)
            {
                // Goes through the setter, so the stored point is clamped while the emitted script
                // below still uses the argument as given; for example latitude 95 is stored as 90
                // but sent as 95.
                this.Point = Point;
                // Flags the map's overlay collection as changed so the modified marker state is
                // treated as new.
                Map.Overlays.StateChanged = true;
            }
            return "tellelin.map.getItem('" + this.ClientSideID(Map) + "', " + Map.ClientSideID + ".Overlays).setPoint(new " + Point.ToString() + "); tellelin.map.getItem('" + this.ClientSideID(Map) + "', " + Map.ClientSideID + ".Overlays).redraw(true); ";
        }

        public static string ChangePoint(GoogleLatLng Point)
        {
            return "this.setPoint(new " + Point.ToString() + "); this.redraw(true); ";
        }

        public string SetImage(GoogleMap Map, string ImageUrl)
        {
            // ImageUrl is placed between single quotes without escaping, so it must not contain a
            // single quote.
            return "tellelin.map.getItem('" + ClientSideID(Map) + "', " + Map.ClientSideID + ".Overlays).setImage('" + ImageUrl + "'); ";
        }

        public static string SetImage(string ImageUrl)
        {
            return "this.setImage('" + ImageUrl + "'); ";
        }

        public string GetPoint(GoogleMap Map)
        {
            return "tellelin.map.getItem('" + ClientSideID(Map) + "', " + Map.ClientSideID + ".Overlays).getPoint();";
        }

        public static string GetPoint()
        {
            return "this.getPoint(); ";
        }

        public string OpenInfoWindowHTML(GoogleMap Map, string HTMLstring)
        {
            // HTMLstring is placed inside single quotes as given; text already passed through the
            // MarkerText setter meets this requirement.
            return "tellelin.map.getItem('" + ClientSideID(Map) + "', " + Map.ClientSideID + ".Overlays).openInfoWindowHtml('" + HTMLstring + "'); ";
        }

        public static string OpenInfoWindowHTML(string HTMLstring)
        {
            return "this.openInfoWindowHtml('" + HTMLstring + "'); ";
        }

        public string OpenInfoWindowHTML(GoogleMap Map, string HTMLstring, GoogleInfoWindowOptions Options)
        {
            // Options.RenderString(Map) is inserted as the second argument of openInfoWindowHtml.
            return "tellelin.map.getItem('" + ClientSideID(Map) + "', " + Map.ClientSideID + ".Overlays).openInfoWindowHtml('" + HTMLstring + "', " + Options.RenderString(Map) + "); ";
        }

        public string OpenInfoWindowHTML(GoogleMap Map, string HTMLstring, GoogleInfoWindowOptions Options, bool AsThis)
        {
            // AsThis chooses the `this` form but still renders the options with the given map;
            // otherwise it falls back to the lookup form.
            if (AsThis)
            {
                return "this.openInfoWindowHtml('" + HTMLstring + "', " + Options.RenderString(Map) + "); ";
            }
            return OpenInfoWindowHTML(Map, HTMLstring, Options);
        }

        public static string OpenInfoWindowHTML(string HTMLstring, GoogleInfoWindowOptions Options)
        {
            // Static forms pass null as the map, so the options must be renderable without one.
            return "this.openInfoWindowHtml('" + HTMLstring + "', " + Options.RenderString(null) + "); ";
        }

        public string OpenInfoWindowTabsHTML(GoogleMap Map, GoogleInfoWindowTab[] Tabs)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("tellelin.map.getItem('" + ClientSideID(Map) + "'," + Map.ClientSideID + ".Overlays).openInfoWindowTabsHtml([");
            // Appends each tab as "new " plus its ToString(), separated by ", " with none after
            // the last; an empty array gives "[]" and a null array throws.
            for (int i = 0; i < Tabs.Length; i++)
            {
                sb.Append("new " + Tabs[i].ToString());
                if (i != Tabs.Length - 1) sb.Append(", ");
            }
            sb.Append("]); ");
            return sb.ToString();
        }

        public static string OpenInfoWindowTabsHTML(GoogleInfoWindowTab[] Tabs)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("this.openInfoWindowTabsHtml([");
            for (int i = 0; i < Tabs.Length; i++)
            {
                sb.Append("new " + Tabs[i].ToString());
                if (i != Tabs.Length - 1) sb.Append(", ");
            }
            sb.Append("]); ");
            return sb.ToString();
        }

        public string OpenInfoWindowTabsHTML(GoogleMap Map, GoogleInfoWindowTab[] Tabs, GoogleInfoWindowOptions Options)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("tellelin.map.getItem('" + ClientSideID(Map) + "'," + Map.ClientSideID + ".Overlays).openInfoWindowTabsHtml([");
            for (int i = 0; i < Tabs.Length; i++)
            {
                sb.Append("new " + Tabs[i].ToString());
                if (i != Tabs.Length - 1) sb.Append(", ");
            }
            // The options become the second argument after the closing bracket of the tab array.
            sb.Append("], " + Options.RenderString(Map) + "); ");
            return sb.ToString();
        }

        public string OpenInfoWindowTabsHTML(GoogleMap Map, GoogleInfoWindowTab[] Tabs, GoogleInfoWindowOptions Options, bool AsThis)
        {
            if (AsThis)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("this.openInfoWindowTabsHtml([");
                for (int i = 0; i < Tabs.Length; i++)
                {
                    sb.Append("new " + Tabs[i].ToString());
                    if (i != Tabs.Length - 1) sb.Append(", ");
                }
                sb.Append("], " + Options.RenderString(Map) + "); ");
                return sb.ToString();
            }
            return OpenInfoWindowTabsHTML(Map, Tabs, Options);
        }

        /// <summary>
        /// Same output as the static OpenInfoWindowTabsHTML with options, rendered with a null map.
        /// </summary>
        public static string OpenInfoWindowsTabsHTML(GoogleInfoWindowTab[] Tabs, GoogleInfoWindowOptions Options)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("this.openInfoWindowTabsHtml([");
            for (int i = 0; i < Tabs.Length; i++)
            {
                sb.Append("new " + Tabs[i].ToString());
                if (i != Tabs.Length - 1) sb.Append(", ");
            }
            sb.Append("], " + Options.RenderString(null) + "); ");
            return sb.ToString();
        }

        public string OpenInfoWindow(GoogleMap Map, string HTMLelement)
        {
            // HTMLelement is inserted without quotes, so it must already be a JavaScript
            // expression, such as a variable holding a DOM node.
            return "tellelin.map.getItem('" + ClientSideID(Map) + "', " + Map.ClientSideID + ".Overlays).openInfoWindow(" + HTMLelement + "); ";
        }

        public static string OpenInfoWindow(string HTMLelement)
        {
            return "this.openInfoWindow(" + HTMLelement + "); ";
        }

        public string OpenInfoWindow(GoogleMap Map, string HTMLelement, GoogleInfoWindowOptions Options)
        {
            return "tellelin.map.getItem('" + ClientSideID(Map) + "', " + Map.ClientSideID + ".Overlays).openInfoWindow(" + HTMLelement + ", " + Options.RenderString(Map) + "); ";
        }

        public string OpenInfoWindow(GoogleMap Map, string HTMLelement, GoogleInfoWindowOptions Options, bool AsThis)
        {
            if (AsThis)
            {
                return "this.openInfoWindow(" + HTMLelement + ", " + Options.RenderString(Map) + "); ";
            }
            return OpenInfoWindow(Map, HTMLelement, Options);
        }

        public static string OpenInfoWindow(string HTMLelement, GoogleInfoWindowOptions Options)
        {
            return "this.openInfoWindow(" + HTMLelement + ", " + Options.RenderString(null) + "); ";
        }

        public string OpenInfoWindowTabs(GoogleMap Map, GoogleInfoWindowTab[] Tabs)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("tellelin.map.getItem('" + ClientSideID(Map) + "'," + Map.ClientSideID + ".Overlays).openInfoWindowTabs([");
            for (int i = 0; i < Tabs.Length; i++)
            {
                sb.Append("new " + Tabs[i].ToString());
                if (i != Tabs.Length - 1) sb.Append(", ");
            }
            sb.Append("]); ");
            return sb.ToString();
        }

        public static string OpenInfoWindowTabs(GoogleInfoWindowTab[] Tabs)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("this.openInfoWindowTabs([");
            for (int i = 0; i < Tabs.Length; i++)
            {
                sb.Append("new " + Tabs[i].ToString());
                if (i != Tabs.Length - 1) sb.Append(", ");
            }
            sb.Append("]); ");
            return sb.ToString();
        }

        public string OpenInfoWindowTabs(GoogleMap Map, GoogleInfoWindowTab[] Tabs, GoogleInfoWindowOptions Options)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("tellelin.map.getItem('" + ClientSideID(Map) + "'," + Map.ClientSideID + ".Overlays).openInfoWindowTabs([");
            for (int i = 0; i < Tabs.Length; i++)
            {
                sb.Append("new " + Tabs[i].ToString());
                if (i != Tabs.Length - 1) sb.Append(", ");
            }
            sb.Append("], " + Options.RenderString(Map) + "); ");
            return sb.ToString();
        }

        public string OpenInfoWindowTabs(GoogleMap Map, GoogleInfoWindowTab[] Tabs, GoogleInfoWindowOptions Options, bool AsThis)
        {
            if (AsThis)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("this.openInfoWindowTabs([");
                for (int i = 0; i < Tabs.Length; i++)
                {
                    sb.Append("new " + Tabs[i].ToString());
                    if (i != Tabs.Length - 1) sb.Append(", ");
                }
                sb.Append("], " + Options.RenderString(Map) + "); ");
                return sb.ToString();
            }
            return OpenInfoWindowTabs(Map, Tabs, Options);
        }

        public static string OpenInfoWindowTabs(GoogleInfoWindowTab[] Tabs, GoogleInfoWindowOptions Options)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("this.openInfoWindowTabs([");
            for (int i = 0; i < Tabs.Length; i++)
            {
                sb.Append("new " + Tabs[i].ToString());
                if (i != Tabs.Length - 1) sb.Append(", ");
            }
            sb.Append("], " + Options.RenderString(null) + "); ");
            return sb.ToString();
        }

        public string ShowMapBlowUp(GoogleMap Map, int ZoomLevel, CustomMaps.GoogleMapType MapType)
        {
            // Wraps the map type and zoom level in a GoogleInfoWindowOptions and defers to the
            // options overload.
            GoogleInfoWindowOptions Options = new GoogleInfoWindowOptions(MapType, ZoomLevel);
            return ShowMapBlowUp(Map, Options);
        }

        public string ShowMapBlowUp(GoogleMap Map, int ZoomLevel, CustomMaps.GoogleMapType MapType, bool AsThis)
        {
            GoogleInfoWindowOptions Options = new GoogleInfoWindowOptions(MapType, ZoomLevel);
            return ShowMapBlowUp(Map, Options, AsThis);
        }

        public string ShowMapBlowUp(GoogleMap Map)
        {
            // Without arguments showMapBlowup runs with the client script's own defaults.
            return "tellelin.map.getItem('" + ClientSideID(Map) + "'," + Map.ClientSideID + ".Overlays).showMapBlowup(); ";
        }

        public static string ShowMapBlowUp()
        {
            return "this.showMapBlowup(); ";
        }

        public string ShowMapBlowUp(GoogleMap Map, GoogleInfoWindowOptions Options)
        {
            return "tellelin.map.getItem('" + ClientSideID(Map) + "'," + Map.ClientSideID + ".Overlays).showMapBlowup(" + Options.RenderString(Map) + "); ";
        }

        public string ShowMapBlowUp(GoogleMap Map, GoogleInfoWindowOptions Options, bool AsThis)
        {
            if (AsThis)
            {
                return "this.showMapBlowup(" + Options.RenderString(Map) + "); ";
            }
            return ShowMapBlowUp(Map, Options);
        }

        public static string ShowMapBlowUp(GoogleInfoWindowOptions Options)
        {
            return "this.showMapBlowup(" + Options.RenderString(null) + "); ";
        }

        public string ShowMapBlowUp(GoogleMap Map, int ZoomLevel)
        {
            GoogleInfoWindowOptions Options = new GoogleInfoWindowOptions(ZoomLevel);
            return ShowMapBlowUp(Map, Options);
        }

        public string ShowMapBlowUp(GoogleMap Map, int ZoomLevel, bool AsThis)
        {
            // Only ZoomLevel is set on new options before delegating to the AsThis overload.
            GoogleInfoWindowOptions Options = new GoogleInfoWindowOptions();
            Options.ZoomLevel = ZoomLevel;
            return ShowMapBlowUp(Map, Options, AsThis);
        }

        public static string ShowMapBlowUp(int ZoomLevel)
        {
            // Builds options holding only ZoomLevel and uses the static form, so they render with
            // a null map.
            return ShowMapBlowUp(new GoogleInfoWindowOptions { ZoomLevel = ZoomLevel });
        }

        #endregion

        #region "Export functions"
        #region "Google KML"
        public override string ToKML(string Name, bool StandAlone)
        {
            string KML;
            // The XML is written to a memory buffer and then read back as text, since the method
            // returns a string rather than writing to a stream.
            MemoryStream MyMemoryStream = new MemoryStream();
            XmlTextWriter MyXmlTextWriter = new XmlTextWriter(MyMemoryStream, System.Text.Encoding.UTF8);
            // Makes attributes use double quotes.
            MyXmlTextWriter.QuoteChar = "\"".ToCharArray()[0];
            StreamReader MyStreamReader = new StreamReader(MyMemoryStream);

            // StandAlone wraps the Placemark in a full kml document with a Folder; otherwise only
            // the Placemark fragment is returned so a caller can embed several markers in one
            // document.
            if (StandAlone)
            {
                MyXmlTextWriter.WriteStartDocument();   // start document
                MyXmlTextWriter.WriteStartElement("kml", "http://earth.google.com/kml/2.0");    // start <kml>
                MyXmlTextWriter.WriteStartElement("Folder");    // start <Folder>
                MyXmlTextWriter.WriteElementString("name", HttpUtility.HtmlEncode(Name));   // write <name>
                MyXmlTextWriter.WriteElementString("open", "1");    // write <open>
            }

            MyXmlTextWriter.WriteStartElement("Placemark"); // start <Placemark>
            // The Placemark name is Options.Name when set, else the marker ID; reading Options
            // here creates the options object if it did not exist.
            if (!String.IsNullOrEmpty(this.Options.Name))
                MyXmlTextWriter.WriteElementString("name", this.Options.Name);  // write <name>
            else
                MyXmlTextWriter.WriteElementString("name", this.ID);  // write <name>
            MyXmlTextWriter.WriteStartElement("description"); // start <description>
            // The description is Options.Description, else MarkerText, inside CDATA so its HTML is
            // not escaped; MarkerText already carries the \' and <br /> escaping.
            if (!String.IsNullOrEmpty(this.Options.Description))
                MyXmlTextWriter.WriteCData(this.Options.Description); // write CDATA
            else
                MyXmlTextWriter.WriteCData(this.MarkerText); // write CDATA
            MyXmlTextWriter.WriteEndElement();
            MyXmlTextWriter.WriteStartElement("Point"); // start <Point>
            // KML puts longitude first, then latitude, then an altitude of 0; for example 48.14,
            // 11.58 becomes "11.58,48.14,0". GoogleCulture keeps the decimal separator independent
            // of the server's current culture.
            MyXmlTextWriter.WriteElementString("coordinates", Point.Longitude.ToString(MapUtils.GoogleCulture.NumberFormat) + "," + Point.Latitude.ToString(MapUtils.GoogleCulture.NumberFormat) + ",0");   // write <coordinates>
            MyXmlTextWriter.WriteEndElement();  // end </Point>
            MyXmlTextWriter.WriteEndElement();  // end </Placemark>

            if (StandAlone)
            {
                MyXmlTextWriter.WriteEndElement();  // end </Folder>
                MyXmlTextWriter.WriteEndElement();  // end <kml>
                MyXmlTextWriter.WriteEndDocument(); // end document
            }
            // Flushing pushes the buffered XML into the stream; resetting Position to 0 lets the
            // reader see it from the start.
            MyXmlTextWriter.Flush();    // Fill the bufffer
            MyMemoryStream.Position = 0;    // Position to the start of the buffer
            KML = MyStreamReader.ReadToEnd();   // Read string

            // The writer and reader are closed only after the string has been read, since closing
            // them also closes the shared memory stream.
            MyXmlTextWriter.Close();
            MyStreamReader.Close();
            MyMemoryStream.Close();
            return KML;	//	return KML document
        }
        #endregion
        #region "GPS Exchange"
        /// <summary>
        /// Uses the same buffer-and-read-back approach as ToKML, producing a GPX waypoint.
        /// </summary>
        public virtual string ToGPX(bool StandAlone)
        {
            string GPX;
            MemoryStream MyMemoryStream = new MemoryStream();
            XmlTextWriter MyXmlTextWriter = new XmlTextWriter(MyMemoryStream, System.Text.Encoding.UTF8);
            MyXmlTextWriter.QuoteChar = "\"".ToCharArray()[0];
            StreamReader MyStreamReader = new StreamReader(MyMemoryStream);

            if (StandAlone)
            {
                MyXmlTextWriter.WriteStartDocument();   // start document
                MyXmlTextWriter.WriteStartElement("gpx");    // start <gpx>
            }

            // GPX stores latitude and longitude as attributes of wpt, formatted with
            // GoogleCulture.
            MyXmlTextWriter.WriteStartElement("wpt");   // start <wpt>
            MyXmlTextWriter.WriteAttributeString("lat", Point.Latitude.ToString(MapUtils.GoogleCulture));
            MyXmlTextWriter.WriteAttributeString("lon", Point.Longitude.ToString(MapUtils.GoogleCulture));
            // Unlike ToKML, the name is always the ID and the description is always MarkerText;
            // Options is not consulted.
            MyXmlTextWriter.WriteElementString("name", ID);  // write <name>
            MyXmlTextWriter.WriteElementString("desc", MarkerText);  // write <desc>
            MyXmlTextWriter.WriteEndElement();  // end </wpt>

            if (StandAlone)
            {
                MyXmlTextWriter.WriteEndElement();  // end <gpx>
                MyXmlTextWriter.WriteEndDocument(); // end document
            }
            MyXmlTextWriter.Flush();    // Fill the bufffer
            MyMemoryStream.Position = 0;    // Position to the start of the buffer
            GPX = MyStreamReader.ReadToEnd();   // Read string

            MyXmlTextWriter.Close();
            MyStreamReader.Close();
            MyMemoryStream.Close();
            return GPX;	//	return GPX document
        }
        #endregion
        #region "Linestring and WKT"
        /// <summary>
        /// Yields "lng,lat" with a fixed comma; Name and seperator are not used.
        /// </summary>
        public override string ToLineString2D(string Name, string seperator)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Point.Longitude.ToString(MapUtils.GoogleCulture));
            sb.Append(",");
            sb.Append(Point.Latitude.ToString(MapUtils.GoogleCulture));
            return sb.ToString();
        }
        public override string ToWKT2D(string Name, bool GeographyCoordinates)
        {
            StringBuilder Res = new StringBuilder();
            Res.Append("POINT");
            Res.Append("(");
			// In the geography branch the WKT is POINT(lng lat); for example "POINT(11.58 48.14)".
			if (GeographyCoordinates)
			{
	            Res.Append(Point.Longitude.ToString(MapUtils.GoogleCulture));
				Res.Append(" ");
				Res.Append(Point.Latitude.ToString(MapUtils.GoogleCulture));
			}
			else
			{
				// Otherwise Point.Y is written before Point.X.
				Res.Append(Point.Y.ToString(MapUtils.GoogleCulture));
				Res.Append(" ");
				Res.Append(Point.X.ToString(MapUtils.GoogleCulture));			
			}
            Res.Append(")");
            return Res.ToString();
        }
        public override string ToWKT2DReversed(string Name, bool GeographyCoordinates)
        {
            StringBuilder Res = new StringBuilder();
            Res.Append("POINT");
            Res.Append("(");
            
            // Always writes longitude then latitude, whatever GeographyCoordinates says.
            Res.Append(Point.Longitude.ToString(MapUtils.GoogleCulture));
            Res.Append(" ");
            Res.Append(Point.Latitude.ToString(MapUtils.GoogleCulture));
            
            Res.Append(")");
            return Res.ToString();
        }
        /// <summary>
        /// Both end-point exports return an empty string for a marker.
        /// </summary>
        public override string EndPointsLineString(string Name, string seperator)
        {
            return String.Empty;
        }
        public override string EndPointsWKT(string Name, string seperator)
        {
            return String.Empty;
        }
        #endregion
        #endregion
        /// <summary>
        /// Overrides GoogleOverlay.RenderString(GoogleMap)
        /// </summary>
        /// <remarks>
        /// This function is for internal use only, it converts a marker object to JavaScript.
        /// </remarks>
        /// <param name="Map">A reference to the map object</param>
        /// <returns></returns>
        public override string RenderString(Tellelin.Map.GoogleMap Map)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The field is tested, so a marker whose Options was never read renders the plain
            // GMarker constructor; any earlier read of Options switches it to this branch.
            if (optOptions != null)
            {
                //	With options
                sb.Append("var " + ClientSideID(Map) + " = new GMarker(new " + Point.ToString() + ", " + optOptions.ToString(Map) + "); " + ClientSideID(Map) + ".ID = \"" + ClientSideID(Map) + "\"; ");
                // Both flags must be set for the dragend listener; that listener posts the new
                // position to the server.
                if (optOptions.Draggable && optOptions.UpdateAfterDrag)
                {
                    // On dragend the map's CallServer function receives "15|", the marker's
                    // ClientSideID and then latitude and longitude separated by "|", e.g.
                    // "15|Map1markerMunich|48.1|11.5".
                    sb.Append("GEvent.addListener(" + ClientSideID(Map) + ", \"dragend\", function() { " + Map.ClientID + "CallServer(\"15|" + ClientSideID(Map) + "|\" + " + ClientSideID(Map) + ".getPoint().lat() + \"|\" + " + ClientSideID(Map) + ".getPoint().lng(), this); } ); ");
                }
                // Handler script is appended after the marker variable is declared, since it
                // refers to that variable by ClientSideID.
                if (ch != null)
                {
                    sb.Append(ch.RenderString(Map, this));
                }
            }
            else
            {
                //	No options
                sb.Append("var " + this.ClientSideID(Map) + " = new GMarker(new " + Point.ToString() + "); " + this.ClientSideID(Map) + ".ID = \"" + ClientSideID(Map) + "\"; ");
                // Handlers are rendered in this branch too, only when ch has been created.
                if (ch != null)
                {
                    sb.Append(ch.RenderString(Map, this));
                }
            }
            return sb.ToString();
        }

        public override String ToString()
        {
            return this.ID;
        }

        public static bool operator ==(GoogleMarker Marker1, GoogleMarker Marker2)
        {
            // True when both are the same reference or both are non-null with equal IDs; a null
            // and a non-null marker compare unequal without touching ID.
            return ReferenceEquals(Marker1, Marker2) || (!ReferenceEquals(Marker1, null) && !ReferenceEquals(Marker2, null) && Marker1.Equals(Marker1, Marker2));
        }

        public static bool operator !=(GoogleMarker Marker1, GoogleMarker Marker2)
        {
            return !(Marker1 == Marker2);
        }

        #region "IXmlSerializable Members"

        /// <summary>
        /// Reads every depth-1 element until EOF and then closes the reader, so the reader must
        /// hold just this marker with its own element at depth 0. Missing elements leave their
        /// current values.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            // ReadElementContentAs* calls and Deserialize already move past their element, so only
            // the other paths need an explicit Read to make progress.
            while (!reader.EOF)
            {
                // Deeper content, end elements and text fall through to the else branch and are
                // stepped over one node at a time.
                if (reader.IsStartElement() && reader.Depth == 1)
                {
                    switch (reader.Name)
                    {
                        case "ID":
                            this.ID = reader.ReadElementContentAsString();
                            break;
                        // Lat and Lng are assigned straight to the coordinate fields, so no
                        // clamping or wrapping is applied to values read back.
                        case "Lat":
                            Point.Latitude = reader.ReadElementContentAsDouble();
                            break;
                        case "Lng":
                            Point.Longitude = reader.ReadElementContentAsDouble();
                            break;
                        case "MarkerText":
                            // Assigned to the field, skipping the setter, because WriteXml stored
                            // text that was already escaped.
                            strHTML = reader.ReadElementContentAsString();
                            break;
                        case "GoogleMarkerOptions":
                            // With a Type attribute the named type is deserialized from the
                            // subtree; without one the reader steps inside and the children are
                            // skipped as deeper nodes.
                            if (!String.IsNullOrEmpty(reader["Type"]))
                            {
                                Type MyType = ResolveSerializedType(reader["Type"], typeof(GoogleMarkerOptions));
                                XmlSerializer MySerializer = new XmlSerializer(MyType);
                                // ReadSubtree limits the serializer to this element; afterwards
                                // the outer reader sits at the element's end and the loop moves
                                // on.
                                optOptions = (GoogleMarkerOptions)MySerializer.Deserialize(reader.ReadSubtree());
                            }
                            else
                            {
                                // Just steps into the element; optOptions keeps its previous
                                // value.
                                reader.Read();
                            }

                            break;
                        case "MarkerClientSideHandlers":
                            if (!String.IsNullOrEmpty(reader["Type"]))
                            {
                                Type MyType = ResolveSerializedType(reader["Type"], typeof(MarkerClientSideHandlers));
                                XmlSerializer MySerializer = new XmlSerializer(MyType);
                                ch = (MarkerClientSideHandlers)MySerializer.Deserialize(reader.ReadSubtree());
                            }
                            else
                            {
                                reader.Read();
                            }
                            break;
                        default:
                            // Unknown depth-1 elements are skipped node by node, the same way as
                            // content without a Type.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Closing here means the caller cannot keep reading from this reader.
            reader.Close();
        }

        private static Type ResolveSerializedType(string TypeName, Type BaseType)
        {
            // An unresolvable name gives null, which is returned and then rejected by the
            // XmlSerializer constructor.
            Type MyType = Type.GetType(TypeName);
            // Rejects a resolved type that does not derive from the expected base, with an
            // InvalidOperationException naming both.
            if (MyType != null && !BaseType.IsAssignableFrom(MyType))
                throw new InvalidOperationException("The type " + TypeName + " is not a " + BaseType.FullName + ".");
            return MyType;
        }

        public override void WriteXml(XmlWriter writer)
        {
            // The assembly-qualified name lets a reader pick this concrete marker type.
            writer.WriteAttributeString("Type", GetType().AssemblyQualifiedName);
            writer.WriteElementString("ID", ID);
            writer.WriteStartElement("Lat");
            // WriteValue formats the double in XML schema form, independent of culture;
            // ReadElementContentAsDouble parses it back.
            writer.WriteValue(Point.Latitude);
            writer.WriteEndElement();
            writer.WriteStartElement("Lng");
            writer.WriteValue(Point.Longitude);
            writer.WriteEndElement();
            // Empty text is omitted; ReadXml then keeps the empty default.
            if (!String.IsNullOrEmpty(strHTML))
            {
                writer.WriteElementString("MarkerText", strHTML);
            }
            // Options and handlers are written only when their fields exist, matching the null
            // checks in RenderString.
            if (optOptions != null)
            {
                XmlSerializer MarkerOptionsSerializer = new XmlSerializer(typeof(GoogleMarkerOptions));
                MarkerOptionsSerializer.Serialize(writer, optOptions);
            }
            if (ch != null)
            {
                XmlSerializer MyXmlSerializer = new XmlSerializer(typeof(MarkerClientSideHandlers));
                MyXmlSerializer.Serialize(writer, ch);
            }
        }

        #endregion

        #region IEqualityComparer<GoogleMarker> Members

        public bool Equals(GoogleMarker x, GoogleMarker y)
        {
            // Markers are equal when their ID strings are equal by ordinal comparison; coordinates
            // and options are ignored. A null x throws.
            return x.ID == y.ID;
        }

        public override bool Equals(object obj)
        {
            if (obj is GoogleMarker)
            {
                return this.Equals(this, (GoogleMarker)obj);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Hashes the ID so that markers equal by ID hash alike; changing ID while the marker
            // is in a hashed collection breaks lookups.
            return GetHashCode(this);
        }

        public int GetHashCode(GoogleMarker obj)
        {
            // A null ID throws here.
            return obj.ID.GetHashCode();
        }

        #endregion
    }
}
