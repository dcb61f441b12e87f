/*
 * Turns an address format enum value into a new standardizer for that format. Callers get the
 * object through the IAddressStandardizer interface, so they don't depend on the concrete class,
 * and each call builds a separate instance.
 */
using System;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardization.Implementations.Databases;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardization.Implementations.USPSPublication28;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardization.AddressStandardizers.Implementations.USCensusTiger.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardization.AddressStandardizers.Implementations.LACounty;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardization.Implementations
{
    public class AddressStandardizerFactory
    {
        /// <summary>
        /// Static, so callers use it without creating the factory; each call builds a new
        /// standardizer rather than sharing one.
        /// </summary>
        public static IAddressStandardizer GetAddressStandardizer(AddressFormatType addressFormatType)
        {
            // The null is only a starting value: each case below replaces it, and the default
            // throws.
            IAddressStandardizer addressStandardizer = null;

            // For example, passing LACounty gives a new LACountyAddressStandardizer.
            switch (addressFormatType)
            {
                case AddressFormatType.USCensusTiger:
                    addressStandardizer = new USCensusTigerAddressStandardizer();
                    break;
                case AddressFormatType.USPostalService:
                    addressStandardizer = new USPSPublication28AddressStandardizer();
                    break;
                case AddressFormatType.LACounty:
                    addressStandardizer = new LACountyAddressStandardizer();
                    break;
                case AddressFormatType.forDatabase:
                    addressStandardizer = new DatabaseAddressStandardizer();
                    break;
                default:
                    // Values outside the four handled cases, including undefined integers cast to
                    // the enum, end here; the message carries the value so the caller sees which
                    // format was asked for.
                    throw new Exception("Unexpected or unimplemented addressFormatType: " + addressFormatType);
            }

            // Only a path that went through one of the four cases reaches this line, so the result
            // is never null.
            return addressStandardizer;
        }
    }
}
