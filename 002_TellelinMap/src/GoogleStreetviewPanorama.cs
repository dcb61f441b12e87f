/*
 * Renders a Google Maps Street View panorama into a div and reports yaw changes back to
 * server-side handlers. Position and point of view are set on the server through Latitude,
 * Longitude, Yaw, Pitch and Zoom, or through the composite Center and Pov properties. OnPreRender
 * registers the shared map scripts, a generated script block and a timer. After RenderDelay
 * milliseconds the script's Render function creates the panorama inside the div that Render
 * writes, sets its location and view, and attaches listeners. A yaw change is sent through the
 * ASP.NET callback channel as "01|yaw" and dispatched by HandleCallbackEvent to YawChanged.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Tellelin.Map.Accessories;
using System.Text;
using System.Threading;
using System.Globalization;

namespace Tellelin.Map
{
	public class GoogleStreetviewPanorama : System.Web.UI.Control, INamingContainer, ICallbackEventHandler
	{
		[Browsable(true)]
		[Description("Google Map Key"), Category("Data"), PersistenceMode(PersistenceMode.Attribute)]
		public string GoogleKey
		{
			get
			{
				// An unset key becomes the text "No Key set", which then appears in the API URL.
				if (string.IsNullOrEmpty(strGKey))
				{
					return "No Key set";
				}
				else
				{
					return strGKey;
				}
			}
			set
			{
				strGKey = value;
			}
		}

		[Category("Layout"), Description("Height"), Browsable(true), PersistenceMode(PersistenceMode.Attribute)]
		public Unit Height
		{
			get
			{
				return unitHeight;
			}
			set
			{
				unitHeight = value;
			}
		}

		[Description("Width"), Browsable(true), Category("Layout"), PersistenceMode(PersistenceMode.Attribute)]
		public Unit Width
		{
			get
			{
				return unitWidth;
			}
			set
			{
				unitWidth = value;
			}
		}

		[Browsable(true), Category("Data"), Description("Map Latitude"), PersistenceMode(PersistenceMode.Attribute)]
		public double Latitude
		{
			get
			{
				return dblLat;
			}
			set
			{
				// Out-of-range values are clamped: 95 is stored as 90 and -100 as -90.
				if (value > 90L)
				{
					dblLat = 90L;
				}
				else if (value < -90L)
				{
					dblLat = -90L;
				}
				else
				{
					dblLat = value;
				}
			}
		}

		[Browsable(true), Description("Map Longitude"), Category("Data"), PersistenceMode(PersistenceMode.Attribute)]
		public double Longitude
		{
			get
			{
				return dblLng;
			}
			set
			{
				// Values past ±180 are shifted by one full turn: 190 becomes -170 and -185 becomes
				// 175.
				if (value < -180)
				{
					dblLng = value + 360;
				}
				else if (value > 180)
				{
					dblLng = value - 360;
				}
				else
				{
					dblLng = value;
				}
			}
		}

		[Description("Map Center Coordinates"), Category("Data"), PersistenceMode(PersistenceMode.InnerProperty), Browsable(false)]
		public GoogleLatLng Center
		{
			get
			{
				// Returns a new object on each read, so changing the returned value does not move
				// the panorama; assign Center instead.
				return new GoogleLatLng(dblLat, dblLng);
			}
			set
			{
				// Goes through the Latitude and Longitude setters so that clamping and wrapping
				// apply.
				Latitude = value.Latitude;
				Longitude = value.Longitude;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never), Category("Behavior"), Description("The Clientside ID of the rendered control")]
		public string ClientSideID
		{
			get
			{
				return "tellelin.streetview." + ID;
			}
		}

		[Description("The delay before rendering the map"), PersistenceMode(PersistenceMode.Attribute), Browsable(true), Category("Behavior")]
		public int RenderDelay
		{
			get
			{
				return intDelay;
			}
			set
			{
				intDelay = value;
			}
		}

		[Category("Layout"), PersistenceMode(PersistenceMode.Attribute), Description("Sets the language for the map")]
		public CultureInfo MapLanguage
		{
			get
			{
				return langMap;
			}
			set
			{
				langMap = value;
			}
		}

		public double Yaw
		{
			get
			{
				return dblYaw;
			}
			set
			{
				dblYaw = value;
			}
		}

		public double Pitch
		{
			get
			{
				return dblPitch;
			}
			set
			{
				dblPitch = value;
			}
		}

		public int Zoom
		{
			get
			{
				return intZoom;
			}
			set
			{
				intZoom = value;
			}
		}

		public GooglePov Pov
		{
			get
			{
				// Built fresh from the three fields on each read; the setter copies the values
				// back one by one through the property setters.
				return new GooglePov(dblYaw, dblPitch, intZoom);
			}
			set
			{
				Yaw = value.Yaw;
				Pitch = value.Pitch;
				Zoom = value.Zoom;
			}
		}

		[Browsable(true), Category("Events"), Description("The clientside event handlers"), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public StreetviewPanoramaClientSideHandlers ClientSideHandlers
		{
			get
			{
				// Created on first read so that declarative inner markup has an object to fill;
				// Render and RenderClientScript still see null if the getter is never read.
				if (svch == null)
				{
					svch = new StreetviewPanoramaClientSideHandlers();
				}
				return svch;
			}
			set
			{
				svch = value;
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			if (!(Page.ClientScript.IsClientScriptIncludeRegistered("MapScripts")))
			{
				// The include keys are page-wide, so the first control to prerender decides the
				// API key and language in the URL.
				Page.ClientScript.RegisterClientScriptInclude("MapScripts", Page.ClientScript.GetWebResourceUrl(typeof(GoogleMap), "Tellelin.Map.mapscripts.js"));
			}
			if (!(Page.ClientScript.IsClientScriptIncludeRegistered("GoogleMapAPI")))
			{
				// GetCodeVersion adds nothing, so the URL keeps v=2; hl takes MapLanguage's
				// two-letter code.
				Page.ClientScript.RegisterClientScriptInclude("GoogleMapAPI", string.Format("http://maps.google.com/maps?file=api&v=2{2}&key={0}&hl={1}", GoogleKey, MapLanguage.TwoLetterISOLanguageName.ToLowerInvariant(), GetCodeVersion()));
			}
			// The script is registered without script tags because RenderClientScript writes its own. The timer
			// below calls {ClientID}Render, which that script defines.
			Page.ClientScript.RegisterStartupScript(typeof(GoogleStreetviewPanorama), ClientID + "RenderScript", RenderClientScript(), false);
			// The delay string is evaluated in global scope, where the script above defined
			// {ClientID}Render.
			Page.ClientScript.RegisterStartupScript(typeof(GoogleStreetviewPanorama), ClientID + "Rendering", string.Format("setTimeout('{0}Render()', {1}); ", ClientID, RenderDelay.ToString()), true);
		}


		private string GetCodeVersion()
		{
			return string.Empty;
		}

		/// <summary>
		/// Writes the container div sized by Width and Height, whose id the generated script passes
		/// to GStreetviewPanorama. It then writes hidden inputs holding the center and the
		/// serialized client-side handlers, followed by a noscript notice.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			writer.AddAttribute("id", ClientID);
			writer.AddStyleAttribute("width", Width.ToString());
			writer.AddStyleAttribute("height", Height.ToString());
			writer.RenderBeginTag("div");
			writer.RenderEndTag();
			writer.AddAttribute("name", ClientID + "lat");
			writer.AddAttribute("id", ClientID + "lat");
			writer.AddAttribute("type", "hidden");
			// Formatted with MapUtils.GoogleCulture instead of the thread culture, so the text
			// doesn't depend on the server's locale.
			writer.AddAttribute("value", Center.Latitude.ToString(ui));
			writer.RenderBeginTag("input");
			writer.RenderEndTag();
			writer.AddAttribute("name", ClientID + "lng");
			writer.AddAttribute("id", ClientID + "lng");
			writer.AddAttribute("type", "hidden");
			writer.AddAttribute("value", Center.Longitude.ToString(ui));
			writer.RenderBeginTag("input");
			writer.RenderEndTag();
			writer.AddAttribute("name", ClientID + "handlers");
			writer.AddAttribute("id", ClientID + "handlers");
			writer.AddAttribute("type", "hidden");
			// svch is passed directly, so it is null here if ClientSideHandlers was never read or
			// set.
			writer.AddAttribute("value", MapUtils.Serialize(svch, typeof(StreetviewPanoramaClientSideHandlers)));
			writer.RenderBeginTag("input");
			writer.RenderEndTag();
			writer.RenderBeginTag("noscript");
			writer.RenderBeginTag("p");
			writer.Write("Your browser does not support JavaScript or it is deactivated.");
			writer.RenderEndTag();
			writer.RenderEndTag();
		}



		#region Render Methods


		/// <summary>
		/// The subscribers present when this runs decide which listeners are written, so events
		/// subscribed after OnPreRender have no effect on the page.
		/// </summary>
		private string RenderClientScript()
		{
			StringBuilder sbRenderScript = new StringBuilder();
			sbRenderScript.Append("<script type=\"text/javascript\" defer=\"defer\">\n");
			sbRenderScript.AppendFormat("function {0}Render() {{\n", ClientID);
			// The element id is ClientID, matching the div that Render writes.
			sbRenderScript.AppendFormat("{0}=null; {0} = new GStreetviewPanorama(document.getElementById(\"{1}\"));\n", ClientSideID, ClientID);
			sbRenderScript.AppendFormat("{0}.setLocationAndPOV(new {1}, {2});\n", ClientSideID, Center.ToString(), Pov.ToString());
			// call server

			string cbRef = Page.ClientScript.GetCallbackEventReference(this, "arg", "tellelin.streetview.getServerData", "context", "tellelin.streetview.onError", true);
			sbRenderScript.AppendFormat("function {0}CallServer(arg, context) {{ {1}; }};\n", ClientID, cbRef);


			// Error subscribers only cause the handleNoFlash listener to be attached; nothing is
			// sent to the server for errors.
			if (error != null)
			{
				// error
				sbRenderScript.AppendFormat("GEvent.addListener({0}, \"error\", handleNoFlash);\n", ClientSideID);
			}
			if (yawChanged != null)
			{
				// yawchanged
				sbRenderScript.AppendFormat("GEvent.addListener({0}, \"yawchanged\", function(yaw) {{ {1}CallServer(\"01|\" + yaw, this); }} ); ", ClientSideID, ClientID);
			}
			if (svch != null)
			{
				// clientsideevents
				sbRenderScript.Append(svch.RenderString(this));
			}
			sbRenderScript.Append("}\n");//render


			// Defined at script level outside Render; it shows an alert only for error code 603
			// and ignores other codes.
			sbRenderScript.Append("function handleNoFlash(errorCode) {\n");
			sbRenderScript.Append("  if (errorCode == 603) {\n");
			sbRenderScript.Append("    alert(\"Error: Flash doesn't appear to be supported by your browser\");\n");
			sbRenderScript.Append("    return;\n");
			sbRenderScript.Append("  }\n");
			sbRenderScript.Append("}\n");

			sbRenderScript.Append("</script>\n");

			return sbRenderScript.ToString();

		}

		#endregion


		#region Events




		/// <summary>
		/// Lock-free add: if another thread changed yawChanged between the read and the swap,
		/// CompareExchange returns the newer value and the loop retries with it.
		/// </summary>
		public event YawChangedHandler YawChanged
		{
			add
			{
				YawChangedHandler handler = yawChanged;
				YawChangedHandler obj;
				YawChangedHandler combined;
				do
				{
					obj = handler;
					combined = (YawChangedHandler)Delegate.Combine(obj, value);
					handler = Interlocked.CompareExchange<YawChangedHandler>(ref yawChanged, combined, obj);
				} while (handler != obj);
			}
			remove
			{
				YawChangedHandler handler = yawChanged;
				YawChangedHandler obj;
				YawChangedHandler remaining;
				do
				{
					obj = handler;
					remaining = (YawChangedHandler)Delegate.Remove(obj, value);
					handler = Interlocked.CompareExchange<YawChangedHandler>(ref yawChanged, remaining, obj);
				} while (handler != obj);
			}
		}

		/// <summary>
		/// Uses the same compare-and-swap subscription loop as YawChanged.
		/// </summary>
		public event LoadHandler PitchChanged
		{
			add
			{
				LoadHandler handler = pitchChanged;
				LoadHandler obj;
				LoadHandler combined;
				do
				{
					obj = handler;
					combined = (LoadHandler)Delegate.Combine(obj, value);
					handler = Interlocked.CompareExchange<LoadHandler>(ref pitchChanged, combined, obj);
				} while (handler != obj);
			}
			remove
			{
				LoadHandler handler = pitchChanged;
				LoadHandler obj;
				LoadHandler remaining;
				do
				{
					obj = handler;
					remaining = (LoadHandler)Delegate.Remove(obj, value);
					handler = Interlocked.CompareExchange<LoadHandler>(ref pitchChanged, remaining, obj);
				} while (handler != obj);
			}
		}

		public event LoadHandler ZoomChanged
		{
			add
			{
				LoadHandler handler = zoomChanged;
				LoadHandler obj;
				LoadHandler combined;
				do
				{
					obj = handler;
					combined = (LoadHandler)Delegate.Combine(obj, value);
					handler = Interlocked.CompareExchange<LoadHandler>(ref zoomChanged, combined, obj);
				} while (handler != obj);
			}
			remove
			{
				LoadHandler handler = zoomChanged;
				LoadHandler obj;
				LoadHandler remaining;
				do
				{
					obj = handler;
					remaining = (LoadHandler)Delegate.Remove(obj, value);
					handler = Interlocked.CompareExchange<LoadHandler>(ref zoomChanged, remaining, obj);
				} while (handler != obj);
			}
		}

		public event LoadHandler Error
		{
			add
			{
				LoadHandler handler = error;
				LoadHandler obj;
				LoadHandler combined;
				do
				{
					obj = handler;
					combined = (LoadHandler)Delegate.Combine(obj, value);
					handler = Interlocked.CompareExchange<LoadHandler>(ref error, combined, obj);
				} while (handler != obj);
			}
			remove
			{
				LoadHandler handler = error;
				LoadHandler obj;
				LoadHandler remaining;
				do
				{
					obj = handler;
					remaining = (LoadHandler)Delegate.Remove(obj, value);
					handler = Interlocked.CompareExchange<LoadHandler>(ref error, remaining, obj);
				} while (handler != obj);
			}
		}

		public event LoadHandler Initialized
		{
			add
			{
				LoadHandler handler = initialized;
				LoadHandler obj;
				LoadHandler combined;
				do
				{
					obj = handler;
					combined = (LoadHandler)Delegate.Combine(obj, value);
					handler = Interlocked.CompareExchange<LoadHandler>(ref initialized, combined, obj);
				} while (handler != obj);
			}
			remove
			{
				LoadHandler handler = initialized;
				LoadHandler obj;
				LoadHandler remaining;
				do
				{
					obj = handler;
					remaining = (LoadHandler)Delegate.Remove(obj, value);
					handler = Interlocked.CompareExchange<LoadHandler>(ref initialized, remaining, obj);
				} while (handler != obj);
			}
		}

		#endregion

		#region Callback stuff

		/// <summary>
		/// The reply text comes from sb, which handlers fill through YawEventArgs; any code other
		/// than "01" returns "1".
		/// </summary>
		private string HandleCallbackEvent(string eventArgument)
		{
			string[] ea = eventArgument.Split("|".ToCharArray());
			// 0 --- ea[0] -- type of event
			// 1+n --- parameters
			StringBuilder sb = new StringBuilder();


			string type = ea[0];
			switch (type)
			{
				// With no YawChanged subscribers, code 01 raises nothing and returns an empty
				// reply.
				case "01":
					// yawChanged
					if (yawChanged != null)
					{
						// The yaw is parsed with MapUtils.GoogleCulture instead of the server's
						// culture.
						YawEventArgs yea = new YawEventArgs(this, double.Parse(ea[1], MapUtils.GoogleCulture), sb);
						yawChanged(this, yea);
					}
					break;

				default:
					// error command not found
					return "1";
			}

			return sb.ToString();
		}

		string ICallbackEventHandler.GetCallbackResult()
		{
			return strCallback;
		}

		/// <summary>
		/// Explicit interface implementations: ASP.NET calls this first and GetCallbackResult
		/// afterwards, and strCallback carries the reply between them.
		/// </summary>
		void ICallbackEventHandler.RaiseCallbackEvent(string eventArgument)
		{
			strCallback = HandleCallbackEvent(eventArgument);
		}

		/// <summary>
		/// Returns script for the caller to emit; a null Pov leaves out the second argument, so
		/// only the location is passed.
		/// </summary>
		public string SetLocationAndPOV(GoogleLatLng Position, GooglePov Pov)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("{0}.setLocationAndPOV(new {1}", ClientSideID, Position.ToString());
			if (Pov != null)
			{
				sb.AppendFormat(",{0}", Pov.ToString());
			}
			sb.Append(");");
			return sb.ToString();
		}


		#endregion

		#region Private Fields

		private double dblLat;
		private double dblLng;
		private int intDelay = 500;
		private string strCallback = string.Empty;
		private string strGKey = string.Empty;
		/// <summary>
		/// Both dimensions default to 256 pixels.
		/// </summary>
		private Unit unitHeight = new Unit(256, UnitType.Pixel);
		private Unit unitWidth = new Unit(256, UnitType.Pixel);
		/// <summary>
		/// Formats the hidden latitude and longitude values, while langMap separately supplies the
		/// URL language.
		/// </summary>
		private CultureInfo ui = MapUtils.GoogleCulture;
		private CultureInfo langMap = MapUtils.GoogleCulture;
		/// <summary>
		/// Yaw, pitch and zoom start at zero, and RenderClientScript sends them through Pov unless
		/// they are set.
		/// </summary>
		private double dblYaw;
		private double dblPitch;
		private int intZoom;
		private StreetviewPanoramaClientSideHandlers svch;
		
		/// <summary>
		/// NonSerialized keeps the subscriber lists out of any binary serialization of the control.
		/// </summary>
		[NonSerialized]
		private YawChangedHandler yawChanged;
		[NonSerialized]
		private LoadHandler pitchChanged;
		[NonSerialized]
		private LoadHandler zoomChanged;
		[NonSerialized]
		private LoadHandler error;
		[NonSerialized]
		private LoadHandler initialized;

		#endregion



	}
}
