namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.VALRERELWebGISWebServices
{
    /// <summary>
    /// Called when an asynchronous GeocodeAddressParsed call of the proxy completes.
    /// </summary>
    public delegate void GeocodeAddressParsedCompletedEventHandler(object sender, GeocodeAddressParsedCompletedEventArgs e);

    /// <summary>
    /// Called when an asynchronous GeocodeAddressParsedAdvanced call of the proxy completes.
    /// </summary>
    public delegate void GeocodeAddressParsedAdvancedCompletedEventHandler(object sender, GeocodeAddressParsedAdvancedCompletedEventArgs e);

    /// <summary>
    /// Called when an asynchronous GeocodeAddressNonParsed call of the proxy completes.
    /// </summary>
    public delegate void GeocodeAddressNonParsedCompletedEventHandler(object sender, GeocodeAddressNonParsedCompletedEventArgs e);

    /// <summary>
    /// Called when an asynchronous GeocodeAddressNonParsedAdvanced call of the proxy completes.
    /// </summary>
    public delegate void GeocodeAddressNonParsedAdvancedCompletedEventHandler(object sender, GeocodeAddressNonParsedAdvancedCompletedEventArgs e);
}
