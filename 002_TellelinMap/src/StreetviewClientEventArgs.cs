/*
 * Event data that lets handlers append script text to a StringBuilder owned by the code raising
 * the event.
 */
namespace Tellelin.Map {
	public class StreetviewClientEventArgs : System.EventArgs {

		private System.Text.StringBuilder strCmd = null;
		private GoogleStreetviewClient gStreetviewClient = null;

		/// <summary>
		/// Write-only; each assignment appends to the shared buffer instead of replacing it, and a
		/// null buffer throws.
		/// </summary>
		public string MapCommand {
			set {
				strCmd.Append(value);
			}
		}


		public GoogleStreetviewClient StreetviewClient {
			get { return gStreetviewClient; }
		}

		public StreetviewClientEventArgs(GoogleStreetviewClient streetviewClient, System.Text.StringBuilder mapCommand) :base() {
			strCmd = mapCommand;
			gStreetviewClient = streetviewClient;
		}
	}
}
