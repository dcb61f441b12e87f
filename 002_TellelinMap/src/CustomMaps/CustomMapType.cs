/*
 * Describes a custom map type made of tile layers, a projection and options, turns it into client
 * script that builds a GMapType, and round-trips it through XML. RenderString first emits each
 * layer's own script, then a constructor call listing the layers' client IDs, so every layer
 * variable is defined before the map type refers to it. ReadXml and WriteXml form a pair: each
 * nested object is written by an XmlSerializer for its runtime type, tagged with an
 * assembly-qualified Type attribute, and read back by resolving that attribute. ResolveType is the
 * shared check that a named type derives from the expected base.
 */
using System;
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Collections.Generic;

namespace Tellelin.Map.CustomMaps
{
	[Serializable, PersistenceMode(PersistenceMode.Attribute), PersistChildren(false),ParseChildren(typeof(IProjection))]
	public class CustomMapType : GoogleMapType,IXmlSerializable
	{
		string strName;
		/// <summary>
		/// Starts empty; ReadXml appends to this list without clearing it, so loading into an
		/// instance that already has layers keeps the old ones.
		/// </summary>
		List<GoogleTileLayer> lstLayers=new List<GoogleTileLayer>();
		/// <summary>
		/// Defaults to a Mercator projection; RenderString treats MercatorProjection specially and
		/// does not emit a separate definition for it.
		/// </summary>
		IProjection projProjection = new MercatorProjection("mp",21);
		GoogleMapTypeOptions optOptions=new GoogleMapTypeOptions();
        #region Constructors
        public CustomMapType()
        {

		}
        /// <summary>
        /// Assigns through the properties rather than the fields, so the quote stripping in Name
        /// applies to constructed instances as well.
        /// </summary>
        public CustomMapType(string ID, List<GoogleTileLayer> Layers, IProjection Projection, string Name, GoogleMapTypeOptions Options)
            : this()
        {
			this.ID = ID;
			this.Layers=Layers;
			this.Projection=Projection;
			this.Name=Name;
			this.Options=Options;
        }
        #endregion
		[PersistenceMode(PersistenceMode.Attribute)]
		public override string Name
		{
			get { return strName; }
			// Single quotes are removed because RenderString places the name inside a
			// single-quoted script string literal.
			set {strName=value.Replace("'","");}
		}
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GoogleMapTypeOptions Options
		{
			get { return this.optOptions; }
			set { this.optOptions = value; }
		}
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public IProjection Projection
		{
			get { return this.projProjection; }
            set { this.projProjection = value; }

        }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<GoogleTileLayer> Layers
        {
            get { return this.lstLayers; }
            set { this.lstLayers = value; }
        }
        public override string ClientSideID(GoogleMap Map)
        {
            // Example: map ClientID "map1" and ID "sat" give "map1cmsat"; the ID is used
            // unchanged, and the result becomes a script variable name in RenderString.
            return Map.ClientID + "cm" + ID;
        }
        public override string RenderString(GoogleMap Map)
        {
            StringBuilder strb = new StringBuilder();
            foreach (GoogleTileLayer l in lstLayers)
            {
                strb.Append(l.RenderString(Map));
            }
            // Only non-Mercator projections emit their definition ahead of the constructor call; a
            // Mercator projection contributes just its ToString text after new.
            if (!(Projection is MercatorProjection))
            {
                strb.Append(Projection.ToString());
            }
            strb.Append(string.Format("{0} = new GMapType([", this.ClientSideID(Map)));
            // Joins the layer client IDs with commas and no trailing separator: layers "a" and "b"
            // yield "[a, b]", and no layers yield an empty array.
            for (int i = 0; i < lstLayers.Count; i++)
            {
                strb.Append(lstLayers[i].ClientSideID(Map));
                if (i != lstLayers.Count - 1) strb.Append(", ");
            }
            // In the emitted script the arguments run layers, new projection, quoted name,
            // options, even though the format indexes are numbered in another order.
            strb.Append(string.Format("], new {2}, '{0}', {1}); ", Name, Options.ToString(), Projection.ToString()));
            return strb.ToString();
        }
		/// <summary>
		/// Returns null when the name cannot be resolved, and throws InvalidOperationException when
		/// it resolves to a type that does not derive from baseType.
		/// </summary>
		private static Type ResolveType(string typeName, Type baseType)
		{
			Type type = Type.GetType(typeName);
			if (type != null && !baseType.IsAssignableFrom(type))
				throw new InvalidOperationException(string.Format("Type {0} is not a {1}.", typeName, baseType.Name));
			return type;
		}
		#region IXmlSerializable Members

        /// <summary>
        /// Returns null, as the IXmlSerializable contract expects; no schema is supplied.
        /// </summary>
        System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
        {
			return null;
        }

        void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
			while (!reader.EOF)
			{
				// Only non-empty start elements at depth one, the direct children of the root
				// element, are dispatched; everything else is stepped over with Read so the loop
				// keeps advancing toward EOF.
				if(reader.IsStartElement() && reader.Depth==1 && !reader.IsEmptyElement)
				{
					switch(reader.Name)
					{
						case "ID" :
							// ReadElementContentAsString consumes the whole element including its
							// end tag, so no extra Read is needed after it.
							ID = reader.ReadElementContentAsString();
							break;
						case "Name" :
							// Assigned through Name, so quotes are stripped on load as well.
							this.Name = reader.ReadElementContentAsString();
							break;
						case "GoogleMapTypeOptions" :
							// Without a Type attribute the element is skipped and the options
							// already held remain.
							if(!string.IsNullOrEmpty(reader["Type"]))
							{
								Type type=ResolveType(reader["Type"],typeof(GoogleMapTypeOptions));
								// ReadSubtree confines the nested serializer to this one element.
								this.optOptions = (GoogleMapTypeOptions)(new XmlSerializer(type).Deserialize(reader.ReadSubtree()));
							}
							else reader.Read();
							break;
						case "MercatorProjection" :
							if(!string.IsNullOrEmpty(reader["Type"]))
							{
								Type type=ResolveType(reader["Type"],typeof(MercatorProjection));
								// Another projection type is written under its own class's element
								// name and is read back by its Type attribute below.
								this.projProjection = (MercatorProjection)(new XmlSerializer(type).Deserialize(reader.ReadSubtree()));
							}
							else reader.Read();
							break;
						case "Layers" :
							// Children of Layers sit at depth one inside the subtree reader; each
							// one with a Type attribute becomes a layer of that type, and the rest
							// are skipped.
							XmlReader layerReader = reader.ReadSubtree();
							while(!layerReader.EOF)
							{
								if(layerReader.IsStartElement() && layerReader.Depth==1)
								{
									if(!string.IsNullOrEmpty(layerReader["Type"]))
									{
										Type layerType=ResolveType(layerReader["Type"],typeof(GoogleTileLayer));
										lstLayers.Add((GoogleTileLayer)(new XmlSerializer(layerType).Deserialize(layerReader.ReadSubtree())));
									}
									else layerReader.Read();
								}
								else layerReader.Read();
							}
							// Closing the subtree reader leaves the outer reader on the Layers end
							// tag, which the outer loop then reads past.
							layerReader.Close();
							break;
                        default:
							// An unrecognised element is checked for a Type attribute naming an
							// IProjection implementation; unlike ResolveType, an unresolvable or
							// unrelated type is simply skipped rather than rejected.
							Type projectionType=string.IsNullOrEmpty(reader["Type"]) ? null : Type.GetType(reader["Type"]);
							if(projectionType!=null && typeof(IProjection).IsAssignableFrom(projectionType))
								this.projProjection = (IProjection)(new XmlSerializer(projectionType).Deserialize(reader.ReadSubtree()));
							else reader.Read();
							break;
					}
				}
				else
					reader.Read();
			}
			reader.Close();
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			// The concrete class is recorded as an attribute of the current element, the same form
			// the read side resolves for nested objects.
			writer.WriteAttributeString("Type",this.GetType().AssemblyQualifiedName);
			// Empty ID and Name are omitted; on read their absence leaves the properties
			// unchanged.
			if(!string.IsNullOrEmpty(ID))
				writer.WriteElementString("ID",this.ID);
			if(!string.IsNullOrEmpty(strName))
				writer.WriteElementString("Name",this.strName);
			// Options and projection take element names chosen by XmlSerializer for their runtime
			// types, which ReadXml matches by name or, for other projections, by Type attribute.
			new XmlSerializer(this.optOptions.GetType()).Serialize(writer,this.optOptions);
			new XmlSerializer(this.projProjection.GetType()).Serialize(writer,this.projProjection);
			// The Layers container is written even when the list is empty, so the read side always
			// finds it.
			writer.WriteStartElement("Layers");
			for(int i = 0; i < lstLayers.Count;i++)
			{
				new XmlSerializer(lstLayers[i].GetType()).Serialize(writer,lstLayers[i]);
			}
			writer.WriteEndElement();
		}
		#endregion
	}
}
