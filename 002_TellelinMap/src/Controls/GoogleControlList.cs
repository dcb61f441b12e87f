using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Tellelin.Map.Controls
{
    /// <summary>
    /// The controls of a map, stored as XML in the map's hidden field.
    /// </summary>
    [Serializable, ParseChildren(typeof(GoogleControl)), PersistChildren(false)]
    public class GoogleControlList : List<GoogleControl>, IXmlSerializable
    {
        private bool boolStateChanged;

        /// <summary>
        /// Set when the server changed the controls, so the callback result sends them back.
        /// </summary>
        public bool StateChanged
        {
            get { return boolStateChanged; }
            set { boolStateChanged = value; }
        }

        #region IXmlSerializable Members

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            while (!reader.EOF)
            {
                if (reader.IsStartElement() && reader.Depth == 1 && !string.IsNullOrEmpty(reader["Type"]))
                {
                    Type type = Type.GetType(reader["Type"]);
                    if (type != null && typeof(GoogleControl).IsAssignableFrom(type))
                    {
                        this.Add((GoogleControl)new XmlSerializer(type).Deserialize(reader.ReadSubtree()));
                        continue;
                    }
                }
                reader.Read();
            }
            reader.Close();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            foreach (GoogleControl c in this)
                new XmlSerializer(c.GetType()).Serialize(writer, c);
        }

        #endregion
    }
}
