namespace Tellelin.Map
{
    /// <summary>
    /// The code of a street view lookup's result.
    /// </summary>
    public enum ReturnValues
    {
        SUCCESS = 200,
        SERVER_ERROR = 500,
        NO_NEARBY_PANO = 600
    }
}
