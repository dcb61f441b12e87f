namespace Tellelin.Map
{
	#region using

	using System.Text;

	#endregion

	/// <summary>
	/// Argument for overlay related events
	/// </summary>
	public class OverlayEventArgs : MapEventArgs
	{
		/// <summary>
		/// The overlay is set once in the constructor and exposed read-only.
		/// </summary>
		private GoogleOverlay govCurrent;

		/// <summary>
		/// The affected overlay
		/// </summary>
		public GoogleOverlay Overlay
		{
			get { return govCurrent; }
		}

		public OverlayEventArgs(GoogleMap map, GoogleOverlay overlay, StringBuilder mapCommand)
			: base(map, mapCommand)
		{
			govCurrent = overlay;
		}
	}
}
