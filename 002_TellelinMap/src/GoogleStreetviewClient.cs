/*
 * Renders a non-visual Google Maps Street View client on an ASP.NET page and passes its lookup
 * results back to server-side events. During OnPreRender it registers the shared map scripts, a
 * generated script block and a timer that runs that block's Render function after RenderDelay
 * milliseconds. The Get... methods return JavaScript strings that start a lookup on the client,
 * and each lookup names a Handle...Result function from the generated script. If server-side
 * subscribers exist at prerender time, those functions send the result through the ASP.NET
 * callback channel with a two-digit code, and HandleCallbackEvent dispatches it to the matching
 * event.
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
	public class GoogleStreetviewClient : System.Web.UI.Control, INamingContainer, ICallbackEventHandler
	{
		[Description("Google Map Key"), Browsable(true), Category("Data"), PersistenceMode(PersistenceMode.Attribute)]
		public string GoogleKey
		{
			get
			{
				// An empty or null key is reported as the text "No Key set", and OnPreRender puts
				// that text into the API URL's key parameter when no key was assigned.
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

		[PersistenceMode(PersistenceMode.Attribute), Description("The delay before rendering the map"), Browsable(true), Category("Behavior")]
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

		[EditorBrowsable(EditorBrowsableState.Never), Category("Behavior"), Description("The Clientside ID of the rendered control")]
		public string ClientSideID
		{
			get
			{
				// This uses the same "tellelin.streetview." prefix as the panorama control, so a
				// client and a panorama with the same ID share one script variable.
				return "tellelin.streetview." + ID;
			}
		}

		[Description("Script to run after map rendering"), Category("Behavior"), Browsable(true), PersistenceMode(PersistenceMode.Attribute)]
		public string PostRenderScript
		{
			get
			{
				return strPostRender;
			}
			set
			{
				strPostRender = value;
			}
		}

		[Browsable(true), PersistenceMode(PersistenceMode.InnerProperty), Category("Events"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("The clientside event handlers")]
		public StreetviewClientClientSideHandlers ClientSideHandlers
		{
			get
			{
				// Created on first read so markup can fill the inner handler properties;
				// RenderClientScript checks svch directly, so it sees null if this getter was
				// never read.
				if (svch == null)
				{
					svch = new StreetviewClientClientSideHandlers();
				}
				return svch;
			}
			set
			{
				svch = value;
			}
		}

		[Description("Sets the language for the map"), PersistenceMode(PersistenceMode.Attribute), Category("Layout")]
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

		protected override void OnPreRender(EventArgs e)
		{
			// The include keys are page-wide, so with several map controls each script is included
			// once, and the first control to prerender decides the API key and language in the
			// URL.
			if (!(Page.ClientScript.IsClientScriptIncludeRegistered("MapScripts")))
			{
				Page.ClientScript.RegisterClientScriptInclude("MapScripts", Page.ClientScript.GetWebResourceUrl(typeof(GoogleMap), "Tellelin.Map.mapscripts.js"));
			}
			if (!(Page.ClientScript.IsClientScriptIncludeRegistered("GoogleMapAPI")))
			{
				// GetCodeVersion adds nothing in the {2} slot, so the URL keeps v=2; hl takes
				// MapLanguage's two-letter code, for example "de" for German.
				Page.ClientScript.RegisterClientScriptInclude("GoogleMapAPI", string.Format("http://maps.google.com/maps?file=api&v=2{2}&key={0}&hl={1}", GoogleKey, MapLanguage.TwoLetterISOLanguageName.ToLowerInvariant(), GetCodeVersion()));
			}

			// Registered with addScriptTags false because RenderClientScript writes its own script
			// element; the timer below calls the Render function that this script defines.
			Page.ClientScript.RegisterStartupScript(typeof(GoogleStreetviewClient), ClientID + "RenderScript", RenderClientScript(), false);
			// setTimeout gets a string, so {ClientID}Render is looked up by name in global scope
			// when the delay runs out (500 ms by default).
			Page.ClientScript.RegisterStartupScript(typeof(GoogleStreetviewClient), ClientID + "Rendering", string.Format("setTimeout('{0}Render()', {1}); ", ClientID, RenderDelay.ToString()), true);
		}


		private string GetCodeVersion()
		{
			return string.Empty;
		}



		#region Render Methods


		/// <summary>
		/// Builds one script element that holds {ClientID}Render, which replaces the client object,
		/// plus a callback wrapper and three result handlers. Which forwarding code is written
		/// depends on the event subscribers present when this runs, so subscriptions made after
		/// OnPreRender do not appear in the script.
		/// </summary>
		private string RenderClientScript()
		{
			StringBuilder sbRenderScript = new StringBuilder();
			sbRenderScript.Append("<script type=\"text/javascript\" defer=\"defer\">\n");
			sbRenderScript.AppendFormat("function {0}Render() {{\n", ClientID);
			sbRenderScript.AppendFormat("{0} = null;\n", ClientSideID);
			sbRenderScript.AppendFormat("{0} = new GStreetviewClient();\n", ClientSideID);
			// PostRenderScript is pasted into Render's body after the client object is created, so
			// it can use ClientSideID.
			if (!string.IsNullOrEmpty(strPostRender))
			{
				sbRenderScript.Append(strPostRender);
			}
			sbRenderScript.Append("}\n");//render



			// Callback replies go to tellelin.streetview.getServerData and failures go to
			// tellelin.streetview.onError; the final true makes the request asynchronous.
			string cbRef = Page.ClientScript.GetCallbackEventReference(this, "arg", "tellelin.streetview.getServerData", "context", "tellelin.streetview.onError", true);
			sbRenderScript.AppendFormat("function {0}CallServer(arg, context) {{ {1}; }};\n", ClientID, cbRef);
			sbRenderScript.AppendFormat("function {0}HandleNearestPanoramaResult(result){{", ClientID);
			if (nearestPanoramaResult != null)
			{
				// The result object is sent as JSON after code 01; the server splits on '|' and
				// takes the first segment as the JSON text.
				sbRenderScript.AppendFormat("{0}CallServer('01|' + JSON.stringify(result), this);", ClientID);
			}
			// Client-side handler code runs after the forwarding call in the same function and can
			// use the variable result.
			if ((svch != null) && (!string.IsNullOrEmpty(svch.OnNearestPanoramaResult)))
			{
				sbRenderScript.Append(svch.OnNearestPanoramaResult);
			}
			sbRenderScript.Append("}");

			sbRenderScript.AppendFormat("function {0}HandlePanoramaByIdResult(result){{", ClientID);
			if (panoramaByIdResult != null)
			{
				sbRenderScript.AppendFormat("{0}CallServer('02|' + JSON.stringify(result), this);", ClientID);
			}
			if ((svch != null) && (!string.IsNullOrEmpty(svch.OnPanoramaByIdResult)))
			{
				sbRenderScript.Append(svch.OnPanoramaByIdResult);
			}
			sbRenderScript.Append("}");

			sbRenderScript.AppendFormat("function {0}HandleNearestPanoramaLatLngResult(result){{",ClientID);
			if (nearestPanoramaLatLngResult != null)
			{
				// A null result sends just "03", so the server gets one segment and raises the
				// event with a null coordinate; otherwise lat 48.2 and lng 16.37 send
				// "03|48.2|16.37".
				sbRenderScript.Append("var callbackparams = '';");
				sbRenderScript.Append("if(result != null){");
				sbRenderScript.Append("callbackparams = '|' + result.lat() + '|' + result.lng(); }");
				sbRenderScript.AppendFormat("{0}CallServer('03' + callbackparams, this);", ClientID);
			}
			if ((svch != null) && (!string.IsNullOrEmpty(svch.OnNearestPanoramaLatLngResult)))
			{
				sbRenderScript.Append(svch.OnNearestPanoramaLatLngResult);
			}
			sbRenderScript.Append("}");

			sbRenderScript.Append("</script>\n");

			return sbRenderScript.ToString();
		}

		#endregion


		#region Manipulation Commands

		/// <summary>
		/// Returns script text and runs nothing; the caller must emit it into the page after Render
		/// has created the client object. PanoId is placed between single quotes as given.
		/// </summary>
		public string GetPanoramaById(string PanoId)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("{0}.getPanoramaById('{1}', {2}HandlePanoramaByIdResult);\n", ClientSideID, PanoId, ClientID);
			return sb.ToString();
		}

		public string GetNearestPanorama(GoogleLatLng LatLng)
		{
			StringBuilder sb = new StringBuilder();
			// The text of LatLng's ToString() follows "new" in the script, and the reply goes to
			// HandleNearestPanoramaResult.
			sb.AppendFormat("{0}.getNearestPanorama(new {1}, {2}HandleNearestPanoramaResult);\n", ClientSideID, LatLng.ToString(), ClientID);
			return sb.ToString();
		}

		public string GetNearestPanoramaLatLng(GoogleLatLng LatLng)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("{0}.getNearestPanoramaLatLng(new {1}, {2}HandleNearestPanoramaLatLngResult);\n", ClientSideID, LatLng.ToString(), ClientID);
			return sb.ToString();
		}

		#endregion

		#region Events




		/// <summary>
		/// Subscribers are added with a compare-and-swap loop. Combine works on a snapshot,
		/// CompareExchange stores the result only if the field still holds that snapshot, and
		/// otherwise the loop retries with the newer value it returned.
		/// </summary>
		public event StreetviewHandler NearestPanoramaResult
		{
			add
			{
				StreetviewHandler handler = nearestPanoramaResult;
				StreetviewHandler obj;
				StreetviewHandler combined;
				do
				{
					obj = handler;
					combined = (StreetviewHandler)Delegate.Combine(obj, value);
					handler = Interlocked.CompareExchange<StreetviewHandler>(ref nearestPanoramaResult, combined, obj);
				} while (handler != obj);
			}
			remove
			{
				StreetviewHandler handler = nearestPanoramaResult;
				StreetviewHandler obj;
				StreetviewHandler remaining;
				do
				{
					obj = handler;
					// Removing a delegate that isn't subscribed leaves the list as it is, so the
					// exchange succeeds and the loop ends after one pass.
					remaining = (StreetviewHandler)Delegate.Remove(obj, value);
					handler = Interlocked.CompareExchange<StreetviewHandler>(ref nearestPanoramaResult, remaining, obj);
				} while (handler != obj);
			}
		}

		public event StreetviewHandler PanoramaByIdResult
		{
			add
			{
				StreetviewHandler handler = panoramaByIdResult;
				StreetviewHandler obj;
				StreetviewHandler combined;
				do
				{
					obj = handler;
					combined = (StreetviewHandler)Delegate.Combine(obj, value);
					handler = Interlocked.CompareExchange<StreetviewHandler>(ref panoramaByIdResult, combined, obj);
				} while (handler != obj);
			}
			remove
			{
				StreetviewHandler handler = panoramaByIdResult;
				StreetviewHandler obj;
				StreetviewHandler remaining;
				do
				{
					obj = handler;
					remaining = (StreetviewHandler)Delegate.Remove(obj, value);
					handler = Interlocked.CompareExchange<StreetviewHandler>(ref panoramaByIdResult, remaining, obj);
				} while (handler != obj);
			}
		}

		public event ClickHandler NearestPanoramaLatLngResult
		{
			add
			{
				ClickHandler handler = nearestPanoramaLatLngResult;
				ClickHandler obj;
				ClickHandler combined;
				do
				{
					obj = handler;
					combined = (ClickHandler)Delegate.Combine(obj, value);
					handler = Interlocked.CompareExchange<ClickHandler>(ref nearestPanoramaLatLngResult, combined, obj);
				} while (handler != obj);
			}
			remove
			{
				ClickHandler handler = nearestPanoramaLatLngResult;
				ClickHandler obj;
				ClickHandler remaining;
				do
				{
					obj = handler;
					remaining = (ClickHandler)Delegate.Remove(obj, value);
					handler = Interlocked.CompareExchange<ClickHandler>(ref nearestPanoramaLatLngResult, remaining, obj);
				} while (handler != obj);
			}
		}

		#endregion

		#region Callback stuff

		/// <summary>
		/// The argument is a two-digit code followed by '|'-separated parameters. Handlers write
		/// their reply into sb through the event args, and that text becomes the callback result;
		/// an unknown code returns "1" and raises nothing.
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
				case "01":
					// NearestPanoramaResult
					if (nearestPanoramaResult != null)
					{
						// Semicolons are removed from the JSON text before it is deserialized into
						// GoogleStreetviewData.
						ea[1] = ea[1].Replace(";", "");
						GoogleStreetviewData sd = MapUtils.JsonSerializer.Deserialize<GoogleStreetviewData>(ea[1]);
						PanoramaEventArgs pea = new PanoramaEventArgs(this,sd,sb);
						nearestPanoramaResult(this, pea);
					}
					break;

				case "02":
					// PanoramaByIdResult

					ea[1] = ea[1].Replace(";", "");
					GoogleStreetviewData sd2 = MapUtils.JsonSerializer.Deserialize<GoogleStreetviewData>(ea[1]);
					PanoramaEventArgs pea2 = new PanoramaEventArgs(this, sd2, sb);
					// Unlike code "01", this case has no null check; it relies on the script
					// sending "02" only when panoramaByIdResult had subscribers at render time.
					panoramaByIdResult(this, pea2);

					break;

				case "03":
					// NearestPanoramaLatLngResult

					GoogleLatLng glng = null;
					// A GoogleLatLng is built only when both coordinates are present, as in
					// "03|48.2|16.37". They are parsed with MapUtils.GoogleCulture, not the
					// server's culture. A bare "03" leaves glng null.
					if (ea.Length == 3)
						glng = new GoogleLatLng(double.Parse(ea[1], MapUtils.GoogleCulture),double.Parse(ea[2], MapUtils.GoogleCulture));
					CoordinatesEventArgs cea = new CoordinatesEventArgs(null, glng, sb);
					nearestPanoramaLatLngResult(this, cea);

					break;

				default:
					// error command not found
					return "1";
			}

			return sb.ToString();
		}

		public string GetCallbackResult()
		{
			return strCallback;
		}

		/// <summary>
		/// ASP.NET calls this first and GetCallbackResult afterwards, so strCallback holds the
		/// reply between the two calls.
		/// </summary>
		public void RaiseCallbackEvent(string eventArgument)
		{
			strCallback = HandleCallbackEvent(eventArgument);
		}

		#endregion

		#region Private Fields

		/// <summary>
		/// Milliseconds the startup timer waits before it calls Render.
		/// </summary>
		private int intDelay = 500;
		private string strCallback = string.Empty;
		private string strPostRender = string.Empty;
		private string strGKey = string.Empty;
		/// <summary>
		/// Its two-letter language goes into the API URL's hl parameter.
		/// </summary>
		private CultureInfo langMap = MapUtils.GoogleCulture;
		private StreetviewClientClientSideHandlers svch;

		private StreetviewHandler nearestPanoramaResult;
		private StreetviewHandler panoramaByIdResult;
		private ClickHandler nearestPanoramaLatLngResult;

		#endregion


	}
}
