namespace Tellelin.Map
{
	#region using

	using Tellelin.Map.Json;
	using Tellelin.Map.Json.Converters;
	using Tellelin.Map.Accessories;

	#endregion

    /// <summary>
    /// Represents a link of a Google Streetview result
    /// </summary>
    public class GoogleStreetviewLink
    {
		/// <summary>
		/// JavaScriptSerializer.ConvertToType needs this parameterless constructor.
		/// </summary>
		public GoogleStreetviewLink() { }
        /// <summary>
        /// These are public fields so the serializer can fill them by member name.
        /// </summary>
        public double Yaw;
        public string Description;
        public string PanoId;
    }
}
