/*
 * Event data for an overlay, carrying its ID and an info string together with the map and the
 * script command builder passed to MapEventArgs.
 */
using Tellelin.Map;
using System.Text;

namespace Tellelin.Map {
	public class OverlayInfoEventArgs : MapEventArgs {
		private string strID;

		public string OverlayID {
			get {
				return strID;
			}
		}

		public string OverlayInfo {
			get {
				return strInfo;
			}
		}
		private string strInfo=string.Empty;
		public OverlayInfoEventArgs(GoogleMap map, string id, string info, StringBuilder mapCommand)
			:
				base(map, mapCommand) {
			strID=id;
			strInfo=info;
		}
	}
}
