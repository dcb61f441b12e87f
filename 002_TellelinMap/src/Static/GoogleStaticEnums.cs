namespace Tellelin.Map.Static
{
    /// <summary>
    /// The size of a static map marker; the name, lowercased, goes into the marker's descriptor.
    /// Normal (0) writes no size.
    /// </summary>
    public enum GoogleStaticMarkerSize
    {
        Normal = 0,
        Mid,
        Small,
        Tiny
    }

    /// <summary>
    /// The image format of a static map; the name, lowercased, goes into the URL's format.
    /// </summary>
    public enum GoogleImageType : byte
    {
        Gif = 0,
        Jpg,
        Png8,
        Png32
    }

    /// <summary>
    /// The map type of a static map; the name, lowercased, goes into the URL's maptype.
    /// </summary>
    public enum GoogleStaticMapType : byte
    {
        Roadmap = 0,
        Mobile,
        Satellite,
        Terrain,
        Hybrid
    }
}
