/*
 * Describes a Mercator projection by an ID and a number of zoom levels. ToString renders it as a
 * JavaScript constructor call, and the XML methods save and restore both values. Both properties
 * pass through their setters from the constructor and from ReadXml. As a result, the ID always
 * goes through MapUtils.RemoveProtectedCharacters, and the zoom count is kept at 1 or more.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Web.UI;
using Accessories = Tellelin.Map.Accessories;

namespace Tellelin.Map.CustomMaps {
    [ Serializable, PersistenceMode(PersistenceMode.InnerProperty), ParseChildren(true),PersistChildren(false)]
    public class MercatorProjection : IProjection, IXmlSerializable {
        private String strID;
        private int intZoomLevels;

        public MercatorProjection() {
        }
        /// <summary>
        /// Assigns through the setters, so a ZoomLevels of 0 or less is stored as 1.
        /// </summary>
        public MercatorProjection(String ID, int ZoomLevels) {
            this.ID = ID;
            NumZoomLevels = ZoomLevels;
        }

        public override string ToString() {
            // Example: 18 zoom levels give "GMercatorProjection(18)".
            return String.Format("GMercatorProjection({0})", NumZoomLevels.ToString());
        }
        #region IXmlSerializable Members

        XmlSchema IXmlSerializable.GetSchema() {
            return null;
        }

        /// <summary>
        /// ID and NumZoomLevels are saved and restored.
        /// Unlike the other readers, this one does not close the reader.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader) {
            while(!reader.EOF) {
                // Unlike the other readers, empty elements are not excluded here, and both values
                // are assigned through their setters, so read data is also cleaned and clamped.
                if(reader.IsStartElement() && reader.Depth == 1) {
                    if(reader.Name == "ID") {
                        ID = reader.ReadElementContentAsString();
                    } else if(reader.Name == "NumZoomLevels") {
                        NumZoomLevels = reader.ReadElementContentAsInt();
                    } else {
                        reader.Read();
                    }
                } else {
                    reader.Read();
                }
            }
        }

        void IXmlSerializable.WriteXml(XmlWriter writer) {
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
            writer.WriteElementString("ID", ID);
            // XmlConvert writes the number in invariant form, which ReadElementContentAsInt parses
            // back.
            writer.WriteElementString("NumZoomLevels", XmlConvert.ToString(NumZoomLevels));
        }

        #endregion

        [PersistenceMode(PersistenceMode.Attribute)]
        public String ID {
            get { return strID; }
            set { strID = Accessories.MapUtils.RemoveProtectedCharacters(value); }
        }
        [PersistenceMode(PersistenceMode.Attribute)]
        public int NumZoomLevels {
            get { return intZoomLevels; }
            set {
                if(value < 1) value = 1;
                intZoomLevels = value;
            }
        }
    }
}
