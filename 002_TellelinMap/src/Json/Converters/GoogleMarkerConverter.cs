/*
 * Lets JavaScriptSerializer turn a GoogleMarker into a five-entry dictionary and back, converting
 * the point, options and handlers through the serializer.
 */
namespace Tellelin.Map.Json.Converters
{
    using Tellelin.Map;
    using System;
    using System.Collections.Generic;
    using System.Web.Script.Serialization;

    public class GoogleMarkerConverter : JavaScriptConverter
    {
        private static Type[] types = new Type[] { typeof(GoogleMarker) };

        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            // Every key is read with the indexer, so a missing key throws KeyNotFoundException.
            // The handlers come from "ClientsideHandlers", the same key that Serialize writes.
            return new GoogleMarker { ID = (string)dictionary["ID"], Point = serializer.ConvertToType<GoogleLatLng>(dictionary["Point"]), MarkerText = (string)dictionary["MarkerText"], Options = serializer.ConvertToType<GoogleMarkerOptions>(dictionary["Options"]), ClientSideHandlers = serializer.ConvertToType<MarkerClientSideHandlers>(dictionary["ClientsideHandlers"]) };
        }

        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            GoogleMarker marker = (GoogleMarker)obj;
            return new Dictionary<string, object> { { "ID", marker.ID }, { "Point", marker.Point }, { "MarkerText", marker.MarkerText }, { "Options", marker.Options }, { "ClientsideHandlers", marker.ClientSideHandlers } };
        }

        public override IEnumerable<Type> SupportedTypes
        {
            get
            {
                // GoogleMarker is the only type this converter handles.
                return types;
            }
        }
    }
}
