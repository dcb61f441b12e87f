using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Xml;
using System.Xml.Serialization;
using Tellelin.Map.Json.Converters;

namespace Tellelin.Map.Accessories
{
    /// <summary>
    /// Helpers shared by the map controls: the culture numbers are written in, the state stored
    /// in hidden fields, the JSON serializer, polyline encoding, colours and client-side names.
    /// </summary>
    public static class MapUtils
    {
        private static string strKey = string.Empty;

        /// <summary>
        /// The culture every number sent to the client or read from it is written in ('.' for
        /// decimals; its language, "en", is the map's default language).
        /// </summary>
        public static readonly CultureInfo GoogleCulture = CultureInfo.GetCultureInfo("en-US");

        /// <summary>
        /// A pattern matching HTML tags, to strip them from texts.
        /// </summary>
        public static readonly string tags = "<[^>]*>";

        /// <summary>
        /// The map API key last set on a map, used by maps that have none of their own.
        /// </summary>
        public static string GoogleKey
        {
            get { return strKey; }
            set { strKey = value; }
        }

        /// <summary>
        /// A JSON serializer that knows the map's types (all the converters are registered).
        /// </summary>
        public static JavaScriptSerializer JsonSerializer
        {
            get
            {
                JavaScriptSerializer js = new JavaScriptSerializer();
                js.RegisterConverters(new JavaScriptConverter[] {
                    new AddressConverter(), new GoogleBoundsConverter(), new GoogleDirectionsConverter(),
                    new GoogleLatLngConverter(), new GoogleMarkerConverter(), new GoogleMarkerOptionsConverter(),
                    new GooglePointConverter(), new GooglePovConverter(), new GoogleResultConverter(),
                    new GoogleStreetviewDataConverter(), new GoogleStreetviewLinkConverter(),
                    new GoogleStreetviewLocationConverter(), new LocationConverter() });
                return js;
            }
        }

        #region State

        /// <summary>
        /// Writes an object as XML and returns it Base64-encoded, safe in a hidden field or a
        /// quoted script string. A null object gives an empty string.
        /// </summary>
        public static string Serialize(object Value, Type Type)
        {
            if (Value == null)
                return string.Empty;
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                new XmlSerializer(Type).Serialize(writer, Value);
            }
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(sb.ToString()));
        }

        /// <summary>
        /// Reads back an object written by Serialize.
        /// </summary>
        public static object DeSerialize(string Value, Type Type)
        {
            string xml = Encoding.UTF8.GetString(Convert.FromBase64String(Value));
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
            {
                reader.MoveToContent();
                return new XmlSerializer(Type).Deserialize(reader.ReadSubtree());
            }
        }

        #endregion

        #region Polyline encoding

        /// <summary>
        /// Encodes points in the map API's encoded polyline format (coordinates to 5 decimals,
        /// each a difference from the previous point).
        /// </summary>
        public static string EncodePoints(List<GoogleLatLng> Points)
        {
            StringBuilder sb = new StringBuilder();
            long lastLat = 0, lastLng = 0;
            foreach (GoogleLatLng p in Points)
            {
                long lat = (long)Math.Round(p.Latitude * 1e5, MidpointRounding.AwayFromZero);
                long lng = (long)Math.Round(p.Longitude * 1e5, MidpointRounding.AwayFromZero);
                EncodeNumber(sb, lat - lastLat);
                EncodeNumber(sb, lng - lastLng);
                lastLat = lat;
                lastLng = lng;
            }
            return sb.ToString();
        }

        private static void EncodeNumber(StringBuilder sb, long Value)
        {
            long v = Value < 0 ? ~(Value << 1) : Value << 1;
            while (v >= 0x20)
            {
                sb.Append((char)((0x20 | (v & 0x1f)) + 63));
                v >>= 5;
            }
            sb.Append((char)(v + 63));
        }

        /// <summary>
        /// Decodes a polyline in the encoded format back to its points.
        /// </summary>
        public static List<GoogleLatLng> decodeLine(string Encoded)
        {
            List<GoogleLatLng> points = new List<GoogleLatLng>();
            int index = 0;
            long lat = 0, lng = 0;
            while (index < Encoded.Length)
            {
                lat += DecodeNumber(Encoded, ref index);
                lng += DecodeNumber(Encoded, ref index);
                points.Add(new GoogleLatLng(lat / 1e5, lng / 1e5));
            }
            return points;
        }

        private static long DecodeNumber(string Encoded, ref int Index)
        {
            long result = 0;
            int shift = 0;
            int b;
            do
            {
                b = Encoded[Index++] - 63;
                result |= (long)(b & 0x1f) << shift;
                shift += 5;
            } while (b >= 0x20);
            return (result & 1) != 0 ? ~(result >> 1) : result >> 1;
        }

        #endregion

        #region Colours and names

        /// <summary>
        /// The colour as "#RRGGBB".
        /// </summary>
        public static string ColorToHex(Color Color)
        {
            return ColorToHex(Color, false);
        }

        /// <summary>
        /// The colour as "#RRGGBB", or, with its alpha, in the static map form "0xRRGGBBAA".
        /// </summary>
        public static string ColorToHex(Color Color, bool WithAlpha)
        {
            string rgb = string.Format("{0:X2}{1:X2}{2:X2}", Color.R, Color.G, Color.B);
            return WithAlpha ? "0x" + rgb + Color.A.ToString("X2") : "#" + rgb;
        }

        /// <summary>
        /// Makes a text usable in a client-side name: each character other than a letter, digit
        /// or underscore becomes "_xHHHH_" (its code in hex). ReturnProtectedCharacters undoes it.
        /// </summary>
        public static string RemoveProtectedCharacters(string Text)
        {
            if (string.IsNullOrEmpty(Text))
                return Text;
            return Regex.Replace(Text, "[^A-Za-z0-9_]|_(?=x[0-9A-F]{4}_)", delegate(Match m)
            {
                return "_x" + ((int)m.Value[0]).ToString("X4") + "_";
            });
        }

        /// <summary>
        /// Undoes RemoveProtectedCharacters.
        /// </summary>
        public static string ReturnProtectedCharacters(string Text)
        {
            if (string.IsNullOrEmpty(Text))
                return Text;
            return Regex.Replace(Text, "_x([0-9A-F]{4})_", delegate(Match m)
            {
                return ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString();
            });
        }

        #endregion

        #region Lookups

        /// <summary>
        /// Finds a control by ID anywhere below a control, or null.
        /// </summary>
        public static Control FindControlRecursive(Control Root, string ID)
        {
            if (Root == null)
                return null;
            if (Root.ID == ID)
                return Root;
            foreach (Control c in Root.Controls)
            {
                Control found = FindControlRecursive(c, ID);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The first node of the list with the name, or null.
        /// </summary>
        public static XmlNode GetNode(XmlNodeList Nodes, string Name)
        {
            foreach (XmlNode n in Nodes)
            {
                if (n.Name == Name || n.LocalName == Name)
                    return n;
            }
            return null;
        }

        #endregion
    }
}
