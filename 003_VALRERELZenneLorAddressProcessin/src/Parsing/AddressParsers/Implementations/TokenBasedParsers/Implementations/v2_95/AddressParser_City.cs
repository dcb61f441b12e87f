/*
 * Fills the city of a StreetAddress from raw text. The raw input is first stored unchanged as the
 * non-parsed city. The trimmed text is then split on spaces and checked against common city name
 * substitutions, starting at the first token. The official full name replaces the text only when
 * the longest substitution covers every token; otherwise the trimmed text is kept. Parse passes
 * only StreetAddress instances on and ignores other IStreetAddressBase types, and any failure is
 * rethrown wrapped, with the original as inner exception.
 */
using System;

using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines.CommonNameSubstitutions;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations.v2_95
{
    public class AddressParser_City : AbstractAddressParser_v2_95
    {
        public AddressParser_City()
        {
            
        }


        public override void Parse(IStreetAddressBase add, string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            if (add is StreetAddress)
            {
                this.ParseCity((StreetAddress)add, inputString, knownInformation, options);
            }
        }


        public void ParseCity(StreetAddress add, string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            DateTime before = DateTime.Now;


            try
            {
                // This is stored before the empty check, so a null or empty input still overwrites
                // the non-parsed city while City is left untouched.
                add.NonParsedOriginalStreetAddress.City = inputString;


                if (!string.IsNullOrEmpty(inputString))
                {
                    inputString = inputString.Trim();
                    string[] tokens = inputString.Split(' ');

                    CommonCityNameSubstitutionMatcher cm = new CommonCityNameSubstitutionMatcher();

                    if (cm.HasMatch(0, tokens))
                    {
                        MatchableAddressComponent mac = cm.GetLongestMatch(0, tokens);
                        // Example: a two-token match on three-token input fails this test, so City
                        // keeps the whole trimmed text rather than a partial substitution.
                        if (mac.NumberOfMatchTokens == tokens.Length)
                        {
                            add.City = mac.OfficialFullName;
                        }
                        else
                        {
                            add.City = inputString;
                        }

                    }
                    else
                    {
                        add.City = inputString;
                    }

                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception in ParseeCity: " + e.Message, e);
            }
        }

    }
}
