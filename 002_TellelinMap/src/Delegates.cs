namespace Tellelin.Map
{
    public delegate void LoadHandler(object sender, BoundsEventArgs e);
    public delegate void ClickHandler(object sender, CoordinatesEventArgs e);
    public delegate void MoveStartHandler(object sender, CoordinatesEventArgs e);
    public delegate void MoveEndHandler(object sender, BoundsEventArgs e);
    public delegate void ZoomChangedHandler(object sender, ZoomEventArgs e);
    public delegate void RightClickHandler(object sender, PixelEventArgs e);
    public delegate void MapHandler(object sender, MapEventArgs e);
    public delegate void OverlayClickHandler(object sender, OverlayEventArgs e);
    public delegate void OverlayAddedHandler(object sender, OverlayInfoEventArgs e);
    public delegate void OverlayRemovedHandler(object sender, OverlayInfoEventArgs e);
    public delegate void MarkerDragEndHandler(object sender, MarkerDraggedEventArgs e);
    public delegate void SubmitHandler(string argument);
    public delegate void DataChangedHandler();
    /// <summary>
    /// Handles a callback sent by script from CreateMapCallback; what the handler puts in result
    /// is sent back to the client.
    /// </summary>
    public delegate void ExternalCallbackHandler(string argument, ref string result);
    public delegate void StreetviewHandler(object sender, PanoramaEventArgs e);
    public delegate void YawChangedHandler(object sender, YawEventArgs e);
    public delegate void IconCollectionHandler(GoogleIcon icon);
    /// <summary>
    /// Returns the script a sidebar row runs for the overlay.
    /// </summary>
    public delegate string SidebarHandler(GoogleOverlay overlay);
}
