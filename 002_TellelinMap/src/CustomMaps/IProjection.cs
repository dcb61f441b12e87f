namespace Tellelin.Map.CustomMaps
{
    /// <summary>
    /// A map projection of a custom map type; its ToString gives the body of the client-side
    /// constructor.
    /// </summary>
    public interface IProjection
    {
    }
}
