namespace VALREREL.ZenneLor.Geocoding.Core.OutputData
{
    /// <summary>
    /// The outcome of a geocode as a number, as the services report it.
    /// </summary>
    public enum QueryStatusCodes
    {
        Unknown = 0,
        MATCH = 200,
        NO_MATCH = 404,
        ERROR = 500,
    }
}
