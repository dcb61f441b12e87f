namespace VALREREL.ZenneLor.Common.Addresses
{
    /// <summary>
    /// The form an address's parts are written in, or the layout a source expects them in.
    /// USPS and USPS_PUB_28_TYPE_1 are other names callers use for USPostalService (USPS
    /// Publication 28); ToString gives USPostalService for all three.
    /// </summary>
    public enum AddressFormatType
    {
        None,
        USA,
        NoCommas,
        USPostalService,
        USPS = USPostalService,
        USPS_PUB_28_TYPE_1 = USPostalService,
        USPS_PUB_28_TYPE_2,
        MIX,
        USCensusTiger,
        LACounty,
        forDatabase,
        AddressOnly,
        AddressLastLine,
        StreetCommaCityCommaState,
        lastline,
    }
}
