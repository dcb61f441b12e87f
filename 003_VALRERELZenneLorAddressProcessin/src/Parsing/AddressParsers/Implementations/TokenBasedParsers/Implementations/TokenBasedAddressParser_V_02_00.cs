/*
 * Splits a free-form street line into house number, pre-directional, street name, suffix,
 * post-directional, unit type and unit number, and copies city, ZIP pieces and state onto a new
 * StreetAddress. The street line is cleaned, uppercased and split on spaces, and a post-office box
 * is taken out first. The remaining tokens then pass left to right through a small state machine
 * whose flags decide which list each token joins. Lookup helpers for numbers, directionals,
 * suffixes, unit designators and states classify tokens and supply official abbreviations. Each
 * list is finally joined with single spaces, and any exception is rethrown wrapped with a fixed
 * message prefix.
 */
#region

using System;
using System.Collections;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Utils.Numbers;

using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.AbstractClasses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreQualifiers;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers;


#endregion

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations
{
    /// <summary>
    /// Token-based parser that reports version 2 and overrides only NormalizeAddress.
    /// </summary>
    public class TokenBasedAddressParser_V_02_00 : AbstractTokenBasedAddressParser
    {
        public TokenBasedAddressParser_V_02_00()
        {
            Version = 2;
        }

        /// <summary>
        /// Each argument may be null or empty and is handled on its own, so a call with only a ZIP
        /// returns an address with just the ZIP fields set.
        /// </summary>
        public override StreetAddress NormalizeAddress(string streetAddress, string city, string state, string zip)
        {
            StreetAddress s = new StreetAddress();
            try
            {
                // Kept exactly as received, before any cleaning, so the raw input stays available
                // next to the parsed parts.
                s.NonParsedOriginalStreetAddress.NonParsedStreetAddress = streetAddress;

                if (!String.IsNullOrEmpty(streetAddress))
                {
                    string number = "";
                    string direction = "";
                    string name = "";
                    string suffix = "";
                    string postDirection = "";
                    string suiteType = "";
                    string suiteNum = "";

                    ArrayList NumberAL = new ArrayList();
                    ArrayList DirectionAL = new ArrayList();
                    ArrayList NameAL = new ArrayList();
                    ArrayList SuffixAL = new ArrayList();
                    ArrayList PostDirectionAL = new ArrayList();
                    ArrayList SuiteTypeAL = new ArrayList();
                    ArrayList SuiteNumAL = new ArrayList();


                    bool numbers = false;
                    bool prefixDirections = false;
                    bool streetSuffixes = false;
                    bool suffixDirections = false;
                    bool remainder = false;


                    // Commas and periods become separators so "ST." or "MAIN,APT" split cleanly.
                    // "#" is padded so that "#5" turns into the two tokens "#" and "5".
                    streetAddress = streetAddress.Replace(",", " ");
                    streetAddress = streetAddress.Replace(".", " ");
                    streetAddress = streetAddress.Replace("#", " # ");

                    // Runs of spaces shrink to one so Split below yields no empty tokens between
                    // words; only the space character is collapsed.
                    if (streetAddress.Contains("  "))
                    {
                        while (streetAddress.Contains("  "))
                        {
                            streetAddress = streetAddress.Replace("  ", " ");
                        }
                    }

                    streetAddress = streetAddress.Trim();
                    // Uppercasing happens before any lookup, so every token the lists receive is
                    // uppercase or an official abbreviation.
                    streetAddress = streetAddress.ToUpper();





                    // Input made only of spaces, commas or periods trims to an empty string, which
                    // splits into one empty token that the loop skips.
                    string[] streetTokens = streetAddress.Split(' ');
                    // Post-office box detection runs first on the whole token array so that the
                    // box words and number are never read as street name or unit.
                    PostOfficeBox postOfficeBoxWithNumber = PostOfficeBoxMatcher.GetPostOfficeBoxWithNumber(streetTokens);
                    if (postOfficeBoxWithNumber != null)
                    {
                        s.HasPostOfficeBox = true;
                        s.PostOfficeBoxType = postOfficeBoxWithNumber.OfficialAbbreviation;
                        s.PostOfficeBoxNumber = postOfficeBoxWithNumber.PostOfficeBoxNumber;

                        // The new array is sized by NumberOfTokens while the copy skips positions
                        // SourceStartPosition through SourceEndPosition inclusive, so the two must
                        // describe the same span. Example: a box reported at positions 0 to 2 with
                        // three tokens in "PO BOX 12 MAIN" leaves just "MAIN".
                        string[] newTokens = new string[streetTokens.Length - postOfficeBoxWithNumber.NumberOfTokens];
                        int counter = 0;
                        for (int i = 0; i < streetTokens.Length; i++)
                        {
                            if (i < postOfficeBoxWithNumber.SourceStartPosition || i > postOfficeBoxWithNumber.SourceEndPosition)
                            {
                                newTokens[counter] = streetTokens[i];
                                counter++;
                            }
                        }
                        streetTokens = newTokens;
                    }

                    // Worked example, assuming the lookups recognise N, ST and APT: "123 N MAIN ST
                    // APT 4B" gives number 123, pre-directional N and name MAIN. ST then becomes
                    // the suffix, APT the unit type through the designator branch, and 4B the unit
                    // number.
                    for (int i = 0; i < streetTokens.Length; i++)
                    {

                        string token = streetTokens[i];
                        if (!String.IsNullOrEmpty(token))
                        {
                            // remainder is cleared for every token; it only marks a token that the
                            // designator branch below has already used.
                            remainder = false;

                            // DETERMINE SECTIONS

                            if (!numbers)
                            {
                                if (NumberUtils.isAnyTypeOfNumber(token))
                                {
                                    NumberAL.Add(token);
                                }
                                else
                                {
                                    numbers = true;
                                }
                            }

                            if ((numbers))
                            {
                                // Only the first token after the numbers can be the
                                // pre-directional; if it is not a directional, it starts the
                                // street name instead.
                                if (!prefixDirections && !remainder)
                                {
                                    if (DirectionalUtils.isDirectional(token))
                                    {
                                        DirectionAL.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(token));
                                    }
                                    else
                                    {
                                        NameAL.Add(token);
                                    }
                                    prefixDirections = true;
                                }
                                else
                                {
                                    // A unit designator is handled here only once a street suffix
                                    // has been seen. Before that it falls through into the street
                                    // name, so with the lookups as above "123 MAIN APT 4" gets the
                                    // name "MAIN APT 4".
                                    if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(token))
                                    {
                                        if (streetSuffixes)
                                        {
                                            string suiteTypePartOne = null;
                                            string suiteTypePartTwo = null;
                                            // Since "#" was padded with spaces earlier, the token
                                            // here is a lone "#", so part two is an empty string;
                                            // the join and Trim below absorb that empty
                                            // unit-number entry.
                                            if (token.StartsWith("#"))
                                            {
                                                suiteTypePartOne = "#";
                                                suiteTypePartTwo = token.Substring(1);
                                            }
                                            else
                                            {
                                                suiteTypePartOne = token;
                                            }

                                            SuiteTypeAL.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(suiteTypePartOne));
                                            if (suiteTypePartTwo != null)
                                            {
                                                SuiteNumAL.Add(suiteTypePartTwo);
                                            }

                                            streetSuffixes = true;
                                            suffixDirections = true;
                                            // remainder keeps the else-if chain below from
                                            // recording this token a second time, and
                                            // suffixDirections makes later directionals count as
                                            // unit number.
                                            remainder = true;
                                        }
                                    }

                                    // Before any suffix, a suffix word joins the name when no name
                                    // word exists yet, so "123 N COURT ST" yields name COURT and
                                    // suffix ST if both words are suffixes.
                                    if (!streetSuffixes)
                                    {
                                        if (StreetSuffixUtils.isStreetSuffix(token))
                                        {
                                            if (NameAL.Count != 0)
                                            {
                                                SuffixAL.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token));
                                                streetSuffixes = true;
                                            }
                                            else
                                            {
                                                NameAL.Add(token);
                                            }
                                        }
                                        else
                                        {
                                            NameAL.Add(token);
                                        }
                                    }
                                    else if (StreetSuffixUtils.isStreetSuffix(token))
                                    {
                                        // A second suffix demotes the first: its official name
                                        // moves into the street name and only the latest suffix is
                                        // kept, so with several suffix words in a row the last one
                                        // wins.
                                        string one = StreetSuffixUtils.getStreetSuffixOfficialName((string)SuffixAL[0]);
                                        NameAL.Add(one);

                                        SuffixAL = new ArrayList();
                                        SuffixAL.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token));
                                        streetSuffixes = true;
                                    }
                                    else if (DirectionalUtils.isDirectional(token))
                                    {
                                        // After a unit type, a directional is kept as typed in the
                                        // unit number, as in "APT N". Otherwise it becomes the
                                        // post-directional abbreviation.
                                        if (suffixDirections)
                                        {
                                            SuiteNumAL.Add(token);
                                        }
                                        else
                                        {
                                            PostDirectionAL.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(token));
                                        }
                                    }
                                    else if (!remainder)
                                    {
                                        if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(token))
                                        {
                                            SuiteTypeAL.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(token));
                                            suffixDirections = true;
                                        }
                                        else
                                        {
                                            // Any other token after the suffix, such as "4B",
                                            // joins the unit number.
                                            SuiteNumAL.Add(token);
                                        }
                                    }

                                }
                            }
                        }

                    }


                    // BUILD STREET ADDRESS COMPONENET VALUES

                    for (int i = 0; i < NumberAL.Count; i++)
                    {
                        // Each list is joined with single spaces and trimmed, so an empty list
                        // gives an empty string.
                        string p = (string)NumberAL[i];
                        number = number + p + " ";
                    }
                    number = number.Trim();

                    for (int i = 0; i < DirectionAL.Count; i++)
                    {
                        string p = (string)DirectionAL[i];
                        direction = direction + p + " ";
                    }

                    direction = direction.Trim();

                    for (int i = 0; i < NameAL.Count; i++)
                    {
                        string p = (string)NameAL[i];
                        name = name + p + " ";
                    }
                    name = name.Trim();

                    for (int i = 0; i < SuffixAL.Count; i++)
                    {
                        string p = (string)SuffixAL[i];
                        suffix = suffix + p + " ";
                    }
                    suffix = suffix.Trim();

                    for (int i = 0; i < PostDirectionAL.Count; i++)
                    {
                        string p = (string)PostDirectionAL[i];
                        postDirection = postDirection + p + " ";
                    }
                    postDirection = postDirection.Trim();

                    for (int i = 0; i < SuiteTypeAL.Count; i++)
                    {
                        string p = (string)SuiteTypeAL[i];
                        suiteType = suiteType + p + " ";
                    }
                    suiteType = suiteType.Trim();

                    for (int i = 0; i < SuiteNumAL.Count; i++)
                    {
                        string p = (string)SuiteNumAL[i];
                        suiteNum = suiteNum + p + " ";
                    }
                    suiteNum = suiteNum.Trim();

                    // Every street field is assigned, even when empty, so absent parts come back
                    // as empty strings rather than null.
                    s.Number = number;
                    s.PreDirectional = direction;
                    s.StreetName = name;
                    s.Suffix = suffix;
                    s.PostDirectional = postDirection;
                    s.SuiteType = suiteType;
                    s.SuiteNumber = suiteNum;
                }


                // City is only trimmed, with no case change or lookup.
                if (!String.IsNullOrEmpty(city))
                {
                    s.City = city.Trim();
                }


                if (!String.IsNullOrEmpty(zip))
                {
                    zip = zip.Trim();
                    // A trimmed ZIP of five characters or fewer is stored whole. Longer values
                    // keep their first five characters as the ZIP, taken as they are, and gather
                    // only the digits of the rest: "12345-6789" gives ZIP 12345 and extra 6789.
                    if (zip.Length <= 5)
                    {
                        s.ZIP = zip.Trim();
                    }
                    else
                    {
                        s.ZIP = zip.Substring(0, 5);

                        string extra = "";
                        string zipRest = zip.Substring(5, zip.Length - 5);
                        if (zipRest.Length > 0)
                        {
                            for (int i = 0; i < zipRest.Length; i++)
                            {
                                if (char.IsDigit(zipRest[i]))
                                {
                                    extra = extra + zipRest[i];
                                }
                            }

                            if (extra.Length > 0)
                            {

                                // The digit count picks the field: two, three or four digits fill
                                // ZIPPlus2, ZIPPlus3 or ZIPPlus4, five or more fill ZIPPlus5, and
                                // a single digit sets none.
                                if (extra.Length == 2)
                                {
                                    s.ZIPPlus2 = extra;
                                }
                                else if (extra.Length == 3)
                                {
                                    s.ZIPPlus3 = extra;
                                }
                                else if (extra.Length == 4)
                                {
                                    s.ZIPPlus4 = extra;
                                }
                                else if (extra.Length >= 5)
                                {
                                    s.ZIPPlus5 = extra;
                                }

                            }
                        }

                    }
                }


                if (!String.IsNullOrEmpty(state))
                {
                    // State is set only when recognised, and then as its official abbreviation;
                    // unrecognised text leaves State untouched.
                    if (StateUtils.isState(state))
                    {
                        State retState = StateUtils.getStateFromstringOrNull(state);
                        s.State = retState.OfficialAbbreviation;
                        if (!String.IsNullOrEmpty(s.State))
                        {
                            s.State = s.State.Trim();
                        }
                    }

                }



            }
            catch (Exception e)
            {
                // Every failure surfaces as one exception type with this prefix, keeping the
                // original as the inner exception.
                throw new Exception("Exception in normalizeAddress: " + e.Message, e);
            }

            return s;
        }
    }
}
