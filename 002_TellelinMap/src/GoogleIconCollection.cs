/*
 * Keeps an ordered list of GoogleIcon objects identified by their ID, raising IconAdded and
 * IconRemoved and setting the StateChanged flag as the list is changed through its public methods.
 * Add keeps IDs unique by replacing any icon with the same ID, while ID lookups scan the list in
 * order and use the first match. Serialize and DeSerialize turn the collection into Base64-encoded
 * UTF-8 XML and back, and XmlSerializer routes both directions through the IXmlSerializable
 * members at the end. Each icon is written under its runtime type and rebuilt from a Type
 * attribute.
 */
namespace Tellelin.Map
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Web.UI;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    [Serializable, ParseChildren(typeof(GoogleIcon)), PersistChildren(false)]
    public sealed class GoogleIconCollection : IEnumerable<GoogleIcon>, IEnumerable, IXmlSerializable
    {
        private List<GoogleIcon> lstIcons = new List<GoogleIcon>();
        private bool boolStateChanged;

        internal List<GoogleIcon> Items
        {
            get
            {
                return this.lstIcons;
            }
            set
            {
                this.lstIcons = value;
            }
        }

        public GoogleIconCollection()
        {
        }

        public int Count
        {
            get
            {
                return this.lstIcons.Count;
            }
        }

        public bool StateChanged
        {
            get
            {
                return this.boolStateChanged;
            }
            set
            {
                this.boolStateChanged = value;
            }
        }

        public event IconCollectionHandler IconAdded;

        public event IconCollectionHandler IconRemoved;

        public void Add(GoogleIcon Icon)
        {
            if (!string.IsNullOrEmpty(Icon.ID))
            {
                if (!this.Exists(Icon.ID))
                {
                    this.lstIcons.Add(Icon);
                    // The flag stays set until a caller resets it through StateChanged.
                    this.boolStateChanged = true;
                    if (this.IconAdded != null)
                    {
                        this.IconAdded(Icon);
                    }
                }
                else
                {
                    // A duplicate ID is replaced by removing the old icon and adding the new one,
                    // so it moves to the end and both events fire. For example, [a, b, c] plus a
                    // new b becomes [a, c, b].
                    this.Remove(Icon.ID);
                    this.Add(Icon);
                }
            }
            else
            {
                // A null or empty ID is rejected before the list or any event is touched.
                throw new Exception("Icon must have an ID to be added to the collection.");
            }
        }

        public void Remove(GoogleIcon Icon)
        {
            this.Remove(Icon.ID);
        }

        public void Remove(string ID)
        {
            for (int i = 0; i < this.lstIcons.Count; i++)
            {
                // Only the first icon with a matching ID is removed, and an unknown ID leaves the
                // list and flag unchanged.
                if (this.lstIcons[i].ID == ID)
                {
                    this.RemoveAt(i);
                    return;
                }
            }
        }

        public void RemoveAt(int Index)
        {
            // The icon is read before removal so IconRemoved receives it. A bad index throws here,
            // before the list or flag changes.
            GoogleIcon arg = this[Index];
            this.lstIcons.RemoveAt(Index);
            this.StateChanged = true;
            if (this.IconRemoved != null)
            {
                this.IconRemoved(arg);
            }
        }

        public void Insert(int Index, GoogleIcon Icon)
        {
            this.lstIcons.Insert(Index, Icon);
            this.StateChanged = true;
            if (this.IconAdded != null)
            {
                this.IconAdded(Icon);
            }
        }

        public void Clear()
        {
            // Clear raises no IconRemoved event for the icons it drops.
            this.lstIcons.Clear();
            this.StateChanged = true;
        }

        public GoogleIcon Find(Predicate<GoogleIcon> Match)
        {
            return this.lstIcons.Find(Match);
        }

        public List<GoogleIcon> FindAll(Predicate<GoogleIcon> Match)
        {
            return this.lstIcons.FindAll(Match);
        }

        public GoogleIcon this[int Index]
        {
            get
            {
                return this.lstIcons[Index];
            }
        }

        public GoogleIcon this[string ID]
        {
            get
            {
                for (int i = 0; i < this.lstIcons.Count; i++)
                {
                    if (ID == this.lstIcons[i].ID)
                    {
                        return this[i];
                    }
                }
                // An unknown ID gives null rather than an exception.
                return null;
            }
        }

        public bool Exists(string ID)
        {
            for (int i = 0; i < this.lstIcons.Count; i++)
            {
                if (ID == this.lstIcons[i].ID)
                {
                    return true;
                }
            }
            return false;
        }

        internal string Serialize()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(GoogleIconCollection));
            StringWriter writer = new StringWriter(CultureInfo.InvariantCulture);
            serializer.Serialize(writer, this);
            // The XML passes through Base64 so it becomes a single plain-text string.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(writer.ToString()));
        }

        /// <summary>
        /// Returns a new collection built from the string and leaves this instance unchanged.
        /// </summary>
        internal GoogleIconCollection DeSerialize(string Icons)
        {
            string xml = Encoding.UTF8.GetString(Convert.FromBase64String(Icons));
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are refused and no resolver is set, so the text cannot pull in external
            // resources while it is parsed.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
            {
                // The reader is moved to the root element so ReadSubtree covers the whole
                // document.
                reader.MoveToContent();
                return (GoogleIconCollection) new XmlSerializer(typeof(GoogleIconCollection)).Deserialize(reader.ReadSubtree());
            }
        }

        IEnumerator<GoogleIcon> IEnumerable<GoogleIcon>.GetEnumerator()
        {
            return this.lstIcons.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.lstIcons.GetEnumerator();
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            while (!reader.EOF)
            {
                // Only direct children of the root element are considered as icons.
                if (reader.IsStartElement() && (reader.Depth == 1))
                {
                    if (!reader.IsEmptyElement && !string.IsNullOrEmpty(reader["Type"]))
                    {
                        // The Type attribute must name a type that Type.GetType can resolve and
                        // that derives from GoogleIcon. Empty elements and elements with a missing
                        // or unusable Type are skipped.
                        Type type = Type.GetType(reader["Type"]);
                        if ((type != null) && typeof(GoogleIcon).IsAssignableFrom(type))
                        {
                            // Icons are appended directly, so neither event fires and StateChanged
                            // is not set.
                            this.lstIcons.Add((GoogleIcon) new XmlSerializer(type).Deserialize(reader.ReadSubtree()));
                            // The subtree read has already moved the reader forward, so the extra
                            // Read below is skipped.
                            continue;
                        }
                    }
                }
                reader.Read();
            }
            // The reader is closed when the loop ends.
            reader.Close();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            foreach (GoogleIcon icon in this.lstIcons)
            {
                // Each icon's runtime type is used, which lets derived icon types keep their own
                // fields in the XML.
                new XmlSerializer(icon.GetType()).Serialize(writer, icon);
            }
        }
    }
}
