using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsers.AddressParsers.Interfaces
{
    /// <summary>
    /// Parses address text into a StreetAddress: the Parse forms fill or return an address from one
    /// piece of text, the Parse... forms read the named parts.
    /// </summary>
    public interface IAddressParser
    {
        double Version { get; }

        void Parse(IStreetAddressBase output, string inputString, IStreetAddressBase knownInformation, object[] options);
        StreetAddress Parse(string inputString);
        StreetAddress Parse(string inputString, object[] options);
        StreetAddress Parse(string inputString, IStreetAddressBase knownInformation);
        StreetAddress Parse(string inputString, IStreetAddressBase knownInformation, object[] options);
        void Parse(IStreetAddressBase output, string inputString);
        void Parse(IStreetAddressBase output, string inputString, object[] options);
        void Parse(IStreetAddressBase output, string inputString, IStreetAddressBase knownInformation);

        StreetAddress ParseStreetAddress(string streetAddress);
        StreetAddress ParseStreetAddress(string streetAddress, string city, string state, string zip);
        StreetAddress ParseStreetAddressCityState(string address, string cityState);
        StreetAddress ParseCityState(string cityState);
        StreetAddress ParseCityStateZip(string cityStateZip);
        StreetAddress ParseCityStateZip(string cityStateZip, bool shouldIgnoreParentheticalText);
        StreetAddress ParseCity(string city);
        StreetAddress ParseZip(string zip);
        StreetAddress ParseState(string state);
    }
}
