using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Web.UI;

namespace Tellelin.Map
{
	/// <summary>
	/// This class represents an overlay object that has not yet been defined.
	/// </summary>
	public class UndefinedOverlay : GoogleOverlay
	{
		/// <summary>
		/// The only way to make one is with just an ID. It renders nothing, so only its ID can be
		/// referred to from client script.
		/// </summary>
		internal UndefinedOverlay(string ID)
		{
			this.ID = ID;
		}

		/// <summary>
		/// Returns an empty string.
		/// </summary>
		public override string RenderString(GoogleMap Map)
		{
            return String.Empty;
		}

		/// <summary>
		/// Returns the ID of the overlay.
		/// </summary>
		public override string ClientSideID(GoogleMap Map)
		{
			// The ID is returned unchanged so client script can name the overlay before its real
			// definition exists.
			return this.ID;
		}

        /// <summary>
        /// Throws an exception.  Not implemented.
        /// </summary>
        public override GoogleBounds Bounds
        {
            get
            {
                // Any caller that asks an undefined overlay for its bounds gets an exception, so
                // callers must check the type first.
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Returns an empy string. Not Implemented.
        /// </summary>
        public override string ToKML(string Name, bool StandAlone)
        {
            return String.Empty;
        }

        /// <summary>
        /// Returns an empy string. Not Implemented.
        /// </summary>
        public override string ToLineString2D(string Name, string seperator)
        {
            return String.Empty;
        }

        /// <summary>
        /// Returns an empy string.  Not implemented
        /// </summary>
        public override string ToWKT2D(string Name, bool GeographyCoordinates)
        {
            return String.Empty;
        }

        /// <summary>
        /// Returns an empy string.  Not implemented.
        /// </summary>
        public override string ToWKT2DReversed(string Name, bool GeographyCoordinates)
        {
            return String.Empty;
        }

        /// <summary>
        /// Returns an empty string.  Not implemented.
        /// </summary>
        public override string EndPointsLineString(string Name, string seperator)
        {
            return String.Empty;
        }

        /// <summary>
        /// Returns an empty string.  Not implemented.
        /// </summary>
        public override string EndPointsWKT(string Name, string seperator)
        {
            return String.Empty;
        }

        /// <summary>
        /// Reading and writing XML do nothing, so an undefined overlay keeps no state across
        /// serialization.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
        }

        public override void WriteXml(XmlWriter writer)
        {
        }
	}
}
