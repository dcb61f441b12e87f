using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Tellelin.Map.CustomMaps
{
    /// <summary>
    /// The copyrights of a tile layer, rendered as a client-side GCopyrightCollection held in a
    /// variable named by ID.
    /// </summary>
    [Serializable, ParseChildren(true), PersistChildren(false)]
    public class GoogleCopyrightCollection : IXmlSerializable
    {
        private string strID = "copyrights";
        private List<GoogleCopyright> lstCopyrights = new List<GoogleCopyright>();

        public GoogleCopyrightCollection()
        {
        }

        /// <summary>
        /// The name of the client-side variable.
        /// </summary>
        [PersistenceMode(PersistenceMode.Attribute)]
        public string ID
        {
            get { return strID; }
            set { strID = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<GoogleCopyright> Copyrights
        {
            get { return lstCopyrights; }
            set { lstCopyrights = value; }
        }

        /// <summary>
        /// Script that creates the collection and adds each copyright to it.
        /// </summary>
        public string RenderString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("var {0} = new GCopyrightCollection(''); ", strID);
            foreach (GoogleCopyright c in lstCopyrights)
                sb.AppendFormat("{0}.addCopyright(new {1}); ", strID, c.ToString().TrimEnd(' ', ';'));
            return sb.ToString();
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
                if (reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement)
                {
                    if (reader.Name == "ID")
                    {
                        strID = reader.ReadElementContentAsString();
                        continue;
                    }
                    if (reader.Name == "GoogleCopyright")
                    {
                        lstCopyrights.Add((GoogleCopyright)new XmlSerializer(typeof(GoogleCopyright)).Deserialize(reader.ReadSubtree()));
                        continue;
                    }
                }
                reader.Read();
            }
            reader.Close();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Type", GetType().AssemblyQualifiedName);
            writer.WriteElementString("ID", strID);
            foreach (GoogleCopyright c in lstCopyrights)
                new XmlSerializer(typeof(GoogleCopyright)).Serialize(writer, c);
        }

        #endregion
    }
}
