namespace Tellelin.Map
{
    /// <summary>
    /// The version of the map script to load: the default one, the current one (".x") or the
    /// stable one (".s").
    /// </summary>
    public enum CodeVersion
    {
        Default = 0,
        Current,
        Stable
    }
}
