/*
 * Parses the state part of a street address. The raw input is first saved on the address's
 * non-parsed copy. If the trimmed input is recognized as a state, that state's official
 * abbreviation is stored on the address. Parse acts only when the target is a StreetAddress, and
 * any failure is rethrown wrapped in a new exception.
 */
using System;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations.v2_95
{
    public class AddressParser_State : AbstractAddressParser_v2_95
    {
        #region Protected Methods

        public AddressParser_State()
        {
        }

        /// <summary>
        /// Calls ParseState only when add is a StreetAddress; for any other IStreetAddressBase
        /// implementation it returns with no change and no error.
        /// </summary>
        public override void Parse(IStreetAddressBase add, string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            if (add is StreetAddress)
            {
                ParseState((StreetAddress)add, inputString, knownInformation, options);
            }
        }

        public void ParseState(StreetAddress add, string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            DateTime startTime = DateTime.Now;

            try
            {
                // The raw input is saved before any check, so null, empty or untrimmed text is
                // recorded exactly as given, even when no state is found.
                add.NonParsedOriginalStreetAddress.State = inputString;
                if (!String.IsNullOrEmpty(inputString))
                {
                    // Input such as " Texas " is trimmed to "Texas" before both the isState check
                    // and the lookup see it.
                    inputString = inputString.Trim();
                    // A null or empty input, an unrecognized name, or a null lookup result leaves
                    // add.State at whatever it held before; it is not cleared.
                    if (StateUtils.isState(inputString))
                    {
                        State theState = StateUtils.getStateFromstringOrNull(inputString);
                        if (theState != null)
                        {
                            add.State = theState.OfficialAbbreviation;

                            // remove extra spaces
                            if (!String.IsNullOrEmpty(add.State))
                            {
                                add.State = add.State.Trim();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including one from the lookups or the property setters, is rethrown
                // as a plain Exception whose message is prefixed and whose InnerException keeps
                // the original.
                throw new Exception("Exception in ParseState: " + e.Message, e);
            }
        }
        #endregion
    }
}
