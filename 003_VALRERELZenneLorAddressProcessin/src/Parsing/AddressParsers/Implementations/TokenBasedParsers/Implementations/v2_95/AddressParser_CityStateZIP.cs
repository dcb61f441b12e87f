/*
 * Splits a free-text "city state ZIP" string into a city, an official state abbreviation and ZIP
 * parts, and writes them into a StreetAddress. After optional removal of one parenthesised span,
 * commas become spaces, spaces collapse and the text is upper-cased; tokens are then read left to
 * right. Each token joins the city while a state name still appears somewhere later in the string;
 * otherwise it is tried, together with up to two following tokens, as a state. Once a state is
 * found, every remaining token is glued into the ZIP text. City and ZIP text are normalised by
 * AddressParser_City and AddressParser_ZIP before being stored.
 */
using System;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations.v2_95
{
    public class AddressParser_CityStateZIP : AbstractAddressParser_v2_95
    {
        public override void Parse(IStreetAddressBase add, string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            // Only StreetAddress outputs are filled; other IStreetAddressBase types are left as
            // they are, with no error.
            if (add is StreetAddress)
            {
                ParseCityStateZip((StreetAddress)add, inputString, knownInformation, options);
            }
        }
        public void ParseCityStateZip(StreetAddress add, string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            DateTime start = DateTime.Now;
            try
            {
                // This is stored before any checks so the raw text survives even for null or empty
                // input. In that case State, City and the ZIP fields are not touched.
                add.NonParsedOriginalStreetAddress.City = inputString;

                bool shouldIgnoreParentheticalText = false;

                // Only the first option is read, and only when it is a Boolean; any other type
                // leaves parenthetical text in place.
                if (options != null)
                {
                    if (options[0].GetType()==typeof(Boolean))
                    {
                        shouldIgnoreParentheticalText = Convert.ToBoolean(options[0]);
                    }
                }

                if (!string.IsNullOrEmpty(inputString))
                {
                    string city = "";
                    string state = "";
                    string zip = "";
                    bool doingZIP = false;

                    inputString = inputString.Replace(",", " ");

                    // Removes the span from the first '(' through the first ')', but only when
                    // that ')' comes after the '('; any later parenthesised spans stay. Example:
                    // "Austin (Downtown) TX 78701" becomes "Austin  TX 78701", and the double
                    // space is collapsed below.
                    if (shouldIgnoreParentheticalText)
                    {
                        if (inputString.IndexOf('(') >= 0)
                        {
                            if (inputString.IndexOf(')') > inputString.IndexOf('('))
                            {
                                string part1 = inputString.Substring(0, inputString.IndexOf('('));
                                string part2 = inputString.Substring(inputString.IndexOf(')') + 1);
                                inputString = part1 + part2;
                            }
                        }
                    }

                    // Each Replace pass only halves runs of spaces, so the loop repeats until none
                    // remain. This keeps Split(' ') from yielding empty tokens inside the string.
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

                    // Example: "SALT LAKE CITY UT 84101" gives five tokens. For i = 0 to 2 the
                    // rest of the string still contains UT (if StateUtils recognises it), so SALT,
                    // LAKE and CITY go to the city. At i = 3 the remainder is only 84101, so UT is
                    // tried as a state and, if accepted, switches to ZIP mode. At i = 4 the ZIP
                    // text becomes 84101.
                    for (int i = 0; i < array.Length; i++)
                    {
                        bool stop = false;
                        string s = array[i];

                        string sTwo = "";
                        string sThree = "";

                        if (!string.IsNullOrEmpty(s))
                        {

                            // remain holds every token after i. If it contains a state, stop keeps
                            // the current token in the city, so a word that is itself a state name
                            // but is followed by another state is read as part of the city.
                            if (i < array.Length - 1)
                            {
                                sTwo = s + " " + array[i + 1];
                                string remain = "";

                                for (int j = i + 1; j < array.Length; j++)
                                {
                                    if (!string.IsNullOrEmpty(remain))
                                    {
                                        remain += " ";
                                    }
                                    remain += array[j];
                                }

                                if (StateUtils.containsState(remain))
                                {
                                    stop = true;
                                }
                            }

                            // sThree is built only when at least two tokens follow, so the
                            // three-word test is skipped near the end of the input.
                            if (i < array.Length - 2)
                            {
                                sThree = s + " " + array[i + 1] + " " + array[i + 2];

                                string remain = "";

                                for (int j = i + 1; j < array.Length; j++)
                                {
                                    if (!string.IsNullOrEmpty(remain))
                                    {
                                        remain += " ";
                                    }
                                    remain += array[j];
                                }

                                if (StateUtils.containsState(remain))
                                {
                                    stop = true;
                                }
                            }

                            if (!doingZIP)
                            {
                                if (!stop)
                                {
                                    // The longest candidate is tried first (three words, then two,
                                    // then one), so a multi-word state name is matched whole
                                    // before its first word is tried alone.
                                    if (!string.IsNullOrEmpty(sThree))
                                    {
                                        if (StateUtils.isState(sThree))
                                        {
                                            state = StateUtils.getStateOfficialAbbreviation(sThree);
                                            doingZIP = true;

                                            // Two extra increments plus the loop's own step skip
                                            // the two words already consumed by the three-word
                                            // state, so they are not added to the ZIP.
                                            i++;
                                            i++;
                                        }
                                        else if (StateUtils.isState(sTwo))
                                        {
                                            state = StateUtils.getStateOfficialAbbreviation(sTwo);
                                            doingZIP = true;

                                            // This skips the second word of the two-word state so
                                            // it is not taken as ZIP text.
                                            i++;
                                        }
                                        else if (StateUtils.isState(s))
                                        {
                                            state = StateUtils.getStateOfficialAbbreviation(s);
                                            doingZIP = true;

                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(city))
                                            {
                                                city += " ";
                                            }
                                            city += s;
                                        }
                                    }
                                    else if (!string.IsNullOrEmpty(sTwo))
                                    {
                                        if (StateUtils.isState(sTwo))
                                        {
                                            state = StateUtils.getStateOfficialAbbreviation(sTwo);
                                            doingZIP = true;

                                            i++;
                                        }
                                        else if (StateUtils.isState(s))
                                        {
                                            state = StateUtils.getStateOfficialAbbreviation(s);
                                            doingZIP = true;
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(city))
                                            {
                                                city += " ";
                                            }
                                            city += s;
                                        }
                                    }
                                    else if (StateUtils.isState(s))
                                    {
                                        state = StateUtils.getStateOfficialAbbreviation(s);
                                        doingZIP = true;

                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(city))
                                        {
                                            city += " ";
                                        }
                                        city += s;
                                    }
                                }
                                else
                                {
                                    // stop was set, meaning a state still lies ahead, so this
                                    // token belongs to the city whatever it is.
                                    if (!string.IsNullOrEmpty(city))
                                    {
                                        city += " ";
                                    }
                                    city += s;
                                }

                            }
                            else
                            {
                                // After the state, tokens are concatenated with no separator, so
                                // "78701 1234" becomes "787011234" before AddressParser_ZIP sees
                                // it. If no state is ever found, this branch never runs: the ZIP
                                // text stays empty and every token lands in the city.
                                zip += s;
                            }
                        }
                    }

                    // Only the normalised City and the ZIP parts of the helper results are copied.
                    // State is assigned even when it is empty, replacing any earlier value on add.
                    AddressParser_City cityAP = new AddressParser_City();
                    StreetAddress parsedCity = cityAP.Parse(city);

                    AddressParser_ZIP zipAP = new AddressParser_ZIP();
                    StreetAddress parsedZip = zipAP.Parse(zip);

                    add.State = state;
                    add.City = parsedCity.City;
                    add.ZIP = parsedZip.ZIP;
                    add.ZIPPlus2 = parsedZip.ZIPPlus2;
                    add.ZIPPlus3 = parsedZip.ZIPPlus3;
                    add.ZIPPlus4 = parsedZip.ZIPPlus4;
                    add.ZIPPlus5 = parsedZip.ZIPPlus5;
                }

            }
            catch (Exception e)
            {
                // Rethrows with the method name prefixed, keeping the original as the inner
                // exception.
                throw new Exception("Exception in ParseCityStateZip: " + e.Message, e);
            }
        }
    }
}
