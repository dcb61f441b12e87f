using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Web.UI.Design;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Web.UI;
using Tellelin.Map.Accessories;

namespace Tellelin.Map
{
    #region Client Side Event Handlers
    /// <summary>
    /// This structure holds all the client side event handlers for the StreetviewPanorama
    /// </summary>
    [Serializable]
    [PersistenceMode(PersistenceMode.Attribute)]
    public sealed class StreetviewPanoramaClientSideHandlers : IXmlSerializable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public StreetviewPanoramaClientSideHandlers() { }

        #region Variables
        /// <summary>
        /// Each field holds raw JavaScript that RenderString uses verbatim as a listener body. Null
        /// and empty both mean "no handler".
        /// </summary>
        private string strYawChanged;                         // yawchanged event	function(number)			This event is fired when the yaw property changes.
        private string strPitchChanged;                       // pitchchanged event	function(number)			This event is fired when the pitch property changes.
        private string strZoomChanged;                        // zoomchanged event	function(number)			This event is fired when the zoom property changes.
        private string strError;                              // error event	        function(number)			This event is fired when any error are returned from the StreetviewService
        private string strInitalized;                         // initialized event	function(StreetviewLocation)This object fires the initialized event when it has succeesfully loaded the panorama and panning metadata. 
        #endregion

        #region Gets and Sets (with attribute) for all Event Handlers
        /// <summary>
        /// This event is fired when the yaw property changes.
        /// </summary>
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnYawChanged {
            // The getter never returns null. An unset handler reads as an empty string.
            get { return (!string.IsNullOrEmpty(strYawChanged)) ? strYawChanged : string.Empty; }
            set { strYawChanged = value; }
        }

        /// <summary>
        /// This event is fired when the pitch property changes.
        /// </summary>
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnPitchChanged {
            get { return (!string.IsNullOrEmpty(strPitchChanged)) ? strPitchChanged : string.Empty; }
            set { strPitchChanged = value; }
        }

        /// <summary>
        /// This event is fired when the zoom property changes.
        /// </summary>
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnZoomChanged {
            get { return (!string.IsNullOrEmpty(strZoomChanged)) ? strZoomChanged : string.Empty; }
            set { strZoomChanged = value; }
        }

        /// <summary>
        /// This event is fired when any error are returned from the StreetviewService.
        /// </summary>
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnError {
            get { return (!string.IsNullOrEmpty(strError)) ? strError : string.Empty; }
            set { strError = value; }
        }

        /// <summary>
        /// This object fires the initialized event when it has succeesfully loaded the panorama and panning metadata
        /// </summary>
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnInitialized {
            get { return (!string.IsNullOrEmpty(strInitalized)) ? strInitalized : string.Empty; }
            set { strInitalized = value; }
        }
        #endregion

        #region Render string
        /// <summary>
        /// Render all the strings as a string of client-side Javascript code
        /// </summary>
        public string RenderString(GoogleStreetviewPanorama StreetviewPanorama)
        {
            // Listeners are emitted in a fixed order: yaw, pitch, zoom, error, initialized.
            // ClientSideID is read only when at least one handler is set, so with none the result
            // is an empty string.
            StringBuilder output = new StringBuilder();

            if (!string.IsNullOrEmpty(strYawChanged))
                output.Append(string.Format("GEvent.addListener({0}, \"yawchanged\", function(yaw) {{ {1} }}); ", StreetviewPanorama.ClientSideID, strYawChanged));

            if (!string.IsNullOrEmpty(strPitchChanged))
                output.Append(string.Format("GEvent.addListener({0}, \"pitchchanged\", function(pitch) {{ {1} }}); ", StreetviewPanorama.ClientSideID, strPitchChanged));

            if (!string.IsNullOrEmpty(strZoomChanged))
                output.Append(string.Format("GEvent.addListener({0}, \"zoomchanged\", function(zoom) {{ {1} }}); ", StreetviewPanorama.ClientSideID, strZoomChanged));

            if (!string.IsNullOrEmpty(strError))
                output.Append(string.Format("GEvent.addListener({0}, \"error\", function(errorCode) {{ {1} }}); ", StreetviewPanorama.ClientSideID, strError));

            if (!string.IsNullOrEmpty(strInitalized))
                output.Append(string.Format("GEvent.addListener({0}, \"initialized\", function(location) {{ {1} }}); ", StreetviewPanorama.ClientSideID, strInitalized));

            return output.ToString();
        }
        #endregion

        #region Implement IXmlSerializable
        /// <summary>
        /// Returning null is what IXmlSerializable expects when there is no schema.
        /// </summary>
        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            // The loop reads only up to this element's end tag. Only start elements directly
            // below this element are considered, so identically named elements nested
            // deeper are ignored.
            reader.MoveToContent();
            int startDepth = reader.Depth;
            bool isEmpty = reader.IsEmptyElement;
            reader.Read();
            while (!isEmpty && !reader.EOF && !(reader.MoveToContent() == XmlNodeType.EndElement && reader.Depth == startDepth))
            {
                // Skip the root node, and then everything else. Read the Events, and enter them into the respective variables.
                if (reader.IsStartElement() && reader.Depth.Equals(startDepth + 1))
                {
                    switch (reader.Name)
                    {
                        case "YawChanged":
                            // ReadElementContentAsString moves past the end tag itself, so no
                            // extra Read is needed after it.
                            strYawChanged = reader.ReadElementContentAsString();
                            break;

                        case "PitchChanged":
                            strPitchChanged = reader.ReadElementContentAsString();
                            break;

                        case "ZoomChanged":
                            strZoomChanged = reader.ReadElementContentAsString();
                            break;

                        case "Error":
                            strError = reader.ReadElementContentAsString();
                            break;

                        // The element name must stay identical to the one WriteXml emits for this
                        // handler.
                        case "Initalized":
                            strInitalized = reader.ReadElementContentAsString();
                            break;

                        // skip all else
                        default:
                            // Read advances into an unknown element, which guarantees progress so
                            // the loop cannot stall.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Move past this element's end tag so the caller can continue reading.
            if (!isEmpty)
                reader.Read();
        }

        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            // Write the type attribute to identify this when later deserialized
            writer.WriteAttributeString("Type", GetType().AssemblyQualifiedName);

            // Only non-empty handlers are written. Absent elements stay null on read, and the
            // getters turn that into an empty string.
            if (!string.IsNullOrEmpty(strYawChanged))
                writer.WriteElementString("YawChanged", strYawChanged);

            if (!string.IsNullOrEmpty(strPitchChanged))
                writer.WriteElementString("PitchChanged", strPitchChanged);

            if (!string.IsNullOrEmpty(strZoomChanged))
                writer.WriteElementString("ZoomChanged", strZoomChanged);

            if (!string.IsNullOrEmpty(strError))
                writer.WriteElementString("Error", strError);

            if (!string.IsNullOrEmpty(strInitalized))
                writer.WriteElementString("Initalized", strInitalized);
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Data available in the streetview panorama
    /// </summary>
    public class GoogleStreetviewData
    {
        /// <summary>
        /// Location of the streetview data
        /// </summary>
        public GoogleStreetviewLocation Location;

        /// <summary>
        /// Copyright of the streetview data
        /// </summary>
        public string Copyright;

        /// <summary>
        /// List of links
        /// </summary>
        public readonly List<GoogleStreetviewLink> Links;

        /// <summary>
        /// The return code
        /// </summary>
        public ReturnValues Code;

        /// <summary>
        /// Constructor with all the required variables
        /// </summary>
        public GoogleStreetviewData(GoogleStreetviewLocation location, string copyright, List<GoogleStreetviewLink> links, ReturnValues code)
        {
            // Links stores the caller's list reference itself. It may be null, and later changes
            // to that list show through here.
            Location = location;
            Copyright = copyright;
            Links = links;
            Code = code;
        }
    }
}
