/*
 * Contract for standardizers: one overload returns a standardized copy of a StreetAddress, the
 * other rewrites any IStreetAddressBase in place, and AddressFormatType names the applied format.
 */
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.Interfaces
{
    public interface IAddressStandardizer
    {
        AddressFormatType AddressFormatType { get; set; }

        StreetAddress StandardizeStreetAddress(StreetAddress streetAddress);
        void StandardizeStreetAddress(IStreetAddressBase output);
    }
}
