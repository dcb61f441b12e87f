namespace Tellelin.Map.Controls
{
    /// <summary>
    /// The corner of the map a control is placed from (named as the client-side constants).
    /// </summary>
    public enum GoogleControlAnchor
    {
        G_ANCHOR_TOP_RIGHT,
        G_ANCHOR_TOP_LEFT,
        G_ANCHOR_BOTTOM_RIGHT,
        G_ANCHOR_BOTTOM_LEFT
    }
}
