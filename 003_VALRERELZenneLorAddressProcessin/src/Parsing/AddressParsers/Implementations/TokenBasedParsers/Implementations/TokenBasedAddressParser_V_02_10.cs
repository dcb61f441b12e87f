/*
 * Splits a one-line street address into house number, fraction, directionals, street name, suffix
 * and unit parts, and also fills city, state and ZIP in the same result. The street line is
 * cleaned, upper-cased and split on spaces. A post office box, when the matcher finds one, is
 * recorded first and its tokens are removed. The remaining tokens are read once, left to right,
 * and the passed* flags decide which phase each token belongs to, with neighbouring tokens
 * breaking some ties. The staged lists are then joined with spaces into the result's fields, and
 * any exception after the result is created is rethrown wrapped.
 */
using System;
using System.Collections;

using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Utils.Numbers;

using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes;

using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;

using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations
{

    /// <summary>
    /// Token-based parser that overrides NormalizeAddress and sets the inherited Version; the
    /// parsing rules are spread over the matcher and utility helpers called from that method.
    /// </summary>
    public class TokenBasedAddressParser_V_02_10 : AbstractTokenBasedAddressParser
    {

        public TokenBasedAddressParser_V_02_10()
            : base()
        {
            // Runs after the base constructor, so this value replaces whatever the base left in
            // Version.
            Version = 2.1;
        }


        /// <summary>
        /// Returns a new StreetAddress even when every argument is null or empty. Only the street
        /// line is tokenised; city and ZIP are trimmed, and the state is kept only when the state
        /// helper recognises it.
        /// </summary>
        public override StreetAddress NormalizeAddress(string streetAddress, string city, string state, string zip)
        {

            StreetAddress ret = new StreetAddress();


            try
            {
                // The raw input is stored before any cleaning, so the untouched text stays on the
                // result whatever the parse below decides.
                ret.NonParsedOriginalStreetAddress.NonParsedStreetAddress = streetAddress;


                // Parsing runs only for a non-empty street line; otherwise the street fields keep
                // whatever the StreetAddress constructor gave them, while city, ZIP and state are
                // still processed below.
                if (!string.IsNullOrEmpty(streetAddress))
                {

                    // Final joined value for each part; each stays empty when no token reaches its
                    // list.
                    string stagedNumber = "";
                    string stagedNumberFractional = "";
                    string stagedPreDirectional = "";
                    string stagedStreetName = "";
                    string stagedPostDirectional = "";
                    string stagedSuffix = "";
                    string stagedSuiteType = "";
                    string stagedSuiteNumber = "";

                    // Tokens are gathered in lists first because several parts can take more than
                    // one token, such as a multi-word street name or a suite number written as two
                    // tokens, and some branches replace an earlier entry.
                    ArrayList stagedNumberList = new ArrayList();
                    ArrayList stagedNumberFractionalList = new ArrayList();
                    ArrayList stagedPreDirectionalList = new ArrayList();
                    ArrayList stagedStreetNameList = new ArrayList();
                    ArrayList stagedPostDirectionalList = new ArrayList();
                    ArrayList stagedSuffixList = new ArrayList();
                    ArrayList stagedSuiteTypeList = new ArrayList();
                    ArrayList stagedSuiteNumberList = new ArrayList();

                    // Phase flags, which are only ever switched from false to true within one
                    // call: number, then the single token right after it, then street-name words,
                    // then the unit designator. Later branches are chosen by which of these are
                    // already set.
                    bool passedNumber = false;
                    bool passedDirectionals = false;
                    bool passedStreetNames = false;
                    bool passedUnitDesignators = false;

                    bool tokenTakenAsUnitType = false;

                    // Commas and periods become spaces so "ST." and "4," give clean tokens; "#" is
                    // padded so "#5" splits into the tokens "#" and "5".
                    streetAddress = streetAddress.Replace(",", " ");
                    streetAddress = streetAddress.Replace(".", " ");
                    streetAddress = streetAddress.Replace("#", " # ");

                    // The replacements above can leave runs of spaces; collapsing them to one
                    // keeps Split from producing empty tokens between words.
                    if (streetAddress.Contains("  "))
                        while (streetAddress.Contains("  "))
                            streetAddress = streetAddress.Replace("  ", " ");

                    // Trimming keeps the first and last tokens from being empty, and upper-casing
                    // means every token and every stored part is in upper case.
                    streetAddress = streetAddress.Trim();
                    streetAddress = streetAddress.ToUpper();

                    // An input made only of punctuation and spaces is the empty string by now, so
                    // Split returns one empty token, which the IsNullOrEmpty check in the loop
                    // skips.
                    string[] streetAddressParts = streetAddress.Split(' ');

                    // Box detection runs on the whole token array before the main loop, so box
                    // words and the box number are never read as street parts.
                    PostOfficeBox poBox = PostOfficeBoxMatcher.GetPostOfficeBoxWithNumber(streetAddressParts);

                    if (poBox != null)
                    {
                        ret.HasPostOfficeBox = true;
                        ret.PostOfficeBoxType = poBox.OfficialAbbreviation;
                        ret.PostOfficeBoxNumber = poBox.PostOfficeBoxNumber;

                        // The shorter array is sized on the rule that NumberOfTokens equals the
                        // count of positions from SourceStartPosition to SourceEndPosition
                        // inclusive; if the matcher reports positions 0 to 2 and three tokens for
                        // "PO BOX 12 MAIN", only "MAIN" remains.
                        string[] deleteParts = new string[streetAddressParts.Length - poBox.NumberOfTokens];

                        int temporaryIndex = 0;

                        // Copies each token outside the matched range in its original order;
                        // temporaryIndex is the next free slot in the shorter array.
                        for (int pIndex = 0; pIndex < streetAddressParts.Length; pIndex++)
                        {
                            if (pIndex >= poBox.SourceStartPosition && pIndex <= poBox.SourceEndPosition)
                            {
                                // skip
                            }
                            else
                            {
                                deleteParts[temporaryIndex] = streetAddressParts[pIndex];
                                temporaryIndex++;
                            }
                        }


                        streetAddressParts = deleteParts;
                    }


                    // Single pass over the tokens; the phase flags route each token, and the
                    // neighbours are read for the first directional decision, the
                    // directional-after-suffix check and the final-token suite test.
                    for (int pcount = 0; pcount < streetAddressParts.Length; pcount++)
                    {
                        // When a neighbour does not exist, its string stays empty instead of
                        // reading past the array bounds.
                        bool hasPrev = false;
                        bool hasNext = false;
                        bool hasNextNext = false;


                        if (pcount > 0)
                            hasPrev = true;

                        if (pcount < (streetAddressParts.Length - 1))
                            hasNext = true;

                        // Needs at least two tokens after this one; with four tokens it is true
                        // only at positions 0 and 1.
                        if (pcount < (streetAddressParts.Length - 2))
                            hasNextNext = true;

                        string part = streetAddressParts[pcount];
                        string prev = "";
                        string next = "";
                        string nextnext = "";

                        if (hasPrev)
                            prev = streetAddressParts[pcount - 1];

                        if (hasNext)
                            next = streetAddressParts[pcount + 1];

                        if (hasNextNext)
                            nextnext = streetAddressParts[pcount + 2];



                        if (!string.IsNullOrEmpty(part))
                        {

                            // tokenTakenAsUnitType marks a token that was already consumed as a unit type
                            // within this iteration, so later branches in the same pass do not
                            // reuse it.
                            tokenTakenAsUnitType = false;

                            // Number phase. The token that ends it falls through to the street
                            // block in the same iteration, because passedNumber is tested again
                            // below rather than with else.
                            if (!passedNumber)
                            {
                                // We don't have anything yet we must be here look for
                                if (stagedNumberList.Count == 0)
                                {
                                    // The first numeric or fractional token becomes the house
                                    // number; if the first token is not numeric at all, the phase
                                    // ends at once and Number stays empty.
                                    if (NumberUtils.isNumber(part))
                                    {
                                        // Only if we haven't processed one and there is another we don't put it here
                                        stagedNumberList.Add(part);
                                    }
                                    else if (NumberUtils.isFraction(part))
                                    {
                                        // Only if we haven't processed one and there is another we don't put it here, redundant but safe
                                        stagedNumberList.Add(part);
                                    }

                                    else if (NumberUtils.ContainsNumeral(part))
                                    {
                                        // A token that mixes digits and other characters is split:
                                        // the leading digits become the house number and the rest
                                        // becomes the fractional part. Because the digits come
                                        // back as an int, leading zeros are lost, so a token
                                        // starting with 0012 stages 12.
                                        int leadingNumber = NumberUtils.GetLeadingNumerals(part);

                                        string theRest = NumberUtils.GetTrailingAfterFirstNonNumerals(part);


                                        stagedNumberList.Add(leadingNumber.ToString());

                                        // Strips leading characters that are neither letters nor
                                        // digits, so a remainder of "-B" becomes "B" and a
                                        // remainder made only of such characters becomes empty.
                                        if (!string.IsNullOrEmpty(theRest))
                                            while (theRest.Length > 0 && !(char.IsLetterOrDigit(theRest[0])))
                                            {
                                                theRest = theRest.Substring(1);
                                                // remove the theRest of the junk
                                            }

                                        // The remainder is added even when empty. passedNumber
                                        // stays false here, so the next token can still be added
                                        // as a fraction.
                                        stagedNumberFractionalList.Add(theRest);

                                    }

                                    else
                                    {
                                        // A non-numeric first token ends the number phase and is
                                        // then handled below as the first street token.
                                        passedNumber = true;
                                    }

                                }
                                else
                                {
                                    // Once a number is staged only a fraction may follow, so in
                                    // 123 1/2 MAIN the 1/2 becomes the fractional part and MAIN
                                    // ends the phase.
                                    if (NumberUtils.isFraction(part, false))
                                        stagedNumberFractionalList.Add(part);
                                    else
                                        passedNumber = true;

                                }

                            }

                            // Street phase, entered in the same iteration that ended the number
                            // phase.
                            if (passedNumber)
                            {

                                if (!tokenTakenAsUnitType)
                                {

                                    // Handles exactly one token, the first after the number:
                                    // passedDirectionals is set on every path, so this block never
                                    // runs twice in a call.
                                    if (!passedDirectionals)
                                    {
                                        // A directional here is normally the pre-directional; it
                                        // becomes the street name itself only when it is followed
                                        // by a suffix that is not in turn followed by another
                                        // street word.
                                        if (DirectionalUtils.isDirectional(part))
                                        {
                                            // There are only pre's and post's
                                            if (hasNext)
                                            {
                                                if (hasNextNext)
                                                {
                                                    // Two tokens follow. If both count as suffixes, as
                                                    // in N PARK AVE, N is the pre-directional, PARK then
                                                    // becomes the name and AVE the suffix; the same
                                                    // holds when the next is a suffix and the one after
                                                    // is not a unit designator.
                                                    if (StreetSuffixUtils.isStreetSuffix(next) && StreetSuffixUtils.isStreetSuffix(nextnext))
                                                    {
                                                        //pre
                                                        stagedPreDirectionalList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(part));
                                                        passedDirectionals = true;
                                                    }
                                                    else if (StreetSuffixUtils.isStreetSuffix(next) && !SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(nextnext))
                                                    {
                                                        //pre
                                                        stagedPreDirectionalList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(part));
                                                        passedDirectionals = true;
                                                    }
                                                    else if (StreetSuffixUtils.isStreetSuffix(next))
                                                    {
                                                        //part of street name
                                                        stagedStreetNameList.Add(part);
                                                        passedDirectionals = true;
                                                    }
                                                    else
                                                    {
                                                        //pre
                                                        stagedPreDirectionalList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(part));
                                                        passedDirectionals = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // Only one token follows: before a final suffix, as
                                                    // in N ST, the directional is the street name;
                                                    // otherwise it is the pre-directional.
                                                    if (StreetSuffixUtils.isStreetSuffix(next))
                                                    {
                                                        //part of street name
                                                        stagedStreetNameList.Add(part);
                                                        passedDirectionals = true;
                                                    }
                                                    else
                                                    {
                                                        //pre
                                                        stagedPreDirectionalList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(part));
                                                        passedDirectionals = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                //pre
                                                stagedPreDirectionalList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(part));
                                                // A directional that is the last token is the
                                                // pre-directional, so 123 N leaves the street name
                                                // empty.
                                                passedDirectionals = true;
                                            }
                                        }
                                        else if (StreetSuffixUtils.isStreetSuffix(part))
                                        {
                                            // A suffix word right after the number is stored in
                                            // its full official form as the street name, so a
                                            // following suffix word can still take the suffix
                                            // slot.
                                            string tempName = StreetSuffixUtils.getStreetSuffixOfficialName(part);

                                            stagedStreetNameList.Add(tempName);
                                            passedDirectionals = true;
                                        }
                                        else
                                        {
                                            // Any other token is the first street-name word.
                                            stagedStreetNameList.Add(part);
                                            passedDirectionals = true;

                                        }

                                        passedDirectionals = true;
                                    }
                                    else
                                    {
                                        // Is it a unit label?
                                        if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(part))
                                        {

                                            if (passedStreetNames)
                                            {
                                                if (!passedUnitDesignators)
                                                {
                                                    // So it is a unit label
                                                    stagedSuiteTypeList.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(part));

                                                    passedDirectionals = true;
                                                    passedStreetNames = true;
                                                    passedUnitDesignators = true;
                                                    // Marks the token as used, so the unit check at the
                                                    // end of the passedStreetNames block below does not
                                                    // add it again in this iteration.
                                                    tokenTakenAsUnitType = true;
                                                }
                                            }

                                        }

                                        // Street-name words are appended here until a suffix, a
                                        // post-directional or a unit designator closes the street
                                        // name.
                                        if (!passedStreetNames)
                                        {

                                            if (StreetSuffixUtils.isStreetSuffix(part))
                                            {

                                                // A suffix with no street name yet becomes the name
                                                // in official form; otherwise it becomes the suffix
                                                // and closes the name.
                                                if (stagedStreetNameList.Count == 0)
                                                    stagedStreetNameList.Add(StreetSuffixUtils.getStreetSuffixOfficialName(part));
                                                else
                                                {
                                                    stagedSuffixList.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(part));
                                                    passedStreetNames = true;
                                                }

                                                passedDirectionals = true;

                                            }
                                            else if (DirectionalUtils.isDirectional(part))
                                            {
                                                // A directional is a post-directional when the last
                                                // staged name word is itself a directional, or when
                                                // the previous raw token is not a suffix; right
                                                // after a suffix it joins the name. In MAIN N, N
                                                // becomes the post-directional.
                                                if (stagedStreetNameList.Count == 0)
                                                {
                                                    stagedStreetNameList.Add(part);
                                                }
                                                else
                                                {
                                                    // This is the staged name word, which may be a
                                                    // suffix's official name, while the next check uses
                                                    // the raw previous token.
                                                    string pprev = (string)stagedStreetNameList[stagedStreetNameList.Count - 1];

                                                    if (DirectionalUtils.isDirectional(pprev))
                                                    {
                                                        stagedPostDirectionalList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(part));
                                                        passedStreetNames = true;
                                                    }
                                                    else if (StreetSuffixUtils.isStreetSuffix(prev))
                                                    {
                                                        stagedStreetNameList.Add(part);

                                                    }
                                                    else
                                                    {
                                                        stagedPostDirectionalList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(part));
                                                        passedStreetNames = true;
                                                    }
                                                }
                                                passedDirectionals = true;
                                            }
                                            else
                                            {
                                                // A plain word: the first one starts the name, later
                                                // ones are tested below.
                                                if (stagedStreetNameList.Count == 0)
                                                {
                                                    stagedStreetNameList.Add(part);
                                                }
                                                else
                                                {
                                                    if (StreetSuffixUtils.isStreetSuffix(part))
                                                    {
                                                        stagedSuffixList = new ArrayList();
                                                        stagedSuffixList.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(part));

                                                        passedStreetNames = true;
                                                        passedDirectionals = true;
                                                    }
                                                    else if (DirectionalUtils.isDirectional(part))
                                                    {
                                                        stagedPostDirectionalList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(part));
                                                        passedStreetNames = true;
                                                        passedDirectionals = true;

                                                    }
                                                    else if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(part))
                                                    {
                                                        // A unit designator before any suffix, as in MAIN
                                                        // APT 4, sets the suite type and closes the name, so
                                                        // the next token goes to the suite number.
                                                        stagedSuiteTypeList.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(part));
                                                        passedStreetNames = true;
                                                        passedUnitDesignators = true;
                                                        passedDirectionals = true;

                                                    }
                                                    else if (pcount == (streetAddressParts.Length - 1))
                                                    {
                                                        if (stagedStreetNameList.Count == 0)
                                                        {
                                                            stagedStreetNameList.Add(part);
                                                        }
                                                        // If we still stuck with all these options, and there are more than 1 things in the stagedStreetNameList
                                                        // then we can put it to the suite number.  This means we can't catch streets like "34 42nd Street"
                                                        // or "123 34th Avenue NW" Street is consumed as a WorkStreetNameorType because of how we first look
                                                        // to see if the token is a street suffi This may need to be rethought for performance.
                                                        else
                                                        {

                                                            // Last token after at least one name word: it is a
                                                            // suite number when it is numeric, contains a digit
                                                            // or is shorter than three characters, unless the
                                                            // previous token is a suffix stored as written as
                                                            // the last name word. So MAIN 4B gives suite number
                                                            // 4B, MAIN XY gives suite number XY, and a longer
                                                            // plain word joins the name.
                                                            bool suiteNumberFoundTest = false;
                                                            bool streetNameOnlyTest = false;
                                                            // The numeric and short-token tests below run
                                                            // unless the previous token marks this as part
                                                            // of the street name.
                                                            if (hasPrev)
                                                            {

                                                                if (stagedStreetNameList.Count > 0)
                                                                {

                                                                    // Compares the raw previous token with the last
                                                                    // staged name word, ignoring case; when they match,
                                                                    // that suffix word is part of the name, and this
                                                                    // token is added to the name too.
                                                                    string prevPrev = (string)stagedStreetNameList[stagedStreetNameList.Count - 1];

                                                                    // We must have a suite number, and not 34th St.
                                                                    if (StreetSuffixUtils.isStreetSuffix(prev) && (String.Compare(prevPrev, prev, true) == 0))
                                                                    {
                                                                        streetNameOnlyTest = true;
                                                                    }
                                                                }

                                                            }
                                                            if (streetNameOnlyTest)
                                                            {
                                                                suiteNumberFoundTest = false;
                                                            }
                                                            else if (NumberUtils.isAnyTypeOfNumber(part) || NumberUtils.ContainsNumeral(part))
                                                            {
                                                                suiteNumberFoundTest = true;
                                                            }
                                                            else if (part.Length < 3)
                                                            {
                                                                suiteNumberFoundTest = true;
                                                            }


                                                            if (suiteNumberFoundTest)
                                                            {

                                                                // With no designator seen, the suite type is filled
                                                                // with the helper's official form of "#", so a bare
                                                                // trailing unit still gets a type.
                                                                stagedSuiteNumberList.Add(part);

                                                                if (stagedSuiteTypeList.Count == 0)
                                                                {
                                                                    //This is to catch something like 123 Main St unit 110 ( stet )
                                                                    string uname = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation("#");
                                                                    stagedSuiteTypeList.Add(uname);
                                                                }
                                                            }

                                                            else
                                                            {
                                                                stagedStreetNameList.Add(part);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A plain word that is not the last token extends
                                                        // the name, so a multi-word street name builds up
                                                        // here one word at a time.
                                                        stagedStreetNameList.Add(part);
                                                    }


                                                }
                                            }
                                        }
                                        else
                                        {
                                            // After the name is closed, a later suffix replaces
                                            // the staged one, and the earlier suffix moves into
                                            // the street name in its full official form, so the
                                            // last suffix word wins.
                                            if (StreetSuffixUtils.isStreetSuffix(part))
                                            {
                                                if (stagedSuffixList.Count > 0)
                                                {
                                                    // The staged entry is an abbreviation, so it is
                                                    // turned back into the official name before joining
                                                    // the street name.
                                                    string tempName = StreetSuffixUtils.getStreetSuffixOfficialName((string)stagedSuffixList[0]);
                                                    stagedStreetNameList.Add(tempName);

                                                    stagedSuffixList = new ArrayList();
                                                    stagedSuffixList.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(part));
                                                }
                                                else
                                                {
                                                    stagedSuffixList.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(part));

                                                }

                                                passedStreetNames = true;
                                                passedDirectionals = true;

                                            }
                                            else if (DirectionalUtils.isDirectional(part))
                                            {

                                                // After a unit designator, a directional belongs to
                                                // the unit, so APT N gives suite number N.
                                                if (passedUnitDesignators)
                                                    stagedSuiteNumberList.Add(part);
                                                else if (stagedPostDirectionalList.Count > 0)
                                                {

                                                    // A second post-directional pushes the first into
                                                    // the street name as its primary name and then
                                                    // becomes the only post-directional.
                                                    string temp = (string)stagedPostDirectionalList[0];
                                                    string tempDirectional = DirectionalUtils.getDirectionalFromstringOrNull(temp).PrimaryName;

                                                    stagedStreetNameList.Add(tempDirectional);

                                                    stagedPostDirectionalList = new ArrayList();
                                                    stagedPostDirectionalList.Add(part);
                                                }
                                                else
                                                    stagedPostDirectionalList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(part));

                                                passedStreetNames = true;
                                                passedDirectionals = true;

                                            }
                                            else if (!tokenTakenAsUnitType)
                                            {
                                                // Remaining tokens are unit parts: the first
                                                // designator sets the suite type, and every other
                                                // token is appended to the suite number, so a unit
                                                // written as two plain tokens ends up joined with a
                                                // space.
                                                if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(part))
                                                {
                                                    if (!passedUnitDesignators)
                                                    {
                                                        stagedSuiteTypeList.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(part));
                                                        passedUnitDesignators = true;
                                                    }
                                                }
                                                else
                                                    stagedSuiteNumberList.Add(part);
                                            }

                                        }

                                    }



                                }
                            }
                        }
                    }

                    // Each list is joined with single spaces and trimmed. An empty list gives an
                    // empty string, and an empty entry at either end, such as a blank fractional
                    // remainder, disappears in the trim.
                    for (int ncount = 0; ncount < stagedNumberList.Count; ncount++)
                    {
                        string temp = (string)stagedNumberList[ncount];
                        stagedNumber = stagedNumber + temp + " ";
                    }
                    stagedNumber = stagedNumber.Trim();

                    for (int nfcount = 0; nfcount < stagedNumberFractionalList.Count; nfcount++)
                    {
                        string temp = (string)stagedNumberFractionalList[nfcount];
                        stagedNumberFractional = stagedNumberFractional + temp + " ";
                    }
                    stagedNumberFractional = stagedNumberFractional.Trim();


                    for (int prcount = 0; prcount < stagedPreDirectionalList.Count; prcount++)
                    {
                        string temp = (string)stagedPreDirectionalList[prcount];
                        stagedPreDirectional = stagedPreDirectional + temp + " ";
                    }
                    stagedPreDirectional = stagedPreDirectional.Trim();

                    for (int scount = 0; scount < stagedStreetNameList.Count; scount++)
                    {
                        string temp = (string)stagedStreetNameList[scount];
                        stagedStreetName = stagedStreetName + temp + " ";
                    }
                    stagedStreetName = stagedStreetName.Trim();

                    for (int sscount = 0; sscount < stagedSuffixList.Count; sscount++)
                    {
                        string temp = (string)stagedSuffixList[sscount];
                        stagedSuffix = stagedSuffix + temp + " ";
                    }
                    stagedSuffix = stagedSuffix.Trim();

                    for (int prcount = 0; prcount < stagedPostDirectionalList.Count; prcount++)
                    {
                        string temp = (string)stagedPostDirectionalList[prcount];
                        stagedPostDirectional = stagedPostDirectional + temp + " ";
                    }
                    stagedPostDirectional = stagedPostDirectional.Trim();



                    for (int tcount = 0; tcount < stagedSuiteTypeList.Count; tcount++)
                    {
                        string temp = (string)stagedSuiteTypeList[tcount];
                        stagedSuiteType = stagedSuiteType + temp + " ";
                    }
                    stagedSuiteType = stagedSuiteType.Trim();

                    for (int sncount = 0; sncount < stagedSuiteNumberList.Count; sncount++)
                    {
                        string temp = (string)stagedSuiteNumberList[sncount];
                        stagedSuiteNumber = stagedSuiteNumber + temp + " ";
                    }
                    stagedSuiteNumber = stagedSuiteNumber.Trim();

                    //############################
                    //   Set Property Values
                    //############################

                    ret.Number = stagedNumber;
                    ret.NumberFractional = stagedNumberFractional;
                    ret.PreDirectional = stagedPreDirectional;
                    ret.StreetName = stagedStreetName;
                    ret.Suffix = stagedSuffix;
                    ret.PostDirectional = stagedPostDirectional;
                    ret.SuiteType = stagedSuiteType;
                    ret.SuiteNumber = stagedSuiteNumber;
                    
                }

                // A city made only of spaces passes this check and is stored as an empty string
                // after trimming.
                if (!string.IsNullOrEmpty(city))
                    ret.City = city.Trim();

                if (!string.IsNullOrEmpty(zip))
                {
                    zip = zip.Trim();

                    // Up to five characters are stored as the ZIP as given, without checking for
                    // digits.
                    if (zip.Length <= 5)
                    {
                        ret.ZIP = zip.Trim();
                    }
                    else
                    {
                        // Longer input is split after five characters, and only the digits of the
                        // remainder are kept; their count picks the field. 12345-6789 gives ZIP
                        // 12345 and ZIPPlus4 6789, and 12345-12 gives ZIPPlus2 12.
                        ret.ZIP = zip.Substring(0, 5);
                        string zipPlus = "";

                        string theRest = zip.Substring(5, zip.Length - 5);

                        if (theRest.Length > 0)
                        {
                            for (int t = 0; t < theRest.Length; t++)
                            {
                                if (char.IsDigit(theRest[t]))
                                    zipPlus = zipPlus + theRest[t];
                            }

                            // Zero or one digit sets no extension field, so 123456 stores only
                            // 12345; five or more digits all go into ZIPPlus5.
                            if (zipPlus.Length > 0)
                            {
                                if (zipPlus.Length == 2)
                                    ret.ZIPPlus2 = zipPlus;
                                else if (zipPlus.Length == 3)
                                    ret.ZIPPlus3 = zipPlus;
                                else if (zipPlus.Length == 4)
                                    ret.ZIPPlus4 = zipPlus;
                                else if (zipPlus.Length >= 5)
                                    ret.ZIPPlus5 = zipPlus;
                            }
                        }
                    }

                }

                if (!string.IsNullOrEmpty(state))
                {
                    // An unrecognised state leaves ret.State unset rather than storing the raw
                    // input; a recognised one is stored as its official abbreviation, trimmed when
                    // present.
                    if (StateUtils.isState(state))
                    {
                        State stateObject = StateUtils.getStateFromstringOrNull(state);
                        ret.State = stateObject.OfficialAbbreviation;
                        if (!string.IsNullOrEmpty(ret.State))
                        {
                            ret.State = ret.State.Trim();
                        }
                    }

                }


            }
            catch (Exception e)
            {
                // Every failure inside the try is rethrown as a plain Exception with a prefixed
                // message and the original as InnerException, so the caller gets no partly filled
                // result.
                throw new Exception("Exception in normalizeAddress: " + e.Message, e);
            }

            return ret;

        }



    }


}
