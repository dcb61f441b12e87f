using VALREREL.ZenneLor.AddressProcessing.Core.Parsers.AddressParsers.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations.v2_95;
using VALREREL.ZenneLor.Common.Addresses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers
{
    /// <summary>
    /// The token-based parsers: one parser a version up to 2.93, which reads a whole address; from
    /// 2.95 on, one parser a group of address components.
    /// </summary>
    public class TokenBasedAddressParserManager : IAddressParserManager
    {
        public const double ComponentParsersVersion = 2.95;

        public double LatestVersion
        {
            get { return ComponentParsersVersion; }
        }

        /// <summary>
        /// The newest version at or below the one asked for (2.0 for anything older); from 2.93
        /// on, the 2.93 parser, the newest that reads a whole address.
        /// </summary>
        public IAddressParser GetAddressParser(double version)
        {
            if (version < 2.1)
            {
                return new TokenBasedAddressParser_V_02_00();
            }
            if (version < 2.2)
            {
                return new TokenBasedAddressParser_V_02_10();
            }
            if (version < 2.3)
            {
                return new TokenBasedAddressParser_V_02_20();
            }
            if (version < 2.5)
            {
                return new TokenBasedAddressParser_V_02_30();
            }
            if (version < 2.6)
            {
                return new TokenBasedAddressParser_V_02_50();
            }
            if (version < 2.93)
            {
                return new TokenBasedAddressParser_V_02_60();
            }
            return new TokenBasedAddressParser_V_02_93();
        }

        public IAddressParser GetAddressParser(AddressComponents addressComponents)
        {
            return GetAddressParser(addressComponents, LatestVersion);
        }

        /// <summary>
        /// From 2.95 on, the parser of the components: a street name (with directionals or, without
        /// them, keeping any in the name), "city state ZIP", "city state", a city, a state or a
        /// ZIP. Before 2.95, with no components, or for a street line with its number or unit, the
        /// version's whole-address parser.
        /// </summary>
        public IAddressParser GetAddressParser(AddressComponents addressComponents, double version)
        {
            if (version < ComponentParsersVersion || addressComponents == AddressComponents.NotSet)
            {
                return GetAddressParser(version);
            }

            bool city = Has(addressComponents, AddressComponents.City | AddressComponents.PostCity);
            bool state = Has(addressComponents, AddressComponents.State);
            bool zip = Has(addressComponents, AddressComponents.Zip | AddressComponents.ZIPPlus2 | AddressComponents.ZIPPlus3 | AddressComponents.ZIPPlus4 | AddressComponents.ZIPPlus5);

            if (Has(addressComponents, AddressComponents.StreetLine | AddressComponents.SubBuilding))
            {
                // The 2.95 street parsers read a street name without its number or unit.
                if (Has(addressComponents, AddressComponents.Number | AddressComponents.NumberFractional | AddressComponents.SubBuilding))
                {
                    return GetAddressParser(version);
                }
                if (Has(addressComponents, AddressComponents.PreDirectional | AddressComponents.PostDirectional))
                {
                    return new AddressParser_PreNamePostSuffixPostDir();
                }
                return new AddressParser_PreNamePostSuffix_NonDirectional();
            }
            if (city && state && zip)
            {
                return new AddressParser_CityStateZIP();
            }
            if ((city && state) || Has(addressComponents, AddressComponents.StateCity))
            {
                return new AddressParser_CityState();
            }
            if (city)
            {
                return new AddressParser_City();
            }
            if (state)
            {
                return new AddressParser_State();
            }
            if (zip)
            {
                return new AddressParser_ZIP();
            }
            return GetAddressParser(version);
        }

        private static bool Has(AddressComponents addressComponents, AddressComponents any)
        {
            return (addressComponents & any) != 0;
        }
    }
}
