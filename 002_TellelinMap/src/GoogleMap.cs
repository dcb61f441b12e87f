using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security.Permissions;
using System.Text;
using System.Xml.Serialization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Win32;
using Tellelin.Map.Accessories;
using Tellelin.Map.Controls;
using Tellelin.Map.CustomMaps;
using Tellelin.WebControls;

namespace Tellelin.Map
{
	#region Attributes
	/// <summary>
	/// Represents the default tag and the attributes of the toolbox object (prototype).
	/// </summary>
	[ToolboxData("<{0}:GoogleMap runat=\"server\" />")]
	/// <summary>
	/// Enables a nested server control in ASP.NET to be parsed when the page is compiled.
	/// </summary>
	[ParseChildren(true)]
	/// <summary>
	/// Indicates whether child controls of a server control should persist their view state.
	/// </summary>
	[PersistChildren(false)]
	/// <summary>
	/// Indicates that the value of a property should be persisted to client-side markup and serialized as XML.
	/// This class cannot be inherited.
	/// </summary>
	[PersistenceMode(PersistenceMode.InnerProperty)]
	/// <summary>
	/// Enables the use of a custom bitmap for a toolbox item.
	/// </summary>
	[ToolboxBitmap(typeof(Tellelin.Map.GoogleMap))]
	#endregion
	/// <summary>
	/// Encapsulates the basic information for a Google Map or a server control with the same functionality.
	/// </summary>
    [Serializable]
    public class GoogleMap : Control, INamingContainer, IPostBackDataHandler, IPostBackEventHandler, ICallbackEventHandler
    {
		#region Member Variables
		//Scripting
		private bool boolDynamic = true;
		private bool boolKeyHandlers = false;
		private bool boolDrag = true;
		private bool boolInfo = true;
		private int intDelay = 500;
		private string strCallback = string.Empty;
		//Data
		private string strGKey = string.Empty;
		private double dblLat = 0;
		private double dblLng = 0;
		private int intZoom = 14;
		private GoogleMapType mapDefMap = null;
		//Layout
		private Unit unitHeight = new Unit(256, UnitType.Pixel);
		private Unit unitWidth = new Unit(256, UnitType.Pixel);
		private bool boolContZoom = false;
		private bool boolDblClk = false;
		private bool boolWheel = false;
		CultureInfo ui = MapUtils.GoogleCulture;
		private GoogleOverlayCollection collOverlays = null;
		private MapClientSideHandlers mch = null;
		private GoogleMapOptions opts = null;
		private GoogleControlList lstCtrls = null;
		string strPostRender = string.Empty;
		string strGeocode = string.Empty;
		GoogleIconCollection collIcons = null;
		internal string strSb = string.Empty;
		private CultureInfo langMap = MapUtils.GoogleCulture;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets a value that determines whether the map should center itself on the user location.
		/// </summary>
		[Browsable(true)]
		[Category("Layout")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Determines whether the map should center itself on the user location.")]
		public bool CenterOnUserLocation
		{
			get
			{
				return this.Options.boolUser;
			}
			set
			{
				this.Options.boolUser = value;
			}
		}

		#region Data

		/// <summary>
		/// The google map script loading mode.
		/// </summary>
		[Browsable(true)]
		[Category("Render")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Determines whether the map scripts are loaded using Google's AJAX script loading")]
		public bool AjaxScriptLoading
		{
			get
			{
				return this.boolDynamic;
			}
			set
			{
				this.boolDynamic = value;
			}
		}

		/// <summary>
		/// The Google Map API Key.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Google Map Key")]
		public string GoogleKey
		{
			get
			{
				if (string.IsNullOrEmpty(this.strGKey))
				{
					if (!string.IsNullOrEmpty(MapUtils.GoogleKey))
						return MapUtils.GoogleKey;
					return "No Key set";
				}
				else
				{
					return this.strGKey;
				}
			}
			set
			{
				this.strGKey = value;
				MapUtils.GoogleKey = value;
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// The events as forwarded to the client.
		/// </summary>
		[Browsable(true)]
		[Category("Events")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("The clientside event handlers")]
		public MapClientSideHandlers ClientSideHandlers
		{
			get
			{
				if (this.mch == null)
					this.mch = new MapClientSideHandlers();
				return this.mch;
			}
			set
			{
				this.mch = value;
			}
		}

		#endregion

		#region Layout

		/// <summary>
		/// Height.
		/// </summary>
		[Browsable(true)]
		[Category("Layout")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Height")]
		public Unit Height
		{
			get
			{
				return this.unitHeight;
			}
			set
			{
				this.unitHeight = value;
			}
		}

		/// <summary>
		/// Width.
		/// </summary>
		[Browsable(true)]
		[Category("Layout")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Width")]
		public Unit Width
		{
			get
			{
				return this.unitWidth;
			}
			set
			{
				this.unitWidth = value;
			}
		}

		/// <summary>
		/// Sets whether animated zoom is enabled.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Sets whether animated zoom is enabled.")]
		public bool ContinuousZoomEnabled
		{
			get
			{
				return this.boolContZoom;
			}
			set
			{
				this.boolContZoom = value;
			}
		}

		///<summary>
		/// Enable or disable doubleclick zoom.
		///</summary>
		[Browsable(true)]
		[Category("Behavior")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Sets whether doubleclick zoom is enabled.")]
		public bool DoubleClickZoomEnabled
		{
			get
			{
				return this.boolDblClk;
			}
			set
			{
				this.boolDblClk = value;
			}
		}

		/// <summary>
		/// Sets whether mousewheel zoom is enabled.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Sets whether mousewheel zoom is enabled.")]
		public bool MouseWheelZoomEnabled
		{
			get
			{
				return this.boolWheel;
			}
			set
			{
				this.boolWheel = value;
			}
		}

		/// <summary>
		/// Enable or disable dragging of the Map.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Enable/Disable dragging of the Map")]
		public bool AllowDragging
		{
			get
			{
				return this.boolDrag;
			}
			set
			{
				this.boolDrag = value;
			}
		}

		/// <summary>
		/// Enable or disable infowindows on the Map.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Enable/Disable infowindows on the Map")]
		public bool AllowInfoWindow
		{
			get
			{
				return this.boolInfo;
			}
			set
			{
				this.boolInfo = value;
			}
		}

		/// <summary>
		/// Callback Function to handle geocoding results.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Clientside function for handling geocode results.")]
		public string GeocodeHandler
		{
			get
			{
				if (string.IsNullOrEmpty(this.strGeocode))
					return string.Empty;
				else
					return this.strGeocode;
			}
			set
			{
				this.strGeocode = value;
			}
		}

		/// <summary>
		/// The customizable CSS class for the Google Map
		/// </summary>
		[Category("Layout")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Sets the CSS class for the control.")]
		[CssClassProperty]
		public string CssClass
		{
			get
			{
				if (string.IsNullOrEmpty(this.Options.strCss))
					return string.Empty;
				else
					return this.Options.strCss;
			}
			set
			{
				this.Options.strCss = value;
			}
		}
		
		#endregion

		#region Map

		/// <summary>
		/// Map default map type.
		/// </summary>
		[Browsable(false)]
		[Category("Layout")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Map Type")]
		public GoogleMapType DefaultMap
		{
			get
			{
				if (mapDefMap == null)
				{
					return Options.MapTypes[0];
				}
				else return mapDefMap;
			}
			set
			{
				mapDefMap = value;
			}
		}

		/// <summary>
		/// Sets the default map type from the name of the desired map type.
		/// </summary>
		[Browsable(true)]
		[Category("Layout")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Sets the default map type from the name of the desired map type.")]
		public string DefaultMapFromString
		{
			set
			{
				mapDefMap = SetDefaultMapType(value);
			}
		}

		/// <summary>
		/// Map latitude.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Map Latitude")]
		public double Latitude
		{
			get
			{
				return this.dblLat;
			}
			set
			{
				if(value > 90)
					this.dblLat = 90;
				else if(value < -90)
					this.dblLat = -90;
				else
					this.dblLat = value;
			}
		}

		/// <summary>
		/// Map longitude.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Map Longitude")]
		public double Longitude
		{
			get
			{
				return this.dblLng;
			}
			set
			{
				if(value < -180)
					this.dblLng = value+360;
				else if(value > 180)
					this.dblLng = value-360;
				else
					this.dblLng = value;
			}
		}

		/// <summary>
		/// Gets- or sets the map's center.
		/// </summary>
		[Browsable(false)]
		[Category("Data")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Description("Map Center Coordinates")]
		public GoogleLatLng Center
		{
			get
			{
				return new GoogleLatLng(this.dblLat, this.dblLng);
			}
			set
			{
				this.Latitude = value.Latitude;
				this.Longitude = value.Longitude;
			}
		}

		/// <summary>
		/// Map zoom level.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Map Zoom Level")]
		[DefaultValue(14)]
		public int Zoom
		{
			get
			{
				return this.intZoom;
			}
			set
			{
				if (value < 0)
				{
					this.intZoom = 0;
				}
				else
				{
					this.intZoom = value;
				}
			}
		}

		#endregion

		#region Options

		/// <summary>
		/// The control's options.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Description("Map Options")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GoogleMapOptions Options
		{
			get
			{
				if (this.opts == null)
					this.opts = new GoogleMapOptions();
				return this.opts;
			}
			set
			{
				this.opts = value;
			}
		}

		#endregion

		#region Controls

		/// <summary>
		/// Rendered controls of the map.
		/// </summary>
		[Browsable(false)]
		[Category("Data")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Description("Map Control Collection")]
		[Obsolete("Use MapControls property instead", true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GoogleControlList Controls
		{
			get
			{
				return this.MapControls;
			}
		}

		/// <summary>
		/// Rendered controls of the map.
		/// </summary>
		[Browsable(false)]
		[Category("Data")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Description("Map Control Collection")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GoogleControlList MapControls
		{
			get
			{
				if (lstCtrls == null)
					lstCtrls = new GoogleControlList();
				return lstCtrls;
			}
			set
			{
				lstCtrls = value;
			}
		}

		#endregion

		#region Overlays

		/// <summary>
		/// The overlays on the map.
		/// </summary>
		[Category("Data")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Description("Map Overlay Collection")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GoogleOverlayCollection Overlays
		{
			get
			{
				if (this.collOverlays == null)
					this.collOverlays = new GoogleOverlayCollection();
				return this.collOverlays;
			}
			set
			{
				this.collOverlays = value;
			}
		}

		#endregion

		#region Icons

		/// <summary>
		/// Collection of icons to render for the Markers.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		[PersistenceMode(PersistenceMode.InnerDefaultProperty)]
		[Description("Map Icon Collection")]
		public GoogleIconCollection Icons
		{
			get
			{
				if (this.collIcons == null)
					this.collIcons = new GoogleIconCollection();
				return this.collIcons;
			}
			set
			{
				this.collIcons = value;
			}
		}
		#endregion

		#region Keyboard

		///<summary>
		/// Use clientside keyboard input
		///</summary>
		[Browsable(true)]
		[Category("Layout")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Key Handler Switch")]
		public bool RegisterKeyHandlers
		{
			get
			{
				return boolKeyHandlers;
			}
			set
			{
				boolKeyHandlers = value;
			}
		}
		#endregion

		#region Helpers

		/// <summary>
		/// Unique ClientID for the map on the clientside.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Category("Behavior")]
		[Description("The Clientside ID of the rendered control")]
		public string ClientSideID
		{
			get
			{
				return "tellelin.map." + ID;
			}
		}

		/// <summary>
		/// Render delay.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("The delay before rendering the map")]
		public int RenderDelay
		{
			get
			{
				return this.intDelay;
			}
			set
			{
				this.intDelay = value;
			}
		}

		/// <summary>
		/// Script to run after Map rendering.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Script to run after map rendering")]
		public string PostRenderScript
		{
			get
			{
				return this.strPostRender;
			}
			set
			{
				this.strPostRender = value;
			}
		}

		/// <summary>
		/// The language of the control.
		/// </summary>
		[Category("Layout")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Description("Sets the language for the map")]
		public CultureInfo MapLanguage
		{
			get
			{
				return this.langMap;
			}
			set
			{
				this.langMap = value;
			}
		}
		#endregion

		#endregion

		#region Construction

		/// <summary>
		/// Creates a new instance of the GoogleMap class
		/// </summary>
		public GoogleMap()
		{
		}

		/// <summary>
		/// Creates a new instance of the GoogleMap class, that uses a specific map API key in it's requests.
		/// </summary>
		/// <param name="Key">The Google Map API Key</param>
		public GoogleMap(string Key)
			: this()
		{
			this.GoogleKey = Key;
		}

		/// <summary>
		/// Creates a new instance of the GoogleMap class, that uses a specific map API key, with a given height and width.
		/// </summary>
		/// <param name="Key">The Google Map API Key</param>
		/// <param name="Height">The height of the Google Map</param>
		/// <param name="Width">The width of the Google Map</param>
		public GoogleMap(string Key, Unit Height, Unit Width)
			: this(Key)
		{
			this.Height = Height;
			this.Width = Width;
		}

		#endregion

		#region Methods
		#region Getters

		/// <summary>
		/// Returns the a clientside expression that evaluates to the equivalent GOverlay.
		/// </summary>
		/// <param name="Overlay">The managed version of the Google Maps overlay.</param>
		public string GetOverlay(GoogleOverlay Overlay)
		{
			return string.Format("tellelin.map.getItem('{0}', {1}arrOv)", Overlay.ClientSideID(this), this.ClientID);
		}

		/// <summary>
		/// Returns the a clientside expression that evaluates to the equivalent GOverlay.
		/// </summary>
		/// <param name="ClientSideID">The overlay ClientSideID.</param>
		public string GetOverlay(string ClientSideID)
		{
			return string.Format("tellelin.map.getItem('{0}', {1}arrOv)", ClientSideID, this.ClientID);
		}

		/// <summary>
		/// Returns the a clientside expression that evaluates to the equivalent GIcon.
		/// </summary>
		/// <param name="Icon">The managed version of the Google Maps icon.</param>
		public string GetIcon(GoogleIcon Icon)
		{
			return string.Format("tellelin.map.getItem('{0}',{1}arrIc)", Icon.ClientSideID(this), this.ClientID);
		}

		/// <summary>
		/// Returns the a clientside expression that evaluates to the equivalent GIcon.
		/// </summary>
		/// <param name="ClientsideID">The icon ClientSideID.</param>
		public string GetIcon(string ClientsideID)
		{
			return string.Format("tellelin.map.getItem('{0}',{1}arrIc)", ClientsideID, this.ClientID);
		}
		#endregion

		#region InfoWindow

		/// <summary>
		/// Maximizes the active infowindow.
		/// </summary>
		public string MaximizeInfoWindow()
		{
			return this.ClientSideID + ".getInfoWindow().maximize(); ";
		}

		/// <summary>
		/// Restores the active infowindow to it's normal size.
		/// </summary>
		public string RestoreInfoWindow()
		{
			return this.ClientSideID + ".getInfoWindow().restore(); ";
		}

		#endregion
		#region Miscellaneous

		/// <summary>
		/// Runs the Google Map geocoding function.
		/// </summary>
		/// <param name="Address">The address string to geocode.</param>
		public string GeocodeFromClient(string Address)
		{
			return string.Format("{0}gc.getLocations('{1}', {0}Geocode); ", this.ClientID, HttpUtility.JavaScriptStringEncode(Address));
		}

		/// <summary>
		/// Runs the Google maps geocoding function using the object's value or innerHTML as input.
		/// </summary>
		/// <param name="DomElementId">The clientside id of the DOM element to extract value/innerHTML from.</param>
		/// <param name="UsesInnerHTML">Indicates whether to use the element's value or innerHTML.</param>
		public string GeocodeFromClient(string DomElementId, bool UsesInnerHTML)
		{
			if (UsesInnerHTML)
				return string.Format("{0}gc.getLocations(docGet('{1}').innerHTML,{0}Geocode);", this.ClientID, DomElementId);
			else
				return string.Format("{0}gc.getLocations(docGet('{1}').value,{0}Geocode);", this.ClientID, DomElementId);
		}

		/// <summary>
		/// Ask the map to check its container for any resize.
		/// </summary>
		public string CheckResize()
		{
			return this.ClientSideID + ".checkResize(); ";
		}
		#endregion
		#region Zoom

		/// <summary>
		/// Disables mouse scroll zooms system-wide.
		/// </summary>
		public string DisableScrollWheelZoom()
		{
			return this.ClientSideID + ".disableScrollWheelZoom(); ";
		}

		/// <summary>
		/// Enables mouse scroll zooms system-wide.
		/// </summary>
		public string EnableScrollWheelZoom()
		{
			return this.ClientSideID + ".enableScrollWheelZoom(); ";
		}

		/// <summary>
		/// Determines whether the mouse scroll wheel is enabled or disabled
		/// </summary>
		public string ScrollWheelZoomEnabled()
		{
			return this.ClientSideID + ".scrollWheelZoomEnabled(); ";
		}

		/// <summary>
		/// Enables double-click zooms system-wide.
		/// </summary>
		public string EnableDoubleClickZoom()
		{
			return this.ClientSideID + ".enableDoubleClickZoom(); ";
		}

		/// <summary>
		/// Disables double-click zooms system-wide.
		/// </summary>
		public string DisableDoubleClickZoom()
		{
			return this.ClientSideID + ".disableDoubleClickZoom(); ";
		}

		/// <summary>
		/// Enables animated zooms.
		/// </summary>
		public string EnableContinuousZoom()
		{
			return this.ClientSideID + ".enableContinuousZoom(); ";
		}

		/// <summary>
		/// Disables animated zooms.
		/// </summary>
		public string DisableContinuousZoom()
		{
			return this.ClientSideID + ".disableContinuousZoom(); ";
		}
		#endregion
		#region Viewstate

		/// <summary>
		/// Sets the stateless map object to unchanged.
		/// </summary>
		public string SetUnchanged()
		{
			return this.ClientID + "mapdata.value = 'Unchanged'; ";
		}

		/// <summary>
		/// Sets the stateless map object to changed.
		/// </summary>
		public string SetChanged()
		{
			return this.ClientID + "mapdata.value = 'Changed'; ";
		}

		///<summary>
		///Saves the position and switches to unsaved mode.
		///</summary>
		public string SavePosition()
		{
			return this.ClientSideID + ".savePosition(); ";
		}

		///<summary>
		///Sets the current view to the saved position when moving to saved mode.
		///</summary>
		public string ReturnToSavePosition()
		{
			return this.ClientSideID + ".returnToSavedPosition(); ";
		}
		#endregion
		#region Options

		/// <summary>
		/// Enables infowindows to be shown on the map.
		/// </summary>
		public string EnableInfoWindows()
		{
			return this.ClientSideID + ".enableInfoWindow(); ";
		}

		/// <summary>
		/// Disables infowindows to be shown on the map.
		/// </summary>
		public string DisableInfoWindows()
		{
			return this.ClientSideID + ".disableInfoWindow(); ";
		}

		/// <summary>
		/// Enables draggability of the map.
		/// </summary>
		public string EnableDragging()
		{
			return this.ClientSideID + ".enableDragging(); ";
		}

		/// <summary>
		/// Disables draggability of the map.
		/// </summary>
		public string DisableDragging()
		{
			return this.ClientSideID + ".disableDragging(); ";
		}

		/// <summary>
		/// Determines whether draggability is enabled.
		/// </summary>
		public string DraggingEnabled()
		{
			return this.ClientSideID + ".draggingEnabled(); ";
		}
		#endregion
		#region Icons

		/// <summary>
		/// Adds an icon to the Map.
		/// </summary>
		/// <param name="Icon">The instance of GoogleIcon to add.</param>
		public string AddIcon(GoogleIcon Icon)
		{
			return string.Format("{2}{0}arrIc.push({1}); ", this.ClientID, Icon.ClientSideID(this), Icon.RenderString(this));
		}

		/// <summary>
		/// Adds an icon to the Map. Can optionally store the icon for roundtrips.
		/// </summary>
		/// <param name="Icon">The instance of GoogleIcon to add.</param>
		/// <param name="Persist">Indicates whether to store the icon for roundtrips.</param>
		public string AddIcon(GoogleIcon Icon, bool Persist)
		{
			if (Persist == true)
				this.Icons.Add(Icon);
			return this.AddIcon(Icon);
		}
		#endregion
		#region Overlays

		/// <summary>
		/// Adds an overlay to the map.
		/// </summary>
		/// <param name="Overlay">The GoogleOverlay object to add.</param>
		public string AddOverlay(GoogleOverlay Overlay)
		{
			return Overlay.RenderString(this) + this.ClientID + "arrOv.push(" + Overlay.ClientSideID(this) + "); " + this.ClientSideID + ".addOverlay(" + Overlay.ClientSideID(this) + "); ";
		}

		/// <summary>
		/// Adds an overlay to the map.
		/// </summary>
		/// <param name="Overlay">The GoogleOverlay object to add.</param>
		/// <param name="Persist">Denotes whether the overlay should be added to the stored list of overlays as well.</param>
		public string AddOverlay(GoogleOverlay Overlay, bool Persist)
		{
			if (Persist == true)
				this.Overlays.Add(Overlay);
			return this.AddOverlay(Overlay);
		}

		/// <summary>
		/// Removes an individual overlay from the map.
		/// </summary>
		/// <param name="Overlay">The GoogleOverlay object to remove.</param>
		public string RemoveOverlay(GoogleOverlay Overlay)
		{
			return this.ClientSideID + ".removeOverlay(tellelin.map.getItem('" + Overlay.ClientSideID(this) + "', " + this.ClientID + "arrOv)); " +
				"tellelin.map.removeItem('" + Overlay.ClientSideID(this) + "'," + this.ClientID + "arrOv); ";
		}

		/// <summary>
		/// Removes an individual overlay from the map.
		/// </summary>
		/// <param name="Overlay">The GoogleOverlay object to remove.</param>
		/// <param name="Persist">Denotes whether the overlay should be removed from the stored list of overlays as well.</param>
		public string RemoveOverlay(GoogleOverlay Overlay, bool Persist)
		{
			if (Persist == true)
				this.Overlays.Remove(Overlay);
			return this.RemoveOverlay(Overlay);
		}

		/// <summary>
		/// Clears all overlays from the map.
		/// </summary>
		public string ClearOverlays()
		{
			return "tellelin.map.clearAllOverlays(" + this.ClientSideID + ", " + this.ClientID + "arrOv); ";
		}

		/// <summary>
		/// Clears all overlays from the map.
		/// </summary>
		/// <param name="Persist">Denotes whether the list of overlays should be cleared as well.</param>
		public string ClearOverlays(bool Persist)
		{
			if (Persist == true)
				this.Overlays.Clear();
			return this.ClearOverlays();
		}

		#endregion
		#region Controls

		/// <summary>
		/// Adds a control to the map.
		/// </summary>
		/// <param name="Control">The GoogleControl object to add.</param>
		public string AddControl(GoogleControl Control)
		{
			if (Control.Position == null)
			{
				return Control.RenderString(this) + " " + this.ClientID + "arrCo.push(" + Control.ClientSideID(this) + "); " + this.ClientSideID + ".addControl(" + Control.ClientSideID(this) + "); ";
			}
			else
			{
				return Control.RenderString(this) + " " + this.ClientID + "arrCo.push(" + Control.ClientSideID(this) + "); " + this.ClientSideID + ".addControl(" + Control.ClientSideID(this) + ", new " + Control.Position.ToString() + "); ";
			}
		}

		/// <summary>
		/// Adds a control to the map.
		/// </summary>
		/// <param name="Control">The GoogleControl object to add.</param>
		/// <param name="Persist">Denotes whether the overlay should be added to the stored list of controls as well.</param>
		public string AddControl(GoogleControl Control, bool Persist)
		{
			if (Persist == true)
			{
				this.MapControls.Add(Control);
				this.MapControls.StateChanged = true;
			}
			return this.AddControl(Control);
		}

		/// <summary>
		/// Removes a control from the map by its ClientSideID.
		/// </summary>
		/// <param name="ClientSideID">The ClientSideID of the control to remove.</param>
		public string RemoveControl(string ClientSideID)
		{
			return this.ClientSideID + ".removeControl(tellelin.map.getItem('" + ClientSideID + "', " + this.ClientID + "arrCo)); ";
		}

		/// <summary>
		/// Removes a control from the map by its ClientSideID.
		/// </summary>
		/// <param name="ClientSideID">The ClientSideID of the control to remove.</param>
		/// <param name="Persist">Denotes whether the overlay should be removed from the stored list of controls as well.</param>
		public string RemoveControl(string ClientSideID, bool Persist)
		{
			if (Persist == true)
			{
				foreach (GoogleControl c in this.MapControls)
				{
					if (c.ClientSideID(this) == ClientSideID)
					{
						this.MapControls.Remove(c);
						this.MapControls.StateChanged = true;
						return this.RemoveControl(ClientSideID);
					}
				}
				return string.Empty;
			}
			else
			{
				return this.RemoveControl(ClientSideID);
			}
		}

		/// <summary>
		/// Removes a control from the map.
		/// </summary>
		/// <param name="Control">The GoogleControl object to remove.</param>
		public string RemoveControl(GoogleControl Control)
		{
			return this.ClientSideID + ".removeControl(tellelin.map.getItem('" + Control.ClientSideID(this) + "', " + this.ClientID + "arrCo)); ";
		}

		/// <summary>
		/// Removes a control from the map.
		/// </summary>
		/// <param name="Control">The GoogleControl object to remove.</param>
		/// <param name="Persist">Denotes whether the overlay should be removed from the stored list of controls as well.</param>
		public string RemoveControl(GoogleControl Control, bool Persist)
		{
			if (Persist == true)
			{
				this.MapControls.Remove(Control);
				this.MapControls.StateChanged = true;
			}
			return this.RemoveControl(Control);
		}
		#endregion
		#region Positioning

		/// <summary>
		/// Returns the a clientside expression that evaluates to the map's center coordinates. 
		/// </summary>
		public string GetCenter()
		{
			return this.ClientSideID + ".getCenter(); ";
		}

		/// <summary>
		/// Returns the a clientside expression that evaluates to the map's center coordinates in a specific format.
		/// </summary>
		public string GetCenterAsUrlValue()
		{
			return this.ClientSideID + ".getCenter().toUrlValue(); ";
		}

		/// <summary>
		/// Returns the a clientside expression that evaluates to the map's center coordinates' latitude.
		/// </summary>
		public string GetCenterLatitude()
		{
			return this.ClientSideID + ".getCenter().lat(); ";
		}

		/// <summary>
		/// Returns the a clientside expression that evaluates to the map's center coordinates' longitude.
		/// </summary>
		public string GetCenterLongitude()
		{
			return this.ClientSideID + ".getCenter().lng(); ";
		}

		/// <summary>
		/// Returns the a clientside expression that evaluates to the map's bounding box.
		/// </summary>
		public string GetBounds()
		{
			return this.ClientSideID + ".getBounds(); ";
		}

		/// <summary>
		/// Returns the a clientside expression that evaluates to the map's zoom level.
		/// </summary>
		public string GetZoom()
		{
			return this.ClientSideID + ".getZoom(); ";
		}

		/// <summary>
		/// Sets the center of the map.
		/// </summary>
		/// <param name="Position">Coordinates of the center.</param>
		public string SetCenter(GoogleLatLng Position)
		{
			return this.ClientSideID + ".setCenter(new " + Position.ToString() + "); ";
		}

		/// <summary>
		/// Pans to the center of the map.
		/// </summary>
		/// <param name="Position">Coordinates of the center.</param>
		public string PanTo(GoogleLatLng Position)
		{
			return this.ClientSideID + ".panTo(new " + Position.ToString() + "); ";
		}

		/// <summary>
		/// Pans by the given amount.
		/// </summary>
		/// <param name="Horizontal">Horizontal pan amount.</param>
		/// <param name="Vertical">Vertical pan amount.</param>
		public string PanBy(int Horizontal, int Vertical)
		{
			GoogleSize gs = new GoogleSize(Horizontal, Vertical);
			return this.ClientSideID + ".panBy(new " + gs.ToString() + "); ";
		}

		/// <summary>
		/// Pans by the given amount.
		/// </summary>
		/// <param name="Size">Pan Size</param>
		public string PanBy(GoogleSize Size)
		{
			return this.ClientSideID + ".panBy(new " + Size.ToString() + "); ";
		}

		/// <summary>
		/// Defines the map's viewport scale.
		/// </summary>
		/// <param name="ZoomLevel">The new zoom level.</param>
		public string SetZoom(int ZoomLevel)
		{
			return this.ClientSideID + ".setZoom(" + ZoomLevel.ToString() + "); ";
		}

		/// <summary>
		/// Centers the map and zooms it in such a way as to contain a given BoundingBox.
		/// </summary>
		/// <param name="Center">The new map center.</param>
		/// <param name="Bounds">The new contained bounds.</param>
		public string CenterAndZoomToBounds(GoogleLatLng Center, GoogleBounds Bounds)
		{
			return this.ClientSideID + ".setCenter(new " + Center.ToString() + ", " + this.ClientSideID + ".getBoundsZoomLevel(new " + Bounds.ToString() + ")); ";
		}

		/// <summary>
		/// Zooms the map to include in it's view the given bounds.
		/// </summary>
		/// <param name="Bounds">The new contained bounds.</param>
		public string ZoomToBounds(GoogleBounds Bounds)
		{
			return this.ClientSideID + ".setCenter(new " + Bounds.Center.ToString() + ", " + this.ClientSideID + ".getCurrentMapType().getBoundsZoomLevel(new " + Bounds.ToString() + ", " + this.ClientSideID + ".getSize())); ";
		}

		/// <summary>
		/// Centers the map and zooms it in such a way as to contain a given BoundingBox.
		/// </summary>
		/// <param name="Position">The new center of the map.</param>
		/// <param name="ZoomLevel">The new zoom level.</param>
		public string CenterAndZoom(GoogleLatLng Position, int ZoomLevel)
		{
			return this.ClientSideID + ".setCenter(new " + Position.ToString() + ", " + ZoomLevel.ToString() + "); ";
		}
		#endregion
		#region MapTypes

		/// <summary>
		/// Returns the a clientside expression that evaluates to an array containing the valid map types for the current map.
		/// </summary>
		public string GetMapTypes()
		{
			return this.ClientSideID + ".getMapTypes(); ";
		}

		/// <summary>
		/// Returns the a clientside expression that evaluates to the map's current map type.
		/// </summary>
		public string GetCurrentMapType()
		{
			return this.ClientSideID + ".getCurrentMapType(); ";
		}

		/// <summary>
		/// Returns the a clientside expression that evaluates to the map's current map type name.
		/// </summary>
		public string GetCurrentMapTypeName()
		{
			return this.ClientSideID + ".getCurrentMapType().getName(); ";
		}

		/// <summary>
		/// Returns the a clientside expression that evaluates to the map's current map type shortened name.
		/// </summary>
		public string GetCurrentMapTypeShortName()
		{
			return this.ClientSideID + ".getCurrentMapType().getName(true); ";
		}
		#endregion
		#region Infowindow

		/// <summary>
		/// Opens an infowindow at the specified Position, displaying an HTML element from the web page.
		/// </summary>
		/// <param name="Position">The position at which to open the window.</param>
		/// <param name="HTMLelement">The clientside id of the web page element to display.</param>
		public string OpenInfoWindow(GoogleLatLng Position, string HTMLelement)
		{
			return this.ClientSideID + ".openInfoWindow(new " + Position.ToString() + ", '" + HTMLelement + "'); ";
		}

		/// <summary>
		/// Opens an infowindow at the specified Position, displaying an HTML element from the web page.
		/// </summary>
		/// <param name="Position">The position at which to open the window.</param>
		/// <param name="HTMLelement">The clientside id of the web page element to display.</param>
		/// <param name="Options">Allows the setting of the infowindow's dimensions.</param>
		public string OpenInfoWindow(GoogleLatLng Position, string HTMLelement, GoogleInfoWindowOptions Options)
		{
			return this.ClientSideID + ".openInfoWindow(new " + Position.ToString() + ", '" + HTMLelement + "', " + Options.RenderString(this) + "); ";
		}

		/// <summary>
		/// Opens an infowindow at the specified Position, displaying the specified GoogleInfoWindowTabs.
		/// </summary>
		/// <param name="Position">Center of the info window.</param>
		/// <param name="Tabs">Tab informtation.</param>
		public string OpenInfoWindowTabs(GoogleLatLng Position, GoogleInfoWindowTab[] Tabs)
		{
			string[] ss_Tabs = Array.ConvertAll<GoogleInfoWindowTab, string>(Tabs, GoogleInfoWindowTab.StringConverter);
			return string.Format("{0}.openInfoWindowTabs(new {1},[{2}]); ", this.ClientSideID, Position.ToString("J"), string.Join(",", ss_Tabs));
		}
		/// <summary>
		/// Opens an infowindow at the specified Position, displaying the specified GoogleInfoWindowTabs.
		/// </summary>
		/// <param name="Position">Center of the info window.</param>
		/// <param name="Tabs">Tab informtation.</param>
		/// <param name="Options">Allows the setting of the infowindow's dimensions.</param>
		public string OpenInfoWindowTabs(GoogleLatLng Position, GoogleInfoWindowTab[] Tabs, GoogleInfoWindowOptions Options)
		{
			string[] ss_Tabs = Array.ConvertAll<GoogleInfoWindowTab, string>(Tabs, GoogleInfoWindowTab.StringConverter);
			return string.Format("{0}.openInfoWindowTabs(new {1},[{2}], {3}); ", this.ClientSideID, Position.ToString("J"), string.Join(",", ss_Tabs), Options.RenderString(this));
		}

		/// <summary>
		/// Opens a maximized GMapCanvasControl window on the map, optionally populating it with HTML
		/// </summary>
		/// <param name="Marker">The marker at which to display the control.</param>
		/// <param name="HTMLstring">The HTML to show on the control, if any.</param>
		public string OpenInfoWindowHTML(GoogleMarker Marker, string HTMLstring)
		{
			return this.ClientSideID + ".openInfoWindowHtml(new " + Marker.Point.ToString() + ", '" + HTMLstring + "'); ";
		}

		/// <summary>
		/// Opens a maximized GMapCanvasControl window on the map, optionally populating it with HTML
		/// </summary>
		/// <param name="Marker">The marker at which to display the control.</param>
		/// <param name="HTMLstring">The HTML to show on the control, if any.</param>
		/// <param name="Options">The options for the infowindow</param>
		public string OpenInfoWindowHTML(GoogleMarker Marker, string HTMLstring, GoogleInfoWindowOptions Options)
		{
			return this.ClientSideID + ".openInfoWindowHtml(new " + Marker.Point.ToString() + ", '" + HTMLstring +
				"', " + Options.RenderString(this) + "); ";
		}

		/// <summary>
		/// Opens a maximized mini-canvas on the map at a specific point and populates it with the specified
		/// HTML.
		/// </summary>
		/// <param name="Position">The point on the map at which to open the infowindow.</param>
		/// <param name="HTMLstring">The HTML to display inside the window.</param>
		public string OpenInfoWindowHTML(GoogleLatLng Position, string HTMLstring)
		{
			return this.ClientSideID + ".openInfoWindowHtml(new " + Position.ToString() + ", '" + HTMLstring + "'); ";
		}

		/// <summary>
		/// Opens a maximized mini-canvas on the map at a specific point and populates it with the specified
		/// HTML.
		/// </summary>
		/// <param name="Position">The point on the map at which to open the infowindow.</param>
		/// <param name="HTMLstring">The HTML to display inside the window.</param>
		/// <param name="Options">The options for the infowindow</param>
		public string OpenInfoWindowHTML(GoogleLatLng Position, string HTMLstring, GoogleInfoWindowOptions Options)
		{
			return this.ClientSideID + ".openInfoWindowHtml(new " + Position.ToString() + ", '" + HTMLstring +
				"', " + Options.RenderString(this) + "); ";
		}

		/// <summary>
		/// Opens an GMapCanvasControl window on the map, with several tabs.
		/// </summary>
		/// <param name="Marker">The marker at which to open the infowindow.</param>
		/// <param name="Tabs">The tab information.</param>
		public string OpenInfoWindowTabsHTML(GoogleMarker Marker, GoogleInfoWindowTab[] Tabs)
		{
			return this.OpenInfoWindowTabsHTML(Marker.Point, Tabs);
		}

		/// <summary>
		/// Opens an GMapCanvasControl window on the map, with several tabs.
		/// </summary>
		/// <param name="Marker">The marker at which to open the infowindow.</param>
		/// <param name="Tabs">The tab information.</param>
		/// <param name="Options">The options for the infowindow</param>
		public string OpenInfoWindowTabsHTML(GoogleMarker Marker, GoogleInfoWindowTab[] Tabs, GoogleInfoWindowOptions Options)
		{
			return this.OpenInfoWindowTabsHTML(Marker.Point, Tabs, Options);
		}

		/// <summary>
		/// Opens a maximized mini-canvas with several tabs with the specified HTML.
		/// </summary>
		/// <param name="Position">The point on the map at which to open the infowindow.</param>
		/// <param name="Tabs">The tab information.</param>
		public string OpenInfoWindowTabsHTML(GoogleLatLng Position, GoogleInfoWindowTab[] Tabs)
		{
			string[] ss_Tabs = Array.ConvertAll<GoogleInfoWindowTab, string>(Tabs, GoogleInfoWindowTab.StringConverter);
			return string.Format("{0}.openInfoWindowTabsHtml(new {1},[{2}]); ", this.ClientSideID, Position.ToString("J"), string.Join(",", ss_Tabs));
		}

		/// <summary>
		/// Opens a maximized mini-canvas with several tabs with the specified HTML.
		/// </summary>
		/// <param name="Position">The point on the map at which to open the infowindow.</param>
		/// <param name="Tabs">The tab information.</param>
		/// <param name="Options">The options for the infowindow</param>
		public string OpenInfoWindowTabsHTML(GoogleLatLng Position, GoogleInfoWindowTab[] Tabs, GoogleInfoWindowOptions Options)
		{
			string[] ss_Tabs = Array.ConvertAll<GoogleInfoWindowTab, string>(Tabs, GoogleInfoWindowTab.StringConverter);
			return string.Format("{0}.openInfoWindowTabsHtml(new {1},[{2}], {3}); ", this.ClientSideID, Position.ToString("J"), string.Join(",", ss_Tabs), Options.RenderString(this));
		}

		/// <summary>
		/// Shows a larger mini-canvas on the map at the given Position, which displays a small map of the surrounding area.
		/// </summary>
		/// <param name="Position">The desired center of the map.</param>
		/// <param name="Options">The options for the infowindow</param>
		public string ShowMapBlowup(GoogleLatLng Position, GoogleInfoWindowOptions Options)
		{
			return this.ClientSideID + ".showMapBlowup(new " + Position.ToString() + ", " + Options.RenderString(this) + "); ";
		}

		/// <summary>
		/// Shows a larger mini-canvas on the map at the given Position, which displays a small map of the surrounding area.
		/// </summary>
		/// <param name="Position">The desired center of the map.</param>
		/// <param name="ZoomLevel">The zoom level the blown up map should show.</param>
		/// <param name="MapType">The map type to render.</param>
		public string ShowMapBlowup(GoogleLatLng Position, int ZoomLevel, GoogleMapType MapType)
		{
			GoogleInfoWindowOptions givOptions = new GoogleInfoWindowOptions(MapType, ZoomLevel);
			return this.ShowMapBlowup(Position, givOptions);
		}

		/// <summary>
		/// Shows a larger mini-canvas on the map at the given Position, which displays a small map of the surrounding area.
		/// </summary>
		/// <param name="Position">The desired center of the map.</param>
		/// <param name="ZoomLevel">The zoom level the blown up map should show.</param>
		public string ShowMapBlowup(GoogleLatLng Position, int ZoomLevel)
		{
			return this.ShowMapBlowup(Position, new GoogleInfoWindowOptions(ZoomLevel));
		}

		/// <summary>
		/// Shows a larger mini-canvas on the map at the given Position, which displays a small map of the surrounding area.
		/// </summary>
		/// <param name="Position">The desired center of the map.</param>
		public string ShowMapBlowup(GoogleLatLng Position)
		{
			return this.ClientSideID + ".showMapBlowup(new " + Position.ToString() + "); ";
		}

		/// <summary>
		/// Closes the map's infowindow. Kept for backwards compatibility.
		/// </summary>
		public string CloseInfoWindow()
		{
			return this.ClientSideID + ".closeInfoWindow(); ";
		}

		/// <summary>
		/// Sets the selected tab
		/// </summary>
		/// <param name="Index">The index of the selected tab</param>
		public string SetInfoWindowTab(int Index)
		{
			return string.Format("{0}.getInfoWindow().selectTab({1}); ", this.ClientSideID, Index.ToString());
		}

		#endregion
		#region Sidebar methods

		/// <summary>
		/// Returns the servercode that renders the clientscript necessary to the Map.LoadMarkersInBounds() method.
		/// </summary>
		/// <param name="Map">Reference to the managed Google Map instance.</param>
		/// <param name="Markers">GoogleMarkerCollection for filtering.</param>
		/// <param name="Bounds">GPolyBounds object to filter against.</param>
		public string LoadMarkersInBounds(GoogleMap Map, List<GoogleMarker> Markers, GoogleBounds Bounds)
		{
			StringBuilder b = new StringBuilder();

			for (int i = 0; i < Markers.Count; i++)
			{
				if (Bounds.Contains(Markers[i]))
				{
					b.Append(this.AddOverlay(Markers[i]));
				}
			}

			return b.ToString();
		}

		/// <summary>
		/// Returns the servercode that renders the clientscript necessary to the Map.LoadOverlaysInBounds() method.
		/// </summary>
		/// <param name="Map">Reference to the managed Google Map instance.</param>
		/// <param name="Overlays">GoogleOverlayCollection for filtering.</param>
		/// <param name="Bounds">GPolyBounds object to filter against.</param>
		public string LoadOverlaysInBounds(GoogleMap Map, GoogleOverlayCollection Overlays, GoogleBounds Bounds)
		{
			StringBuilder b = new StringBuilder();

			for (int i = 0; i < Overlays.Count; i++)
			{
				if (Bounds.Contains(Overlays[i].Bounds))
				{
					b.Append(Overlays[i].RenderString(Map));
				}
			}

			return b.ToString();
		}

		/// <summary>
		/// Returns the servercode that renders the clientscript necessary to the Map.LoadOverlaysInBounds() method.
		/// </summary>
		/// <param name="Map">Reference to the managed Google Map instance.</param>
		/// <param name="Overlays">A list of GoogleOverlay objects for filtering.</param>
		/// <param name="Bounds">GPolyBounds object to filter against.</param>
		public string LoadOverlaysInBounds(GoogleMap Map, List<GoogleOverlay> Overlays, GoogleBounds Bounds)
		{
			StringBuilder b = new StringBuilder();

			for (int i = 0; i < Overlays.Count; i++)
			{
				if (Bounds.Contains(Overlays[i].Bounds))
				{
					b.Append(Overlays[i].RenderString(Map));
				}
			}

			return b.ToString();
		}
		#endregion
		#region MapType

		/// <summary>
		/// Sets the map to display a given mapType.
		/// </summary>
		/// <param name="MapType">The map type to set as current.</param>
		public string SetMapType(GoogleMapType MapType)
		{
			return string.Format("{0}.setMapType({1}); ", this.ClientSideID, MapType.ClientSideID(this));
		}
		#endregion
		#region Clientside zoom

		/// <summary>
		/// Zooms the map in by one level, centering at the center of the viewport.
		/// </summary>
		public string ZoomIn()
		{
			return this.ClientSideID + ".zoomIn(); ";
		}

		/// <summary>
		/// Zooms the map in by one level.
		/// </summary>
		/// <param name="Position">Position to use as at the centre of the zoom.</param>
		/// <param name="CenterOn">Determines whether to center the map on the position after zooming in/out.</param>
		public string ZoomIn(GoogleLatLng Position, bool CenterOn)
		{
			return string.Format("{0}.zoomIn(new {1}, {2}); ", this.ClientSideID, Position.ToString(), CenterOn.ToString().ToLower());
		}

		/// <summary>
		/// Zooms the map out by one level, centering at the center of the viewport.
		/// </summary>
		public string ZoomOut()
		{
			return this.ClientSideID + ".zoomOut(); ";
		}

		/// <summary>
		/// Zooms the map out by one level.
		/// </summary>
		/// <param name="Position">Position to use as at the centre of the zoom.</param>
		public string ZoomOut(GoogleLatLng Position)
		{
			return this.ClientSideID + ".zoomOut(new " + Position.ToString() + "); ";
		}

		/// <summary>
		/// Zooms the map out by one level, centering at the center of the viewport.
		/// </summary>
		/// <param name="Position">Position to use as at the centre of the zoom.</param>
		/// <param name="CenterOn">Determines whether to center the map on the position after zooming in/out.</param>
		public string ZoomOut(GoogleLatLng Position, bool CenterOn)
		{
			return string.Format("{0}.zoomOut(new {1}, {2}); ", this.ClientSideID, Position.ToString(), CenterOn.ToString().ToLower());
		}
		#endregion
		#region Helpers

		/// <summary>
		/// Clientside method that downloads a remote URL and passes the result to function.
		/// </summary>
		/// <param name="File">The remote file pointer.</param>
		/// <param name="Processing">The clientside processing function.</param>
		public string DownloadURL(string File, string Processing)
		{
			return string.Format("GDownloadUrl('{0}', {1}); ", HttpUtility.JavaScriptStringEncode(File), Processing);
		}

		/// <summary>
		/// Clientside method that downloads a remote URL and passes the result to function.
		/// </summary>
		/// <param name="File">The remote file pointer.</param>
		/// <param name="Processing">The clientside processing function.</param>
		public string DownloadURL(Uri File, string Processing)
		{
			return string.Format("GDownloadUrl('{0}', {1}); ", HttpUtility.JavaScriptStringEncode(File.ToString()), Processing);
		}
		#endregion
		#region Roundtrip handling

		/// <summary>
		/// Updates the overlay collection on the map.
		/// </summary>
		public string UpdateOverlays()
		{
			return string.Format("docGet('{0}mapoverlays').value = '{1}'; ", this.ClientID, MapUtils.Serialize(this.collOverlays, typeof(GoogleOverlayCollection)));
		}

		/// <summary>
		/// Updates the Controls collection on the map.
		/// </summary>
		public string UpdateControls()
		{
			return string.Format("docGet('{0}controls').value = '{1}'; ", this.ClientID, MapUtils.Serialize(this.lstCtrls, typeof(GoogleControlList)));
		}
		#endregion
		#region Callback and Postback

		#region Callback code

		/// <summary>
		/// Renders the neccesary client code for issuing a callback to the server-side GoogleMap.ExternalCallback event.
		/// </summary>
		/// <param name="Argument">The callback argument to send to the server.</param>
		/// <param name="IsArgumentScript">Determines whether the argument is a clientside scripting statement or 
		/// a hardcoded string.</param>
		public string CreateMapCallback(string Argument, bool IsArgumentScript)
		{
			if (IsArgumentScript)
				Argument = Argument.Replace(";", "");
			if (!IsArgumentScript)
				return string.Format("{0}CallServer('14|{1}',this); ", this.ClientID, Argument);
			else
				return string.Format("{0}CallServer('14|' + {1},this); ", this.ClientID, Argument);
		}

		/// <summary>
		/// Renders the neccesary client code for issuing a callback to the server-side GoogleMap.ExternalCallback event.
		/// </summary>
		/// <param name="Argument">The callback argument to send to the server.</param>
		/// <param name="IsArgumentScript">Determines whether the argument is a clientside scripting statement or 
		/// a hardcoded string.</param>
		/// <param name="AsLink">Determines whether the callback is to be used as a link.</param>
		public string CreateMapCallback(string Argument, bool IsArgumentScript, bool AsLink)
		{
			if (AsLink == true)
				return string.Format("javascript:{0}", this.CreateMapCallback(Argument, IsArgumentScript));
			else
				return this.CreateMapCallback(Argument, IsArgumentScript);
		}

		#endregion

		#region Postback code

		/// <summary>
		/// Renders the neccesary client code for issuing a postback to the server-side GoogleMap.Submit event.
		/// </summary>
		/// <param name="Argument">The postback argument to send to the server.</param>
		/// <param name="RegisterForValidation">Determines whether to submit or not all client-side form data.</param>
		public string CreateMapPostback(string Argument, bool RegisterForValidation)
		{
			return Page.ClientScript.GetPostBackEventReference(this, Argument, RegisterForValidation);
		}

		/// <summary>
		/// Renders the neccesary client code for issuing a postback to the server-side GoogleMap.Submit event.
		/// </summary>
		/// <param name="Argument">The postback argument to send to the server.</param>
		/// <param name="RegisterForValidation">Determines whether to submit or not all client-side form data.</param>
		/// <param name="IsLink">Determines whether the postback is to be used as a link.</param>
		public string CreateMapPostback(string Argument, bool RegisterForValidation, bool IsLink)
		{
			if (IsLink == true)
				return Page.ClientScript.GetPostBackClientHyperlink(this, Argument, RegisterForValidation);
			else
				return this.CreateMapPostback(Argument, RegisterForValidation);
		}

		#endregion
		#endregion
		#region KML

		/// <summary>
		/// Forces the map to re-render clientside
		/// </summary>
		public string ForceMapRendering()
		{
			return this.ClientID + "RenderMap(); ";
		}

		/// <summary>
		/// Returns the file content for a KML file of the overlaycollection
		/// </summary>
		/// <param name="Name">The Name for the map</param>
		public string ToKML(string Name)
		{
			return this.Overlays.ToKML(Name);
		}
		#endregion
		#endregion

		#region PrivateDomain

		/// <summary>
		/// Returns a javascript expression that updates the icons javascript array with current values.
		/// </summary>
		private string UpdateIcons()
		{
			return string.Format("docGet('{0}icons').value = '{1}'; ", this.ClientID, MapUtils.Serialize(this.collIcons, typeof(GoogleIconCollection)));
		}

		/// <summary>
		/// Sets the map's default maptype from its name.
		/// </summary>
		/// <param name="MapType">Google map type</param>
		private GoogleMapType SetDefaultMapType(string MapType)
		{
			foreach (GoogleMapType mt in this.Options.MapTypes)
			{
				if (mt.Name == MapType)
					return mt;
			}
			return this.Options.MapTypes[0];
		}
		#endregion

		#region Overriden methods

		/// <summary>
		/// Renders the control's script components.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			Page.RegisterRequiresPostBack(this);

			if (!Page.ClientScript.IsClientScriptIncludeRegistered("MapScripts"))
				Page.ClientScript.RegisterClientScriptInclude("MapScripts", Page.ClientScript.GetWebResourceUrl(typeof(GoogleMap), "Tellelin.Map.mapscripts.js"));

			if (Page.Request.Url.Host.ToLower() == "localhost" && Page.Request.Url.Port == 80)
			{
				this.GoogleKey = "YOUR_GOOGLE_MAPS_API_KEY";
			}

			Page.ClientScript.RegisterStartupScript(typeof(GoogleMap), this.ClientID + "RenderScript", this.RenderClientScript(), false);

			if (this.AjaxScriptLoading)
			{
				var str_scriptPageHandler = string.Format("http://www.google.com/jsapi?key={1}&callback={0}loadMaps",
					this.ClientID, this.GoogleKey);
				Page.ClientScript.RegisterStartupScript(typeof(GoogleMap), this.ClientID + "Rendering", string.Format("setTimeout('tellelin.map.initLoader(\"{2}\")', {1}); ",
					this.ClientID, this.RenderDelay.ToString(), str_scriptPageHandler), true);
			}
			else
			{
				if (Page.ClientScript.IsClientScriptIncludeRegistered("GoogleMapAPI") == false)
					Page.ClientScript.RegisterClientScriptInclude("GoogleMapAPI", string.Format("http://maps.google.com/maps?file=api&v=2{2}&key={0}&hl={1}",
						this.GoogleKey, this.MapLanguage.TwoLetterISOLanguageName.ToLowerInvariant(), GetCodeVersion()));

				Page.ClientScript.RegisterStartupScript(typeof(GoogleMap), this.ClientID + "Rendering", string.Format("setTimeout('{0}RenderMap()', {1}); ",
					this.ClientID, this.RenderDelay.ToString()), true);
			}
		}

		private string GetCodeVersion()
		{
			var xStr = string.Empty;
			if (opts != null)
			{
				if (opts.Version != CodeVersion.Default)
				{
					xStr = opts.Version == CodeVersion.Current ? ".x" : ".s";
				}
			}
			return xStr;
		}

		/// <summary>
		/// Renders the control's HTML code.
		/// </summary>
		/// <param name="writer">The HtmlTextWriter that receives the output.</param>
		protected override void Render(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID);
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, this.Width.ToString());
			writer.AddStyleAttribute(HtmlTextWriterStyle.Height, this.Height.ToString());
			if (!string.IsNullOrEmpty(this.CssClass))
				writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ClientID + "lat");
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "lat");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, this.Center.Latitude.ToString(this.ui));
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ClientID + "lng");
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "lng");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, this.Center.Longitude.ToString(this.ui));
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ClientID + "zoom");
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "zoom");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, this.Zoom.ToString());
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ClientID + "dblclk");
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "dblclk");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, this.DoubleClickZoomEnabled.ToString().ToLower());
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ClientID + "contzoom");
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "contzoom");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, this.ContinuousZoomEnabled.ToString().ToLower());
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ClientID + "wheelzoom");
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "wheelzoom");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, this.MouseWheelZoomEnabled.ToString().ToLower());
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ClientID + "mapdata");
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "mapdata");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, "nothing");
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ClientID + "maptype");
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "maptype");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, this.DefaultMap.Name);
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ClientID + "mapoverlays");
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "mapoverlays");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, MapUtils.Serialize(this.collOverlays, typeof(GoogleOverlayCollection)));
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ClientID + "options");
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "options");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, MapUtils.Serialize(this.opts, typeof(GoogleMapOptions)));
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ClientID + "handlers");
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "handlers");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, MapUtils.Serialize(this.mch, typeof(MapClientSideHandlers)));
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ClientID + "icons");
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "icons");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, MapUtils.Serialize(this.collIcons, typeof(GoogleIconCollection)));
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.ClientID + "controls");
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "controls");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, MapUtils.Serialize(this.lstCtrls, typeof(GoogleControlList)));
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			writer.RenderBeginTag(HtmlTextWriterTag.Noscript);
			writer.RenderBeginTag(HtmlTextWriterTag.P);
			writer.Write("Your browser does not support JavaScript or it is deactivated.");
			writer.RenderEndTag();
			writer.RenderEndTag();
		}

		#endregion

		#region Rendering methods

		/// <summary>
		/// Renders a GoogleMap control client API code
		/// </summary>
		private string RenderClientScript()
		{
			StringBuilder b = new StringBuilder();
			b.Append("<script type=\"text/javascript\" defer=\"defer\">//<![CDATA[\n");

			if (AjaxScriptLoading)
			{
				b.AppendFormat("function {0}loadMaps() {{ google.load(\"maps\", \"2{1}\", {{ \"callback\" : {0}RenderMap }}); }}", this.ClientID, GetCodeVersion());
			}

			b.AppendFormat("var boolShowLoading = {0}; ", this.Options.ShowLoaderImage.ToString().ToLowerInvariant());
			b.AppendFormat("var {0}gc = null; ", this.ClientID);
			b.AppendFormat("var {0}arrOv = new Array(); var {0}arrCo = new Array(); var {0}arrIc = new Array(); var {0}center; var {0}zoomlevel; var {0}bounds; ", this.ClientID);
			b.AppendFormat("var {0}contzoom = docGet(\"{0}contzoom\"); ", this.ClientID);
			b.AppendFormat("var {0}dblclk = docGet(\"{0}dblclk\"); ", this.ClientID);
			b.AppendFormat("var {0}xzoom = docGet(\"{0}zoom\"); ", this.ClientID);
			b.AppendFormat("var {0}xlat = docGet(\"{0}lat\"); ", this.ClientID);			
			b.AppendFormat("var {0}xlng = docGet(\"{0}lng\"); ", this.ClientID);
			b.AppendFormat("var {0}mapdata = docGet(\"{0}mapdata\"); {1} = null;", this.ClientID, this.ClientSideID);

			#region Client declarations

			List<GoogleMapType> custommaptypes = this.Options.MapTypes.FindAll(GoogleMapType.IsCustomMapType);
			for (int i = 0; i < custommaptypes.Count; i++)
			{
				b.AppendFormat("var {0} = null; ", custommaptypes[i].ClientSideID(this));
			}

			#endregion

			#region Loadhandler

			if (this.MapLoaded != null)
			{
				b.AppendFormat("function {1}LoadFunction() {{ var loadbounds = {0} {1}CallServer(\"12|\" + loadbounds.getSouthWest().lat() + \"|\" + loadbounds.getSouthWest().lng() + \"|\" + loadbounds.getNorthEast().lat() + \"|\" + loadbounds.getNorthEast().lng(), this); }}\n",
					this.GetBounds(), this.ClientID);
			}

			#endregion

			b.AppendFormat("function {0}RenderMap() {{ ", this.ClientID);

			#region Custom maptypes

			for (int i = 0; i < Options.MapTypes.Count; i++)
			{
				if (GoogleMapType.IsCustomMapType(Options.MapTypes[i]))
					b.Append(Options.MapTypes[i].RenderString(this));
			}

			#endregion

			b.AppendFormat("{0} = new GMap2(docGet('{1}'), {2}); ", this.ClientSideID, this.ClientID, this.Options.ToString(this));

			#region Positioning

			b.Append("tellelin.map.ip.saveIP(); ");
			b.AppendFormat("if(GClientGeocoder) {{ {0}gc = new GClientGeocoder(); }}; ", this.ClientID);

			if (this.MapLoaded != null)
			{
				b.AppendFormat("GEvent.addListener({0},\"load\", function() {{ setTimeout(\"{2}LoadFunction();\", {1}); }}); ", this.ClientSideID, this.RenderDelay.ToString(), this.ClientID);
			}

			if (this.CenterOnUserLocation == true)
			{
				b.AppendFormat("{0}.setCenter(tellelin.map.ip.getUserLocation(), {1}); ", this.ClientSideID, this.Zoom);
			}
			else
				b.AppendFormat("{0}.setCenter(new GLatLng(parseFloat(docGet('{1}lat').value),parseFloat(docGet('{1}lng').value)),{2});",
					this.ClientSideID, this.ClientID, this.Zoom);

			b.Append(this.SetMapType(this.DefaultMap));

			#endregion

			#region Icons

			for (int i = 0; i < this.Icons.Count; i++)
			{
				b.Append(this.AddIcon(this.Icons[i]));
			}

			#endregion

			#region Controls

			for (int i = 0; i < this.MapControls.Count; i++)
			{
				b.Append(this.AddControl(this.MapControls[i]));
			}

			#region Loadingimage
			if (this.Options.ShowLoaderImage)
			{
				b.AppendFormat("function {0}loaderImage() {{ }}; " +
						"{0}loaderImage.prototype = new GControl(); " +
						"{0}loaderImage.prototype.initialize = function(a) " +
						"{{ " +
						"var container = document.createElement(\"div\"); " +
						"container.innerHTML = '<img id=\"ctrlLoad\" style=\"display:none;\" " +
						"src=\"{2}\" alt=\"loading\" />'; {1}.getContainer().appendChild(container); return container; }}; " +
						"{0}loaderImage.prototype.getDefaultPosition = function() {{ return new GControlPosition(" +
						"G_ANCHOR_BOTTOM_LEFT, new GSize(65, 10)) ; }}; " +
						"var {0}loaderImg = new {0}loaderImage(); {1}.addControl({0}loaderImg);",
						this.ClientID, this.ClientSideID, Page.ClientScript.GetWebResourceUrl(typeof(GoogleMap), "Tellelin.Map.loading.gif"));
			}
			#endregion
			#endregion

			#region Options

			if (!this.AllowDragging)
				b.Append(this.DisableDragging());
			if (!this.AllowInfoWindow)
				b.Append(this.DisableInfoWindows());

			if (this.DoubleClickZoomEnabled)
				b.Append(this.EnableDoubleClickZoom());
			if (this.ContinuousZoomEnabled)
				b.Append(this.EnableContinuousZoom());
			if (this.MouseWheelZoomEnabled)
				b.Append(this.EnableScrollWheelZoom());

			if (this.RegisterKeyHandlers == true)
				b.AppendFormat("new GKeyboardHandler({0});", this.ClientSideID);

			#endregion

			#region Overlays

			// Non-group overlays that are not covered by an active group overlay
			GoogleOverlayCollection col = new GoogleOverlayCollection(this.Overlays.FindAll(delegate(GoogleOverlay overl)
			{
				return !(overl is IGroupOverlay);
			}));

			List<GoogleOverlay> activeGroupOverlays = this.Overlays.FindAll(delegate(GoogleOverlay o)
			{
				return (o is IGroupOverlay) && (o as IGroupOverlay).Active;
			});
			foreach (IGroupOverlay overlay in activeGroupOverlays)
			{
				col.Remove(overlay.Coverage);
			}

			foreach (GoogleOverlay o in col)
			{
				b.Append(this.AddOverlay(o));
			}

			foreach (GoogleOverlay o in activeGroupOverlays)
			{
				b.Append(this.AddOverlay(o));
			}

			#endregion

			#region Events

			b.AppendFormat("GEvent.addListener({0}, \"move\", function() {{ " +
				"{1}center = {2}" +
				"{1}zoomlevel = {3}" +
				"{1}bounds = {4}" +
				"{1}xzoom.value = {3}" +
				"{1}xlat.value = {1}center.lat(); " +
				"{1}xlng.value = {1}center.lng(); " +
				"{1}contzoom.value = {0}.continuousZoomEnabled(); " +
				"{1}dblclk.value = {0}.doubleClickZoomEnabled(); " +
				"}}); ", this.ClientSideID, this.ClientID, this.GetCenter(), this.GetZoom(), this.GetBounds());
			b.AppendFormat("GEvent.addListener({0}, \"maptypechanged\", function(maptype) {{ docGet('{1}maptype').value = {0}.getCurrentMapType().getName(); }} ); ",
				this.ClientSideID, this.ClientID);

			#region Handler setup

			if (this.Click != null && this.OverlayClick != null)
			{
				b.AppendFormat("GEvent.addListener({0}, \"click\", function(overlay, point) {{ if (overlay) {{ {1}CallServer(\"02|\" + overlay.ID, this); }}; if (point) {{ {1}CallServer(\"01|\" + point.lat() + \"|\" + point.lng(), this); }} }}); ",
					this.ClientSideID, this.ClientID);
			}
			else if (this.Click != null)
			{
				b.AppendFormat("GEvent.addListener({0}, \"click\", function(overlay, point) {{ if (point) {{ {1}CallServer(\"01|\" + point.lat() + \"|\" + point.lng(), this); }} }}); ",
					this.ClientSideID, this.ClientID);
			}
			else if (this.OverlayClick != null)
			{
				b.AppendFormat("GEvent.addListener({0}, \"click\", function(overlay, point) {{ if (overlay) {{ {1}CallServer(\"02|\" + overlay.ID, this); }} }}); ",
					this.ClientSideID, this.ClientID);
			}

			if (this.RightClick != null)
			{
				b.AppendFormat("GEvent.addListener({0}, \"singlerightclick\", function(pixel) {{ var mpos = {0}.fromContainerPixelToLatLng(pixel); {1}CallServer(\"16|\" + pixel.x + \"|\" + pixel.y + \"|\" + mpos.lat() + \"|\" + mpos.lng(), this); }} ); ",
					this.ClientSideID, this.ClientID);
			}

			if (this.MoveEnd != null)
			{
				b.AppendFormat("GEvent.addListener({0}, \"moveend\", function() {{ {1}CallServer(\"03|\" + {1}center.lat() + \"|\" + {1}center.lng() + \"|\" + {1}bounds.getSouthWest().lat() + \"|\" + {1}bounds.getSouthWest().lng() + \"|\" + {1}bounds.getNorthEast().lat() + \"|\" + {1}bounds.getNorthEast().lng(), this); }} ); ",
					this.ClientSideID, this.ClientID);
			}
			if (this.MoveStart != null)
			{
				b.AppendFormat("GEvent.addListener({0}, \"movestart\", function() {{ {1}CallServer(\"04|\" + {1}center.lat() + \"|\" + {1}center.lng(), this); }} ); ",
					this.ClientSideID, this.ClientID);
			}
			if (this.ZoomChanged != null)
			{
				b.AppendFormat("GEvent.addListener({0}, \"zoomend\", function(oldZoomLevel, newZoomLevel) {{ {1}bounds = {2}{1}CallServer(\"05|\" + oldZoomLevel + \"|\" + newZoomLevel + \"|\" + {1}bounds.getSouthWest().lat() + \"|\" + {1}bounds.getSouthWest().lng() + \"|\" + {1}bounds.getNorthEast().lat() + \"|\" + {1}bounds.getNorthEast().lng(), this); }} ); ",
					this.ClientSideID, this.ClientID, this.GetBounds());
			}
			if (this.MapTypeChanged != null)
			{
				b.AppendFormat("GEvent.addListener({0}, \"maptypechanged\", function() {{ {1}CallServer(\"06\", this); }} ); ",
					this.ClientSideID, this.ClientID);
			}
			if (this.InfoWindowOpen != null)
			{
				b.AppendFormat("GEvent.addListener({0}, \"infowindowopen\", function() {{ {1}CallServer(\"07\", this); }} ); ",
					this.ClientSideID, this.ClientID);
			}
			if (this.InfoWindowClose != null)
			{
				b.AppendFormat("GEvent.addListener({0}, \"infowindowclose\", function() {{ {1}CallServer(\"08\", this); }} ); ",
					this.ClientSideID, this.ClientID);
			}
			if (this.OverlayAdded != null)
			{
				b.AppendFormat("GEvent.addListener({0}, \"addoverlay\", function(overlay) {{ {1}CallServer(\"09|\" + overlay.ID + \"|\" + overlay.info, this); }} ); ",
					this.ClientSideID, this.ClientID);
			}
			if (this.OverlayRemoved != null)
			{
				b.AppendFormat("GEvent.addListener({0}, \"removeoverlay\", function(overlay) {{ {1}CallServer(\"10|\" + overlay.ID, this); }} ); ",
					this.ClientSideID, this.ClientID);
			}
			if (this.OverlaysCleared != null)
			{
				b.AppendFormat("GEvent.addListener({0}, \"clearoverlays\", function() {{ {1}CallServer(\"11\", this); }} ); ",
					this.ClientSideID, this.ClientID);
			}
			if (this.Zooming != null)
			{
				b.AppendFormat("GEvent.addListener({0}, \"zooming\", function() {{ {1}CallServer(\"13\", this); }} ); ",
					this.ClientSideID, this.ClientID);
			}
			if (this.mch != null)
			{
				b.Append(this.mch.RenderString(this));
			}

			#endregion

			#region Clientside code helpers

			b.AppendFormat("{0}.Overlays = {1}arrOv; {0}.Icons = {1}arrIc; ", this.ClientSideID, this.ClientID);
			b.AppendFormat("{0}.getOverlay = function(id){{ return tellelin.map.getItem(id,{1}arrOv); }}; ", this.ClientSideID, this.ClientID);
			b.AppendFormat("{0}.getIcon = function(id){{ return tellelin.map.getItem(id,{1}arrIc); }}; ", this.ClientSideID, this.ClientID);
			if (!string.IsNullOrEmpty(this.strPostRender))
			{
				b.Append(this.strPostRender);
			}

			b.Append("document.body.setAttribute(\"onunload\",\"GUnload();\"); ");
			b.AppendFormat("{0}.getOverlayState = function(){{ return docGet('{1}mapoverlays').value; }}; {0}.setOverlayState = function(state){{ docGet('{1}mapoverlays').value = state; }};",
				this.ClientSideID, this.ClientID);
			b.Append(" }; ");

			#endregion

			#endregion

			// Rendering callback and postback handlers
			string str_callbackscript = Page.ClientScript.GetCallbackEventReference(this, "arg", "tellelin.map.getServerData",
				"context", "tellelin.map.onError", true);

			b.AppendFormat("function {0}CallServer(arg, context) {{ tellelin.map.showLoading(true); __theFormPostData = ''; WebForm_InitCallback(); {1}; }}; ",
				this.ClientID, str_callbackscript);

			if (string.IsNullOrEmpty(this.strGeocode))
				b.AppendFormat("function {0}Geocode(response) {{ if (!response || response.Status.code != 200) {{ alert('Unable to geocode that address.'); }} else {{ tellelin.map.plotPlacemarks(response.Placemark, {1}); }} }}; ",
					this.ClientID, this.ClientSideID);
			else
				b.AppendFormat("function {0}Geocode(response) {{ if (!response || response.Status.code != 200) {{ alert('Unable to geocode that address.'); }} else {{ {1}(response.Placemark, {2}); }} }}; ",
					this.ClientID, this.strGeocode, this.ClientSideID);
			b.Append("\n//]]></script>");

			return b.ToString();
		}

		#endregion

		#region ICallbackEventHandler Members and roundtrip responses

		/// <summary>
		/// Handles the roundtrip events.
		/// </summary>
		/// <param name="eventArgument">The single-string code and data to transfer to the event.</param>
		private string HandleCallbackEvent(string eventArgument)
		{
			// 01 Click event
			// 02 OverlayClick event
			// 03 MoveEnd event
			// 04 MoveStart event
			// 05 ZoomChanged event
			// 06 MapTypeChanged event
			// 07 InfoWindowOpen event
			// 08 InfoWindowClose event
			// 09 OverlayAdded event
			// 10 OverlayRemoved event
			// 11 OverlaysCleared event
			// 12 MapLoaded event
			// 13 Zooming event
			// 14 ExternalCallback event
			// 15 MarkerDragEnd event
			// 16 RightClick event

			string[] dataCarrier = eventArgument.Split("|".ToCharArray());
			StringBuilder retBuf = new StringBuilder();

			switch (dataCarrier[0])
			{
				case "01":
					if (this.Click != null)
					{
						CoordinatesEventArgs e = new CoordinatesEventArgs(this, new GoogleLatLng(
							double.Parse(dataCarrier[1], ui), double.Parse(dataCarrier[2], ui)), retBuf);
						this.Click(this, e);
					}
					break;
				case "02":
					{
						GoogleOverlay overl = this.Overlays[this, dataCarrier[1]];

						if (this.OverlayClick != null)
						{
							OverlayEventArgs e = new OverlayEventArgs(this, (overl == null) ? new UndefinedOverlay(dataCarrier[1]) : overl, retBuf);
							this.OverlayClick(this, e);
						}
					}
					break;
				case "03":
					if (this.MoveEnd != null)
					{
						BoundsEventArgs e = new BoundsEventArgs(this, new GoogleBounds(double.Parse(dataCarrier[3], ui), double.Parse(dataCarrier[4], ui), double.Parse(dataCarrier[5], ui), double.Parse(dataCarrier[6], ui)), new GoogleLatLng(double.Parse(dataCarrier[1], ui), double.Parse(dataCarrier[2], ui)), retBuf);
						this.MoveEnd(this, e);
					}

					break;
				case "04":
					if (this.MoveStart != null)
					{
						CoordinatesEventArgs e = new CoordinatesEventArgs(this, new GoogleLatLng(double.Parse(dataCarrier[1], ui), double.Parse(dataCarrier[2], ui)), retBuf);
						this.MoveStart(this, e);
					}
					break;
				case "05":
					if (this.ZoomChanged != null)
					{
						ZoomEventArgs e = new ZoomEventArgs(this, new GoogleBounds(double.Parse(dataCarrier[3], ui), double.Parse(dataCarrier[4], ui), double.Parse(dataCarrier[5], ui), double.Parse(dataCarrier[6], ui)), System.Convert.ToInt32(dataCarrier[1]), System.Convert.ToInt32(dataCarrier[2]), retBuf);
						this.ZoomChanged(this, e);
					}
					break;
				case "06":
					if (this.MapTypeChanged != null)
					{
						MapEventArgs e = new MapEventArgs(this, retBuf);
						this.MapTypeChanged(this, e);
					}
					break;
				case "07":
					if (this.InfoWindowOpen != null)
					{
						MapEventArgs e = new MapEventArgs(this, retBuf);
						this.InfoWindowOpen(this, e);
					}
					break;
				case "08":
					if (this.InfoWindowClose != null)
					{
						MapEventArgs e = new MapEventArgs(this, retBuf);
						this.InfoWindowClose(this, e);
					}
					break;
				case "09":
					{
						string infoa = "";
						for (int i = 2; i < dataCarrier.Length; i++)
							infoa += dataCarrier[i];

						if (this.OverlayAdded != null)
						{
							OverlayInfoEventArgs e = new OverlayInfoEventArgs(this, dataCarrier[1], infoa, retBuf);
							this.OverlayAdded(this, e);
						}
					}
					break;
				case "10":
					if (this.OverlayRemoved != null)
					{
						OverlayInfoEventArgs e = new OverlayInfoEventArgs(this, dataCarrier[1], string.Empty, retBuf);
						this.OverlayRemoved(this, e);
					}
					break;
				case "11":
					if (this.OverlaysCleared != null)
					{
						this.OverlaysCleared(this, new MapEventArgs(this, retBuf));
					}
					break;
				case "12":
					if (this.MapLoaded != null)
					{
						// Parse string BBOX
						GoogleBounds bounds = new GoogleBounds(double.Parse(dataCarrier[1], ui), double.Parse(dataCarrier[2], ui), double.Parse(dataCarrier[3], ui), double.Parse(dataCarrier[4], ui));

						BoundsEventArgs e = new BoundsEventArgs(this, bounds, retBuf);
						this.MapLoaded(this, e);
					}
					break;
				case "13":
					if (this.Zooming != null)
					{
						MapEventArgs e = new MapEventArgs(this, retBuf);
						this.Zooming(this, e);
					}
					break;
				case "14":
					if (this.ExternalCallback != null)
					{
						string str_Arg = string.Join("|", dataCarrier, 1, dataCarrier.Length - 1);
						string str_Ret = string.Empty;
						this.ExternalCallback(str_Arg, ref str_Ret);
						retBuf.Append(str_Ret);
					}
					break;
				case "15":
					GoogleOverlay overlay = this.Overlays[this, dataCarrier[1]];
					if (overlay != null)
					{
						if (overlay is GoogleMarker)
						{
							GoogleMarker gm = (GoogleMarker)overlay;
							GoogleLatLng old = gm.Point.Clone();
							gm.Point.Latitude = double.Parse(dataCarrier[2], ui);
							gm.Point.Longitude = double.Parse(dataCarrier[3], ui);

							this.Overlays.StateChanged = true;

							if (this.MarkerDragEnd != null)
							{
								MarkerDraggedEventArgs e = new MarkerDraggedEventArgs(this, gm, old, gm.Point, retBuf);
								this.MarkerDragEnd(this, e);
							}
						}
					}
					break;
				case "16":
					if (this.RightClick != null)
					{
						PixelEventArgs e = new PixelEventArgs(this, new GooglePoint(int.Parse(dataCarrier[1]), int.Parse(dataCarrier[2])), new GoogleLatLng(double.Parse(dataCarrier[3], ui), double.Parse(dataCarrier[4], ui)), retBuf);
						this.RightClick(this, e);
					}
					break;
				default:
					return "1";
			}
			return retBuf.ToString();
		}

		/// <summary>
		/// Supply the client script results on a callback.
		/// </summary>
		string ICallbackEventHandler.GetCallbackResult()
		{
			if (Overlays.StateChanged)
			{
				strCallback += this.UpdateOverlays();
				if (!string.IsNullOrEmpty(strSb))
				{
					Sidebar sidebar = (Sidebar)MapUtils.FindControlRecursive(this.Page, strSb);
					strCallback += sidebar.RedrawSidebar();
				}
			}

			if (MapControls.StateChanged)
			{
				strCallback += this.UpdateControls();
			}
			if (Icons.StateChanged)
			{
				strCallback += this.UpdateIcons();
			}
			return this.strCallback;
		}

		/// <summary>
		/// Call out to the server code to handle the events.
		/// </summary>
		void ICallbackEventHandler.RaiseCallbackEvent(string eventargument)
		{
			this.strCallback = this.HandleCallbackEvent(eventargument);
		}
		#endregion

		#region IPostBackDataHandler Members and Events

		/// <summary>
		/// Updates the data from client-side actions.
		/// </summary>
		/// <param name="postDataKey">No use.</param>
		/// <param name="postCollection">The field -values to update.</param>
		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			if (!string.IsNullOrEmpty(postCollection[this.ClientID + "lat"]))
				this.Latitude = double.Parse(postCollection[this.ClientID + "lat"], ui);
			if (!string.IsNullOrEmpty(postCollection[this.ClientID + "lng"]))
				this.Longitude = double.Parse(postCollection[this.ClientID + "lng"], ui);
			if (!string.IsNullOrEmpty(postCollection[this.ClientID + "zoom"]))
				this.Zoom = int.Parse(postCollection[this.ClientID + "zoom"]);
			if (!string.IsNullOrEmpty(postCollection[this.ClientID + "dblclk"]))
				this.DoubleClickZoomEnabled = bool.Parse(postCollection[this.ClientID + "dblclk"]);
			if (!string.IsNullOrEmpty(postCollection[this.ClientID + "contzoom"]))
				this.ContinuousZoomEnabled = bool.Parse(postCollection[this.ClientID + "contzoom"]);
			if (!string.IsNullOrEmpty(postCollection[this.ClientID + "wheelzoom"]))
				this.MouseWheelZoomEnabled = bool.Parse(postCollection[this.ClientID + "wheelzoom"]);
			if (!string.IsNullOrEmpty(postCollection[this.ClientID + "mapoverlays"]))
				this.collOverlays = (GoogleOverlayCollection)MapUtils.DeSerialize(postCollection[this.ClientID + "mapoverlays"], typeof(GoogleOverlayCollection));
			if (!string.IsNullOrEmpty(postCollection[this.ClientID + "options"]))
				this.opts = (GoogleMapOptions)MapUtils.DeSerialize(postCollection[this.ClientID + "options"], typeof(GoogleMapOptions));
			if (!string.IsNullOrEmpty(postCollection[this.ClientID + "maptype"]))
				this.DefaultMap = this.SetDefaultMapType(postCollection[this.ClientID + "maptype"]);
			if (!string.IsNullOrEmpty(postCollection[this.ClientID + "handlers"]))
				this.mch = (MapClientSideHandlers)MapUtils.DeSerialize(postCollection[this.ClientID + "handlers"], typeof(MapClientSideHandlers));
			if (!string.IsNullOrEmpty(postCollection[this.ClientID + "controls"]))
				this.lstCtrls = (GoogleControlList)MapUtils.DeSerialize(postCollection[this.ClientID + "controls"], typeof(GoogleControlList));
			if (!string.IsNullOrEmpty(postCollection[this.ClientID + "icons"]))
				this.collIcons = (GoogleIconCollection)MapUtils.DeSerialize(postCollection[this.ClientID + "icons"], typeof(GoogleIconCollection));

			if (postCollection[this.ClientID + "mapdata"] == "Changed")
				return true;
			return false;
		}

		/// <summary>
		/// Invokes the DataChangedHandler delegate, if any.
		/// </summary>
		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
			if (this.DataChanged != null)
				this.DataChanged();
		}

		/// <summary>
		/// Invokes the SubmitHandler delegate, if any.
		/// </summary>
		/// <param name="eventArgument">A <see cref="T:System.String"/> that represents an optional event argument to be passed to the event handler.</param>
		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			if (this.Submit != null)
				this.Submit(eventArgument);
		}
		#endregion

		#region Events

		/// <summary>
		/// Fires whenever the map is loaded.
		/// </summary>
		[field: NonSerialized]
		public event LoadHandler MapLoaded;

		/// <summary>
		/// Fires whenever the map is left-clicked on an open space.
		/// </summary>
		[field: NonSerialized]
		public event ClickHandler Click;

		/// <summary>
		/// Fires whenever an overlay is left-clicked.
		/// </summary>
		[field: NonSerialized]
		public event OverlayClickHandler OverlayClick;

		/// <summary>
		/// Fires whenever the map is right-clicked.
		/// </summary>
		[field: NonSerialized]
		public event RightClickHandler RightClick;

		/// <summary>
		/// Fires whenever the map is re-zoomed.
		/// </summary>
		[field: NonSerialized]
		public event ZoomChangedHandler ZoomChanged;

		/// <summary>
		/// Fires continuously while the map is being zoomed.
		/// </summary>
		[field: NonSerialized]
		public event MapHandler Zooming;

		/// <summary>
		/// Fires whenever the map has been dragged.
		/// </summary>
		[field: NonSerialized]
		public event MoveEndHandler MoveEnd;

		/// <summary>
		/// Fires whenever the map has begun a drag operation.
		/// </summary>
		[field: NonSerialized]
		public event MoveStartHandler MoveStart;

		/// <summary>
		/// Fires whenever the map switches between Map, Sattelite, Hybrid or Terrain.
		/// </summary>
		[field: NonSerialized]
		public event MapHandler MapTypeChanged;

		/// <summary>
		/// Fires whenever an infowindow is opened on the map.
		/// </summary>
		[field: NonSerialized]
		public event MapHandler InfoWindowOpen;

		/// <summary>
		/// Fires whenever an infowindow is closed.
		/// </summary>
		[field: NonSerialized]
		public event MapHandler InfoWindowClose;

		/// <summary>
		/// Fires whenever an overlay is added to the map.
		/// </summary>
		[field: NonSerialized]
		public event OverlayAddedHandler OverlayAdded;

		/// <summary>
		/// Fires whenever an overlay is removed from the map.
		/// </summary>
		[field: NonSerialized]
		public event OverlayRemovedHandler OverlayRemoved;

		/// <summary>
		/// Fires whenever all overlays are cleared from the map.
		/// </summary>
		[field: NonSerialized]
		public event MapHandler OverlaysCleared;

		/// <summary>
		/// Fires whenever the form is submitted (ASP.NET postback).
		/// </summary>
		[field: NonSerialized]
		public event SubmitHandler Submit;

		/// <summary>
		/// Fires whenever data is modified on the server (whenever a postback occurs).
		/// </summary>
		[field: NonSerialized]
		public event DataChangedHandler DataChanged;

		/// <summary>
		/// Fires whenever external callbacks are used.
		/// </summary>
		[field: NonSerialized]
		public event ExternalCallbackHandler ExternalCallback;

		/// <summary>
		/// Fires whenever a marker has been dragged by the client.
		/// </summary>
		[field: NonSerialized]
		public event MarkerDragEndHandler MarkerDragEnd;

		#endregion

	}
}
