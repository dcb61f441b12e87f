namespace Tellelin.Map.Geocoding
{
    /// <summary>
    /// How closely a location matches the request, from unknown (0) to premise (9).
    /// </summary>
    public enum GeocodeAccuracy
    {
        Unknown = 0,
        Country = 1,
        Region = 2,
        SubRegion = 3,
        Town = 4,
        PostalCode = 5,
        Street = 6,
        Intersection = 7,
        Address = 8,
        Premise = 9
    }

    /// <summary>
    /// The status code of a geocoder or directions response.
    /// </summary>
    public enum GeocodeStatus
    {
        G_GEO_SUCCESS = 200,
        G_GEO_BAD_REQUEST = 400,
        G_GEO_SERVER_ERROR = 500,
        G_GEO_MISSING_QUERY = 601,
        G_GEO_MISSING_ADDRESS = 601,
        G_GEO_UNKNOWN_ADDRESS = 602,
        G_GEO_UNAVAILABLE_ADDRESS = 603,
        G_GEO_UNKNOWN_DIRECTIONS = 604,
        G_GEO_BAD_KEY = 610,
        G_GEO_TOO_MANY_QUERIES = 620
    }

    /// <summary>
    /// The kind of request a response answers (its name, in any case, in the response's status).
    /// </summary>
    public enum RequestType
    {
        Geocode,
        Directions
    }
}
