/*
 * Turns an AddressParserType into a parser manager and, through that manager, into a concrete
 * parser for a requested version. Both GetAddressParser overloads first resolve the manager with
 * GetAddressParserManager and then hand the version, and in one overload the known address
 * components, to it. A type the switch rejects therefore raises an exception before any manager is
 * asked for a parser.
 */
using System;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsers.AddressParsers.Interfaces;
using VALREREL.ZenneLor.Common.Addresses;
namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories
{
    /// <summary>
    /// Maps a parser type to its manager; every type is served by the token-based parsers.
    /// </summary>
    public class AddressParserManagerFactory
    {
        #region Static Methods

        /// <summary>
        /// Each call builds a new manager instance. Nothing is cached or shared between callers.
        /// </summary>
        public static IAddressParserManager GetAddressParserManager(AddressParserType addressFormatType)
        {
            IAddressParserManager ret = null;
            switch (addressFormatType)
            {

                // The token-based parsers read every kind of input callers name.
                case AddressParserType.TokenBased:
                case AddressParserType.Default:
                case AddressParserType.standard:
                case AddressParserType.VALREREL:
                case AddressParserType.Hybrid:
                case AddressParserType.Regex:
                case AddressParserType.RegularExpression:
                case AddressParserType.Shapefile:
                case AddressParserType.Dime_Left:
                    ret = new TokenBasedAddressParserManager();
                    break;

                default:
                    // Any other value throws rather than returning null.
                    throw new Exception("Unexpected or unimplemented AddressParserType: " + addressFormatType);
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// The version is passed through unchanged. Choosing a parser for it is left entirely to
        /// the manager.
        /// </summary>
        public static IAddressParser GetAddressParser(AddressParserType addressFormatType, double version)
        {
            IAddressParserManager manager = GetAddressParserManager(addressFormatType);

            return manager.GetAddressParser(version);
        }

        /// <summary>
        /// This follows the same path as the version-only overload, but also passes the supplied
        /// address components to the manager's matching overload.
        /// </summary>
        public static IAddressParser GetAddressParser(AddressParserType addressFormatType, AddressComponents addressComponents, double version)
        {
            IAddressParserManager manager = GetAddressParserManager(addressFormatType);

            return manager.GetAddressParser(addressComponents, version);
        }
    }
}
