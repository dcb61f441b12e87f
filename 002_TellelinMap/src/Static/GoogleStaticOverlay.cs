/*
 * Base for static-map overlays. Subclasses supply RenderString and the XML read and write, while
 * this class keeps an ID and uses it for ToString and equality.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using Tellelin.Map.CustomMaps;
using Tellelin.Map.Accessories;
using System.Xml;

namespace Tellelin.Map.Static
{
    [Serializable()]
    public abstract class GoogleStaticOverlay : IXmlSerializable
    {
        string strID = string.Empty;

        public string ID
        {
            get
            {
                // The ID is stored with protected characters removed and returned with them
                // restored; an empty stored ID comes back as an empty string.
                if (!string.IsNullOrEmpty(strID))
                    return Tellelin.Map.Accessories.MapUtils.ReturnProtectedCharacters(strID);
                else return string.Empty;
            }
            set { strID = Tellelin.Map.Accessories.MapUtils.RemoveProtectedCharacters(value); }
        }

        public override string ToString()
        {
            return this.ID;
        }

        /// <summary>
        /// An overload, not an override of Object.Equals, so it applies only where the static type
        /// is GoogleStaticOverlay. Two overlays with the same ID are equal whatever their subclass.
        /// </summary>
        public bool Equals(GoogleStaticOverlay other)
        {
            return this.ID == other.ID;
        }

        public abstract string RenderString();

        #region IXmlSerializable Members

        public virtual System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public abstract void ReadXml(XmlReader reader);

        public abstract void WriteXml(XmlWriter writer);
        #endregion
    }
}
