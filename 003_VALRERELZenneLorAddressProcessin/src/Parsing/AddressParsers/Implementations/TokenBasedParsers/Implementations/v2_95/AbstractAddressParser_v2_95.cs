/*
 * Provides the shared base for the version 2.95 token-based address parsers: every Parse overload
 * forwards to the single abstract four-argument Parse. Whichever of knownInformation and options
 * the caller leaves out is passed as null. Overloads that return a StreetAddress create a fresh
 * one, let the subclass fill it, and hand it back, while the void overloads fill an object the
 * caller supplies. The older Parse* entry points all throw instead of parsing.
 */
using System;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsers.AddressParsers.Interfaces;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations.v2_95
{
    public abstract class AbstractAddressParser_v2_95 : IAddressParser
    {
        #region Properties
        /// <summary>
        /// The value is the same for every subclass, and since the property is not virtual no
        /// subclass can change it.
        /// </summary>
        public double Version
        {
            get { return 2.95; }
        }
        #endregion

        /// <summary>
        /// This is the only method a subclass must supply, and it writes results into output rather
        /// than returning them. knownInformation and options may arrive as null, because the
        /// convenience overloads below pass null for whichever they were not given.
        /// </summary>
        public abstract void Parse(IStreetAddressBase output, string inputString, IStreetAddressBase knownInformation, object[] options);


        /// <summary>
        /// Each of these overloads allocates a new StreetAddress, has the subclass fill it and
        /// returns it, so the caller gets a non-null object even when the subclass writes nothing
        /// into it.
        /// </summary>
        public StreetAddress Parse(string inputString)
        {
            StreetAddress add = new StreetAddress();
            Parse(add, inputString, null, null);
            return add;
        }

        public StreetAddress Parse(string inputString, object[] options)
        {
            StreetAddress add = new StreetAddress();
            Parse(add, inputString, null, options);
            return add;
        }

        public StreetAddress Parse(string inputString, IStreetAddressBase knownInformation)
        {
            StreetAddress add = new StreetAddress();
            Parse(add, inputString, knownInformation, null);
            return add;
        }

        public StreetAddress Parse(string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            StreetAddress add = new StreetAddress();
            Parse(add, inputString, knownInformation, options);
            return add;
        }

        /// <summary>
        /// These overloads fill an address object the caller already owns, so the caller picks its
        /// concrete type. That matters because the subclasses in this document only write into
        /// StreetAddress instances.
        /// </summary>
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

        #region Deprecated Methods
        /// <summary>
        /// Each of these older entry points throws a plain System.Exception whatever its arguments,
        /// so callers must go through Parse instead.
        /// </summary>
        public StreetAddress ParseStreetAddress(string streetAddress)
        {
            throw new Exception("Depricated method. Only use Parse)");
        }

        public StreetAddress ParseStreetAddress(string streetAddress, string city, string state, string zip)
        {
            throw new Exception("Depricated method. Only use Parse)");
        }

        public StreetAddress ParseStreetAddressCityState(string address, string cityState)
        {
            throw new Exception("Depricated method. Only use Parse)");
        }

        public StreetAddress ParseCityState(string cityState)
        {
            throw new Exception("Depricated method. Only use Parse)");
        }

        public StreetAddress ParseCityStateZip(string cityStateZip)
        {
            throw new Exception("Depricated method. Only use Parse)");
        }

        public StreetAddress ParseCityStateZip(string cityStateZip, bool shouldIgnoreParentheticalText)
        {
            throw new Exception("Depricated method. Only use Parse)");
        }

        public StreetAddress ParseCity(string city)
        {
            throw new Exception("Depricated method. Only use Parse)");
        }

        public StreetAddress ParseZip(string zip)
        {
            throw new Exception("Depricated method. Only use Parse)");
        }

        public StreetAddress ParseState(string state)
        {
            throw new Exception("Depricated method. Only use Parse)");
        }
        #endregion
    }
}
