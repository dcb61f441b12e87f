/*
 * Generates the JavaScript that creates an overview-map control on the client, and saves and
 * restores the control's ID, optional size and optional position as XML. RenderString names the
 * client variable with ClientSideID, so the variable name and its ID property are the same string.
 * When Size is null, the constructor is emitted with no argument. WriteXml puts a Type attribute
 * and child elements on the wrapping element, and ReadXml picks those children out by name one
 * level below it.
 */
using System;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Tellelin.Map.Controls {
    [Serializable]
    public sealed class GoogleOverviewMapControl : GoogleControl, IXmlSerializable {

        /// <summary>
        /// Null unless set; RenderString and WriteXml both skip the size when it is null.
        /// </summary>
        private GoogleSize sizSize;

        public GoogleSize Size {
            get { return sizSize; }
            set { sizSize = value; }
        }
        public GoogleOverviewMapControl() {
        }
        public GoogleOverviewMapControl(String ID) {
            this.ID = ID;
        }

        public GoogleOverviewMapControl(String ID, GoogleControlPosition Position) {
            this.ID = ID;
            this.Position = Position;
        }

        public GoogleOverviewMapControl(String ID, GoogleSize Size) {

            this.ID = ID;
            this.Size = Size;
        }

        public GoogleOverviewMapControl(String ID, GoogleSize Size, GoogleControlPosition Position) {

            this.ID = ID;
            this.Size = Size;
            this.Position = Position;
        }

        public override string ClientSideID(GoogleMap Map) {
            // Example: a map ClientID of "map1" and an ID of "ov" give "map1ctrlov". The result is
            // used as a JavaScript variable name, so it must be a valid identifier for the
            // rendered script to run.
            return Map.ClientID + "ctrl" + ID;
        }

        public override string RenderString(GoogleMap Map) {
            if(Size != null) {
                // Size.ToString() is placed after "new", so it has to produce a constructor call
                // expression. Each snippet ends with "; " so that several control scripts can be
                // joined one after another.
                return String.Format("var {0} = new GOverviewMapControl(new {1}); {0}.ID = '{0}'; ", ClientSideID(Map),Size.ToString());
            } else {
                return String.Format("var {0} = new GOverviewMapControl(); {0}.ID = '{0}'; ", ClientSideID(Map));
            }
        }

        #region IXmlSerializable Members

        XmlSchema IXmlSerializable.GetSchema() {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader) {
            // Walks the input to EOF and acts only on non-empty start elements one level below the
            // root. Every other node is passed over with Read, so the loop always advances, and an
            // empty element such as <ID/> leaves its field unchanged.
            while(!reader.EOF) {
                if(reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement) {
                    switch(reader.Name) {
                        case "ID":
                            ID = reader.ReadElementContentAsString();
                            break;
                        case "Size":
                            // The subtree reader is scoped to the Size element, so its depth 1 is
                            // the child element inside Size, and that child's Type attribute names
                            // the concrete class.
                            XmlReader xrSize = reader.ReadSubtree();
                            while(!xrSize.EOF) {
                                if(xrSize.IsStartElement() && xrSize.Depth == 1) {
                                    // A missing Type, or one that Type.GetType cannot resolve,
                                    // gives null, and that child is skipped rather than failing.
                                    Type type = String.IsNullOrEmpty(xrSize["Type"]) ? null : Type.GetType(xrSize["Type"]);
                                    // The IsAssignableFrom check limits deserialization to
                                    // GoogleSize or a subclass, so the cast that follows cannot
                                    // fail.
                                    if(type != null && typeof(GoogleSize).IsAssignableFrom(type)) {
                                        sizSize = (GoogleSize)(new XmlSerializer(type).Deserialize(xrSize.ReadSubtree()));
                                    } else {
                                        xrSize.Read();
                                    }
                                } else {
                                    xrSize.Read();
                                }
                            }
                            break;
                        case "GoogleControlPosition":
                            // For the position, the Type attribute sits on the element itself, not
                            // on a nested child as it does for Size.
                            if(String.IsNullOrEmpty(reader["Type"])) {
                                reader.Read();
                            } else {
                                Type type = Type.GetType(reader["Type"]);
                                if(type != null && typeof(GoogleControlPosition).IsAssignableFrom(type)) {
                                    Position = (GoogleControlPosition)(new XmlSerializer(type).Deserialize(reader.ReadSubtree()));
                                } else {
                                    reader.Read();
                                }
                            }
                            break;
                        default:
                            reader.Read();
                            break;
                    }
                } else {
                    reader.Read();
                }
            }
            reader.Close();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer) {
            // The assembly-qualified name of the runtime class lets a reader rebuild the right
            // type with Type.GetType.
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
            writer.WriteElementString("ID", ID);
            if(sizSize != null) {
                writer.WriteStartElement("Size");
                new XmlSerializer(typeof(GoogleSize)).Serialize(writer, sizSize);
                writer.WriteEndElement();
            }
            if(Position != null) {
                // Position is serialized with its runtime type and is not wrapped in an element of
                // its own, unlike Size.
                new XmlSerializer(Position.GetType()).Serialize(writer, Position);
            }
        }

        #endregion
    }
}
