using System;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsers.AddressParsers.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Interfaces;
using VALREREL.ZenneLor.Common.Addresses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.AddressNormalization.Implementations
{
    /// <summary>
    /// Turns address text into a parsed StreetAddress through the parser that the parser type,
    /// the address components and the version choose. What it returns is in the parsers' form,
    /// USPS Publication 28 components (AddressFormatType USPS_PUB_28_TYPE_1); AddressFormatType
    /// here records how the caller's text is laid out.
    /// </summary>
    public class AddressNormalizer
    {
        #region Properties

        public AddressParserType AddressParserType { get; set; }
        public AddressComponents AddressComponents { get; set; }
        public double AddressParserVersion { get; set; }
        public AddressFormatType AddressFormatType { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// The token-based parsers' latest version, reading whole addresses.
        /// </summary>
        public AddressNormalizer()
            : this(AddressParserType.TokenBased, AddressParserManagerFactory.GetAddressParserManager(AddressParserType.TokenBased).LatestVersion, AddressFormatType.USA)
        {
        }

        public AddressNormalizer(AddressParserType addressParserType, double version, AddressFormatType addressFormatType)
            : this(addressParserType, AddressComponents.NotSet, version, addressFormatType)
        {
        }

        public AddressNormalizer(AddressParserType addressParserType, AddressComponents addressComponents, double version, AddressFormatType addressFormatType)
        {
            AddressParserType = addressParserType;
            AddressComponents = addressComponents;
            AddressParserVersion = version;
            AddressFormatType = addressFormatType;
        }

        #endregion

        #region Normalize

        /// <summary>
        /// One line, its parts split at commas: "street", "street, city state ZIP", "street, city,
        /// state ZIP" or "street, city, state, ZIP".
        /// </summary>
        public StreetAddress NormalizeStreetAddress(string address)
        {
            string[] parts = (address ?? "").Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = parts[i].Trim();
            }

            if (parts.Length == 2)
            {
                StreetAddress lastLine = GetParser(AddressComponents.City | AddressComponents.State | AddressComponents.Zip).Parse(parts[1]);
                return NormalizeStreetAddress(parts[0], lastLine.City, lastLine.State, JoinZip(lastLine));
            }
            if (parts.Length == 3)
            {
                string[] stateZip = parts[2].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                string zip = stateZip.Length > 1 ? stateZip[stateZip.Length - 1] : null;
                string state = zip == null ? parts[2] : parts[2].Substring(0, parts[2].LastIndexOf(zip)).Trim();
                return NormalizeStreetAddress(parts[0], parts[1], state, zip);
            }
            if (parts.Length >= 4)
            {
                return NormalizeStreetAddress(parts[0], parts[1], parts[2], parts[3]);
            }
            return NormalizeStreetAddress(parts[0], null, null, null);
        }

        /// <summary>
        /// From version 2.95 each part goes to the parser of its components, all into one address;
        /// before 2.95 the version's parser reads the four parts together.
        /// </summary>
        public StreetAddress NormalizeStreetAddress(string streetAddress, string city, string state, string zip)
        {
            StreetAddress ret;
            if (AddressParserVersion >= AddressParserManager.LatestVersion)
            {
                ret = new StreetAddress();
                GetParser(AddressComponents.StreetLine | AddressComponents.SubBuilding).Parse(ret, streetAddress, new StreetAddress(null, null, null, null, null, null, state, null), null);
                FillPart(ret, AddressComponents.City, city);
                FillPart(ret, AddressComponents.State, state);
                FillPart(ret, AddressComponents.Zip, zip);
            }
            else
            {
                ret = AddressParserManager.GetAddressParser(AddressParserVersion).ParseStreetAddress(streetAddress, city, state, zip);
            }
            ret.AddressFormatType = AddressFormatType.USPS_PUB_28_TYPE_1;
            return ret;
        }

        public StreetAddress Normalize(string input)
        {
            return Normalize(input, null);
        }

        /// <summary>
        /// With no components set, the input is a whole one-line address; otherwise it holds the
        /// components. hints[0], when given, is the state abbreviation, which state-specific words
        /// of the street line depend on.
        /// </summary>
        public StreetAddress Normalize(string input, string[] hints)
        {
            if (AddressComponents == AddressComponents.NotSet)
            {
                return NormalizeStreetAddress(input);
            }

            StreetAddress ret = new StreetAddress();
            StreetAddress known = null;
            if (hints != null && hints.Length > 0 && !String.IsNullOrEmpty(hints[0]))
            {
                known = new StreetAddress(null, null, null, null, null, null, hints[0], null);
            }
            GetParser(AddressComponents).Parse(ret, input, known, null);
            ret.AddressFormatType = AddressFormatType.USPS_PUB_28_TYPE_1;
            return ret;
        }

        public void Normalize(StreetAddress target, string input)
        {
            Normalize(target, input, null);
        }

        /// <summary>
        /// Fills target with the components the input holds; a whole address replaces target's
        /// parts.
        /// </summary>
        public void Normalize(StreetAddress target, string input, object[] options)
        {
            if (AddressComponents == AddressComponents.NotSet)
            {
                target.CopyFrom(NormalizeStreetAddress(input));
            }
            else
            {
                GetParser(AddressComponents).Parse(target, input, target, options);
                target.AddressFormatType = AddressFormatType.USPS_PUB_28_TYPE_1;
            }
        }

        #endregion

        #region Helpers

        private IAddressParserManager AddressParserManager
        {
            get { return AddressParserManagerFactory.GetAddressParserManager(AddressParserType); }
        }

        private IAddressParser GetParser(AddressComponents addressComponents)
        {
            IAddressParserManager manager = AddressParserManager;
            return manager.GetAddressParser(addressComponents, Math.Max(AddressParserVersion, manager.LatestVersion));
        }

        private void FillPart(StreetAddress target, AddressComponents addressComponents, string input)
        {
            if (!String.IsNullOrEmpty(input))
            {
                GetParser(addressComponents).Parse(target, input, target, null);
            }
        }

        private static string JoinZip(StreetAddress address)
        {
            return String.IsNullOrEmpty(address.ZIPPlus4) ? address.ZIP : address.ZIP + "-" + address.ZIPPlus4;
        }

        #endregion
    }
}
