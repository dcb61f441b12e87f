/*
 * Extends the Street View client event data with the Street View data for a panorama.
 */
namespace Tellelin.Map {
	public class PanoramaEventArgs : StreetviewClientEventArgs {

		private GoogleStreetviewData _googleStreetviewData = null;
		public GoogleStreetviewData GoogleStreetviewData {
			get { return _googleStreetviewData; }
		}

		/// <summary>
		/// The command buffer is handed to the base class, which owns all appends.
		/// </summary>
		public PanoramaEventArgs(GoogleStreetviewClient streetviewClient, GoogleStreetviewData googleStreetviewData, System.Text.StringBuilder mapCommand) : base(streetviewClient, mapCommand) {
			_googleStreetviewData = googleStreetviewData;
		}
	}
}
