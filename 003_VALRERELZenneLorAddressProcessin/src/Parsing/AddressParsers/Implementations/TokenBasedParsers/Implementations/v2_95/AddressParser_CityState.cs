/*
 * Splits a free-text "city state" string into a city and an official state abbreviation and writes
 * both into a StreetAddress. Commas become spaces, runs of spaces collapse and the text is
 * upper-cased before tokens are read from right to left. A candidate state grows leftward until
 * StateUtils recognises it, and the tokens left of the match form the city. The city text is then
 * normalised by AddressParser_City before being stored. The raw input is kept in
 * NonParsedOriginalStreetAddress.City first, so it survives even when the input is null or empty.
 */
using System;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations.v2_95
{
    public class AddressParser_CityState : AbstractAddressParser_v2_95
    {

        public override void Parse(IStreetAddressBase add, string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            // Only StreetAddress outputs are handled; any other IStreetAddressBase implementation
            // passes through unchanged, with no error.
            if (add is StreetAddress)
            {
                ParseCityState((StreetAddress)add, inputString, knownInformation, options);
            }
        }
        public void ParseCityState(StreetAddress add, string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            DateTime start = DateTime.Now;
            try
            {

                // This is recorded before the empty check so the original text is preserved even
                // when nothing is parsed. For null or empty input, City and State on add are left
                // as they were.
                add.NonParsedOriginalStreetAddress.City = inputString;

                if (!string.IsNullOrEmpty(inputString))
                {


                    string city = "";
                    string state = "";
                    string stateString = "";
                    bool doneWithState = false;

                    inputString = inputString.Replace(",", " ");

                    // Replace removes one space per pair in a single pass, so three or more spaces
                    // need repeated passes. Collapsing first keeps Split(' ') from producing empty
                    // tokens in the middle of the string.
                    if (inputString.Contains("  "))
                    {
                        while (inputString.Contains("  "))
                        {
                            inputString = inputString.Replace("  ", " ");
                        }
                    }

                    inputString = inputString.Trim();
                    inputString = inputString.ToUpper();

                    string[] array = inputString.Split(' ');

                    // Example: "Los Angeles, CA" becomes "LOS ANGELES CA". At i = 2, CA is tested
                    // alone; if StateUtils accepts it, State becomes its abbreviation and ANGELES
                    // then LOS are prepended to give the city "LOS ANGELES".
                    for (int i = array.Length - 1; i >= 0; i--)
                    {
                        string s = array[i];
                        if (!string.IsNullOrEmpty(s))
                        {
                            if (!doneWithState)
                            {
                                // The last token is tested on its own; if it fails, it seeds
                                // stateString so that the next iteration tests a two-token phrase,
                                // which lets a multi-word state name be matched.
                                if (i == array.Length - 1)
                                {
                                    if (StateUtils.isState(s))
                                    {
                                        state = StateUtils.getStateOfficialAbbreviation(s);
                                        doneWithState = true;
                                    }
                                    else
                                    {
                                        stateString = s + " " + stateString;
                                        stateString = stateString.Trim();
                                    }
                                }
                                else
                                {
                                    stateString = s + " " + stateString;
                                    stateString = stateString.Trim();
                                    // stateString keeps growing leftward until it matches. If no
                                    // state is ever found, every token lands in stateString, which
                                    // then becomes the city, and State is set to "".
                                    if (StateUtils.isState(stateString))
                                    {
                                        state = StateUtils.getStateOfficialAbbreviation(stateString);
                                        doneWithState = true;
                                    }
                                }
                            }
                            else
                            {
                                // Prepending keeps the city tokens in their original left-to-right
                                // order while the loop runs backwards.
                                city = s + " " + city;
                                city = city.Trim();
                            }
                        }
                    }

                    if (!doneWithState)
                    {
                        city = stateString;
                    }

                    // The assembled city is passed through AddressParser_City and only its City
                    // field is copied. State is assigned even when it is empty, overwriting any
                    // earlier value on add.
                    AddressParser_City cityAP = new AddressParser_City();
                    StreetAddress parsedCity = cityAP.Parse(city);

                    add.City = parsedCity.City;
                    add.State = state;
                }
            }
            catch (Exception e)
            {
                // Wraps any failure with the method name while keeping the original as the inner
                // exception.
                throw new Exception("Exception in ParseCityState: " + e.Message, e);
            }

        }
    }
}
