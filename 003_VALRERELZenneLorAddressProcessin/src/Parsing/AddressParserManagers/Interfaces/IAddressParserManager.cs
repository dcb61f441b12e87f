using VALREREL.ZenneLor.AddressProcessing.Core.Parsers.AddressParsers.Interfaces;
using VALREREL.ZenneLor.Common.Addresses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Interfaces
{
    /// <summary>
    /// Picks the parser of one parser type for a version and the address components to parse.
    /// </summary>
    public interface IAddressParserManager
    {
        double LatestVersion { get; }

        IAddressParser GetAddressParser(double version);
        IAddressParser GetAddressParser(AddressComponents addressComponents);
        IAddressParser GetAddressParser(AddressComponents addressComponents, double version);
    }
}
