/*
 * Describes one marker for a static map image and renders it as the point, a comma, then size,
 * colour and letter. Setters filter input: Point ignores values for which GoogleLatLng.IsNowhere
 * returns true, MarkerColor ignores colours outside a fixed set of ten, and Letter throws for
 * anything but A to Z. ReadXml and WriteXml store all five values as text elements, and an
 * explicit conversion builds a marker from a GoogleMarker's ID and Point.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Tellelin.Map.Static
{
    [Serializable]
    [System.Web.UI.ParseChildren(true)]
    [System.Web.UI.PersistChildren(false)]
    public class GoogleStaticMarker : GoogleStaticOverlay
    {
        /// <summary>
        /// Matches one ASCII capital without ignoring case; tested on a one-character string, so
        /// only A to Z pass and a lowercase a fails.
        /// </summary>
        private static Regex rxLetter = new Regex(@"[A-Z]", RegexOptions.Compiled);
        /// <summary>
        /// The only colours MarkerColor accepts, compared by ARGB value, so Color.FromArgb(255, 0,
        /// 0) passes as red.
        /// </summary>
        private static Color[] supportedColor = new Color[] { Color.Black, Color.Brown, Color.Green, Color.Purple, Color.Yellow, 
            Color.Blue, Color.Gray, Color.Orange, Color.Red, Color.White 
        };

        public GoogleStaticMarker()
        {
        }
        public GoogleStaticMarker(string ID, GoogleLatLng Point)
        {
            this.ID = ID;
            this.Point = Point;
        }
        public GoogleStaticMarker(string ID, GoogleLatLng Point, Color MarkerColor, char Letter)
            : this(ID, Point)
        {
            this.MarkerColor = MarkerColor;
            this.Letter = Letter;
        }
        public GoogleStaticMarker(string ID, GoogleLatLng Point, Color MarkerColor, char Letter, GoogleStaticMarkerSize Size)
            : this(ID, Point, MarkerColor, Letter)
        {
            this.MarkerSize = Size;
        }

        /// <summary>
        /// Zero is the unset size; RenderString then leaves the size out and keeps the letter.
        /// </summary>
        private GoogleStaticMarkerSize sizSize;
        private GoogleLatLng gllPoint = new GoogleLatLng();
        /// <summary>
        /// Defaults are red and A, and the explicit conversion from GoogleMarker keeps them.
        /// </summary>
        private Color colColor = Color.Red;
        private char chLetter = 'A';

        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
        public GoogleLatLng Point
        {
            get
            {
                if (gllPoint == null)
                {
                    gllPoint = new GoogleLatLng();
                }
                return gllPoint;
            }
            set
            {
                // A rejected value is dropped without an error, leaving the earlier point.
                if (!GoogleLatLng.IsNowhere(value))
                {
                    gllPoint = value;
                }
            }
        }
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public Color MarkerColor
        {
            get
            {
                return colColor;
            }
            set
            {
                // An unsupported colour is ignored without an error and the current colour stays.
                if (Array.Exists<Color>(supportedColor, new Predicate<Color>(delegate(Color c) { return c.ToArgb() == value.ToArgb(); })))
                {
                    colColor = value;
                }
            }
        }
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public char Letter
        {
            get
            {
                return chLetter;
            }
            set
            {
                if (rxLetter.IsMatch(value.ToString()))
                {
                    chLetter = value;
                }
                else
                {
                    throw new ArgumentException("Only capital letters (A-Z) are accepted.", "value");
                }
            }
        }
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public GoogleStaticMarkerSize MarkerSize
        {
            get
            {
                return sizSize;
            }
            set
            {
                sizSize = value;
            }
        }

        public override string RenderString()
        {
            // For size Mid, letter B and point text P, the result is P,Mid followed by the ToHtml
            // colour text and then B. A size other than 0 or Mid drops the letter.
            return string.Format("{0},{1}{2}{3}", gllPoint.ToString("C"),
                sizSize == 0 ? string.Empty : sizSize.ToString(),
                System.Drawing.ColorTranslator.ToHtml(colColor),
                (sizSize == 0 || sizSize == GoogleStaticMarkerSize.Mid) ? chLetter.ToString() : string.Empty
                );
        }

        /// <summary>
        /// Unlike the other readers, this one does not skip empty elements. Colour is stored as an
        /// HTML colour string.
        /// </summary>
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            while (!reader.EOF)
            {
                if (reader.IsStartElement() && reader.Depth == 1)
                {
                    switch (reader.Name)
                    {
                        case "ID":
                            this.ID = reader.ReadElementContentAsString();
                            break;
                        case "Point":
                            // Point and Letter are set on the fields, so the IsNowhere and A to Z
                            // checks of their setters do not run here; char.Parse throws unless
                            // the text is exactly one character.
                            this.gllPoint = GoogleLatLng.Parse(reader.ReadElementContentAsString());
                            break;
                        case "Letter":
                            this.chLetter = char.Parse(reader.ReadElementContentAsString());
                            break;
                        case "Color":
                            // Colour goes through the property, so an unsupported one leaves the
                            // current colour.
                            this.MarkerColor = System.Drawing.ColorTranslator.FromHtml(reader.ReadElementContentAsString());
                            break;
                        case "Size":
                            // Any integer is cast to the size enum as it stands.
                            this.sizSize = (GoogleStaticMarkerSize)reader.ReadElementContentAsInt();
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
            // Every value is always written: the colour as the ToHtml text that ReadXml parses
            // with FromHtml, and the size as its integer.
            writer.WriteAttributeString("Type", GetType().AssemblyQualifiedName);
            
            writer.WriteElementString("ID", this.ID);
            writer.WriteElementString("Point", gllPoint.ToString("C"));
            writer.WriteElementString("Letter", chLetter.ToString());
            writer.WriteElementString("Color", System.Drawing.ColorTranslator.ToHtml(colColor));
            writer.WriteStartElement("Size");
            writer.WriteValue((int)sizSize);
            writer.WriteEndElement();
        }

        public static explicit operator GoogleStaticMarker(GoogleMarker Marker)
        {
            // Only ID and Point are copied, through the constructor's setters, so colour, letter
            // and size keep their defaults.
            return new GoogleStaticMarker(Marker.ID, Marker.Point);
        }
    }
}
