using VALREREL.ZenneLor.AddressProcessing.Core.Parsers.AddressParsers.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations.v2_95;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.AbstractClasses
{
    /// <summary>
    /// Base of the token-based parser versions, which read a street line together with its city,
    /// state and ZIP. A version overrides NormalizeAddress (before 2.6) or ParseStreetAddress (from
    /// 2.6 on); each of the two reaches the other. The last-line parts are read by the 2.95
    /// component parsers.
    /// </summary>
    public abstract class AbstractTokenBasedAddressParser : IAddressParser
    {
        #region Properties

        public double Version { get; set; }

        #endregion

        #region Street line and last line

        public virtual StreetAddress NormalizeAddress(string streetAddress, string city, string state, string zip)
        {
            return ParseStreetAddress(streetAddress, city, state, zip);
        }

        public virtual StreetAddress ParseStreetAddress(string streetAddress, string city, string state, string zip)
        {
            return NormalizeAddress(streetAddress, city, state, zip);
        }

        public StreetAddress ParseStreetAddress(string streetAddress)
        {
            return ParseStreetAddress(streetAddress, null, null, null);
        }

        public StreetAddress ParseStreetAddressCityState(string address, string cityState)
        {
            StreetAddress lastLine = ParseCityState(cityState);
            return ParseStreetAddress(address, lastLine.City, lastLine.State, null);
        }

        public StreetAddress ParseCityState(string cityState)
        {
            return new AddressParser_CityState().Parse(cityState);
        }

        public StreetAddress ParseCityStateZip(string cityStateZip)
        {
            return new AddressParser_CityStateZIP().Parse(cityStateZip);
        }

        public StreetAddress ParseCityStateZip(string cityStateZip, bool shouldIgnoreParentheticalText)
        {
            return new AddressParser_CityStateZIP().Parse(cityStateZip, new object[] { shouldIgnoreParentheticalText });
        }

        public StreetAddress ParseCity(string city)
        {
            return new AddressParser_City().Parse(city);
        }

        public StreetAddress ParseZip(string zip)
        {
            return new AddressParser_ZIP().Parse(zip);
        }

        public StreetAddress ParseState(string state)
        {
            return new AddressParser_State().Parse(state);
        }

        #endregion

        #region Parse

        /// <summary>
        /// Reads inputString as the street line; a known StreetAddress gives its city, state and
        /// ZIP. Only a StreetAddress output is filled, as the 2.95 parsers do.
        /// </summary>
        public void Parse(IStreetAddressBase output, string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            StreetAddress known = knownInformation as StreetAddress;
            StreetAddress parsed = known == null ? ParseStreetAddress(inputString) : ParseStreetAddress(inputString, known.City, known.State, known.ZIP);
            if (output is StreetAddress)
            {
                ((StreetAddress)output).CopyFrom(parsed);
            }
        }

        public StreetAddress Parse(string inputString)
        {
            return Parse(inputString, null, null);
        }

        public StreetAddress Parse(string inputString, object[] options)
        {
            return Parse(inputString, null, options);
        }

        public StreetAddress Parse(string inputString, IStreetAddressBase knownInformation)
        {
            return Parse(inputString, knownInformation, null);
        }

        public StreetAddress Parse(string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            StreetAddress add = new StreetAddress();
            Parse(add, inputString, knownInformation, options);
            return add;
        }

        public void Parse(IStreetAddressBase output, string inputString)
        {
            Parse(output, inputString, null, null);
        }

        public void Parse(IStreetAddressBase output, string inputString, object[] options)
        {
            Parse(output, inputString, null, options);
        }

        public void Parse(IStreetAddressBase output, string inputString, IStreetAddressBase knownInformation)
        {
            Parse(output, inputString, knownInformation, null);
        }

        #endregion
    }
}
