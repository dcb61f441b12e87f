/*
 * Renders a street view overlay as a single client-side constructor call and keeps only an ID in
 * XML. The overlay has no geometry, so the bounds and export members inherited from GoogleOverlay
 * return empty bounds or empty strings.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Web.UI;
using Tellelin.Map.Accessories;
using Tellelin.Map.CustomMaps;

namespace Tellelin.Map
{
    [Serializable()]
    [PersistChildren(false)]
    [PersistenceMode(PersistenceMode.Attribute)]
    public class GoogleStreetviewOverlay : GoogleOverlay
    {
        public override string RenderString(GoogleMap Map)
        {
            // The client ID fills all three placeholders: it names the declared variable and is
            // stored as that object's ID property. For map1 and ID sv the output begins var
            // map1streetviewsv = new GStreetviewOverlay();.
            return string.Format("var {0} = new GStreetviewOverlay(); {0}.ID = \"{0}\"; ", ClientSideID(Map));
        }

        public override string ClientSideID(GoogleMap Map)
        {
            // The ID is used with protected characters removed, and the result also serves as the
            // script variable name in RenderString.
            return Map.ClientID + "streetview" + MapUtils.RemoveProtectedCharacters(this.ID);
        }

        #region Ignored Abstract Members
        public override GoogleBounds Bounds
        {
            // Callers that combine overlay bounds receive empty bounds for this overlay.
            get { return GoogleBounds.EmptyBounds(); }
        }

        public override string ToKML(string Name, bool StandAlone)
        {
            return string.Empty;
        }

        public override string ToLineString2D(string Name, string seperator)
        {
            return string.Empty;
        }

        public override string ToWKT2D(string Name, bool GeographyCoordinates)
        {
            return string.Empty;
        }

        public override string EndPointsLineString(string Name, string seperator)
        {
            return string.Empty;
        }
        public override string ToWKT2DReversed(string Name, bool GeographyCoordinates)
        {
            return string.Empty;
        }

        public override string EndPointsWKT(string Name, string seperator)
        {
            return string.Empty;
        }


        #endregion

        #region Serialization
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            while (!reader.EOF)
            {
                // Only a non-empty ID element at depth 1 is read; every other node is stepped
                // over.
                if (reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement)
                {
                    switch (reader.Name)
                    {
                        case "ID":
                            this.ID = reader.ReadElementContentAsString();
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
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            // Writes the concrete type name as an attribute and the ID as the only element.
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
            writer.WriteElementString("ID", this.ID);
        }
        #endregion
    }
}
