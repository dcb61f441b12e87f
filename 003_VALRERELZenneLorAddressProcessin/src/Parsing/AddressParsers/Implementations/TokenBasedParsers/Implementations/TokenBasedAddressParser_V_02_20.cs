/*
 * Turns a free-form street line plus city, state and ZIP into a StreetAddress with separate house
 * number, directional, street name, suffix and unit fields. The street line is cleaned and split
 * into upper-case tokens, and any post office box span is lifted out first. A single left-to-right
 * pass then sorts the remaining tokens into lists, steered by flags that record how far into the
 * address the scan has got. Each list is finally joined with single spaces into its field. City,
 * ZIP and state are handled independently afterwards, so they are filled even when the street line
 * is empty.
 */
using System;
using System.Collections;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations
{
    /// <summary>
    /// Overrides only NormalizeAddress; everything else is inherited from
    /// AbstractTokenBasedAddressParser.
    /// </summary>
    public class TokenBasedAddressParser_V_02_20 : AbstractTokenBasedAddressParser
    {
        public TokenBasedAddressParser_V_02_20()
            : base()
        {
            // Assigned after the base constructor finishes, so 2.2 replaces any version set there.
            Version = 2.2;
        }

        /// <summary>
        /// Any of the four inputs may be null or empty: an empty street line leaves every street
        /// field at its starting value, and city, ZIP and state are each skipped when empty.
        /// </summary>
        public override StreetAddress NormalizeAddress(string streetAddress, string city, string state, string zip)
        {
            StreetAddress ret = new StreetAddress();

            try
            {
                // The raw input is kept before any cleanup, including when it is null or empty.
                ret.NonParsedOriginalStreetAddress.NonParsedStreetAddress = streetAddress;

                if (!string.IsNullOrEmpty(streetAddress))
                {
                    
                    // Built with the caller's state; it is used below to consume a name
                    // pre-qualifier, possibly spanning several tokens, in one step.
                    NamePreQualifierMatcher nameMatcher = new NamePreQualifierMatcher(true, state);

                    // Each string ending in S is the space-joined form of the matching list below,
                    // built after the scan.
                    string finalOrFractionalNumberS = "";
                    string fractionalNumberS = "";

                    string orderedDirectionalsS = "";
                    string streetNameS = "";
                    string reverseOrderedDirectionalsS = "";

                    string finalStreetSuffixS = "";

                    string finalSecondaryAddressDesignatorS = "";

                    string finalSecondaryAddressNumberS = "";

                    // Token buckets filled during the scan; numbers holds at most one entry
                    // because it is only added to while empty, while the others can collect
                    // several tokens.
                    ArrayList numbers = new ArrayList();
                    ArrayList fractions = new ArrayList();
                    ArrayList streets = new ArrayList();
                    ArrayList reverseOrderedDirectionals = new ArrayList();
                    ArrayList orderedDirectionals = new ArrayList();
                    ArrayList suffixes = new ArrayList();
                    ArrayList secondaryAddressDesignators = new ArrayList();
                    ArrayList secondaryAddressValues = new ArrayList();

                    // hitFirstStreet ends the house-number phase; hitSecondary is set once the
                    // first street token or a name pre-qualifier has been handled; hitDirectional
                    // is set once a suffix, a post-directional or a unit designator has closed the
                    // street name; hitSecondaryUnit marks that a unit designator is recorded.
                    bool hitFirstStreet = false;
                    bool hitSecondary = false;
                    bool hitDirectional = false;
                    bool hitSecondaryUnit = false;
                    bool hitPotentialSecondaryUnitValue = false;

                    //is this condition problematic if replaced with a space?
                    streetAddress = streetAddress.Replace(",", " ");
                    // Periods and double quotes become spaces, the same as commas.
                    streetAddress = streetAddress.Replace(".", " ");
                    streetAddress = streetAddress.Replace("\"", " ");
                    // # is padded with spaces so it always splits into its own token, even in
                    // forms like APT#4 or #4.
                    streetAddress = streetAddress.Replace("#", " # ");
                    // have to put # in front to apply other rules to it
                    if (streetAddress.Contains("  "))
                    {
                        // Replacing repeatedly collapses any run of spaces to one, so the Split
                        // below yields no empty tokens unless nothing but spaces remains.
                        while (streetAddress.Contains("  "))
                        {
                            streetAddress = streetAddress.Replace("  ", " ");
                        }
                    }
                    // Without the trim a leading or trailing space would leave an empty token at
                    // an end after Split.
                    streetAddress = streetAddress.Trim();
                    // Upper-casing happens before any matching, so every later comparison and
                    // every token stored in the lists is upper case.
                    streetAddress = streetAddress.ToUpper();
                    // For "123 Main St., Apt #4" the tokens are 123, MAIN, ST, APT, #, 4.
                    string[] streetAddressTokens = streetAddress.Split(' ');

                    // A matched post office box is recorded on the result and its tokens are
                    // removed before the main scan, so box words and the box number are never read
                    // as a house number or street words.
                    PostOfficeBox pob = PostOfficeBoxMatcher.GetPostOfficeBoxWithNumber(streetAddressTokens);
                    if (pob != null)
                    {
                        ret.HasPostOfficeBox = true;
                        ret.PostOfficeBoxType = pob.OfficialAbbreviation;
                        ret.PostOfficeBoxNumber = pob.PostOfficeBoxNumber;

                        // The copy assumes NumberOfTokens equals the inclusive span from
                        // SourceStartPosition to SourceEndPosition; e.g. tokens PO, BOX, 12, MAIN,
                        // ST with a match spanning positions 0 to 2 and NumberOfTokens 3 leave
                        // MAIN, ST.
                        string[] newStreetAddressTokens = new string[streetAddressTokens.Length - pob.NumberOfTokens];
                        // animate is the write index into the shortened array.
                        int animate = 0;
                        for (int i = 0; i < streetAddressTokens.Length; i++)
                        {
                            if (i < pob.SourceStartPosition || i > pob.SourceEndPosition)
                            {
                                newStreetAddressTokens[animate] = streetAddressTokens[i];
                                animate++;
                            }
                        }
                        streetAddressTokens = newStreetAddressTokens;
                    }

                    // i can also be advanced inside the loop when a name pre-qualifier spanning
                    // several tokens is consumed.
                    for (int i = 0; i < streetAddressTokens.Length; i++)
                    {
                        // Neighbors beyond either end are read as empty strings; hasNextNext is
                        // true only when index i + 2 exists.
                        bool hasPrevious = i > 0;
                        bool hasNext = i < streetAddressTokens.Length - 1;
                        bool hasNextNext = i < streetAddressTokens.Length - 2;

                        string current = streetAddressTokens[i];
                        string prev = "";
                        string next = "";
                        string nextnext = "";
                        if (hasPrevious)
                        {
                            prev = streetAddressTokens[i - 1];
                        }
                        if (hasNext)
                        {
                            next = streetAddressTokens[i + 1];
                        }
                        if (hasNextNext)
                        {
                            nextnext = streetAddressTokens[i + 2];
                        }
                        
                        // Empty only when the cleaned line had no text at all, leaving a single
                        // empty token; skipping it leaves every street field empty.
                        if (!string.IsNullOrEmpty(current))
                        {
                            // Reset for every token, so the flag only stops the same token from
                            // being handled twice within this iteration.
                            hitPotentialSecondaryUnitValue = false;

                            // House-number phase: runs until the first token that cannot be part
                            // of the number.
                            if (!hitFirstStreet)
                            {
                                // The first numeric, fractional or digit-bearing token becomes the
                                // house number.
                                if (numbers.Count == 0)
                                {
                                    if (NumberUtils.isNumber(current))
                                    {
                                        numbers.Add(current);
                                    }
                                    else if (NumberUtils.isFraction(current))
                                    {
                                        numbers.Add(current);
                                    }
                                    else if (NumberUtils.ContainsNumeral(current))
                                    {
                                        // Mixed tokens are split: leading digits go to numbers and
                                        // the remainder to fractions; GetLeadingNumerals returns
                                        // an int, so leading zeros do not survive, and leading
                                        // non-alphanumerics of the remainder are stripped, e.g. a
                                        // remainder of "-A" becomes "A".
                                        int ln = NumberUtils.GetLeadingNumerals(current);
                                        string trail = NumberUtils.GetTrailingAfterFirstNonNumerals(current);
                                        numbers.Add(ln.ToString());
                                        if (!string.IsNullOrEmpty(trail))
                                        {
                                            while (trail.Length > 0 && !Char.IsLetterOrDigit(trail[0]))
                                            {
                                                trail = trail.Substring(1);
                                            }
                                        }
                                        // Added even when empty; an empty entry vanishes when the
                                        // list is joined and trimmed.
                                        fractions.Add(trail);
                                    }
                                    else
                                    {
                                        // A token without digits ends the number phase and,
                                        // because hitFirstStreet is now true, is handled by the
                                        // street logic below in this same iteration.
                                        hitFirstStreet = true;
                                    }
                                }
                                else
                                {
                                    // After the house number only fraction tokens are taken, such
                                    // as the 1/2 in "12 1/2 ELM" when isFraction accepts it;
                                    // anything else starts the street in this same iteration.
                                    if (NumberUtils.isFraction(current, false))
                                    {
                                        fractions.Add(current);
                                    }
                                    else
                                    {
                                        hitFirstStreet = true;
                                    }
                                }
                            }

                            if (hitFirstStreet)
                            {
                                if (!hitPotentialSecondaryUnitValue)
                                {
                                    // A name pre-qualifier starting here is consumed whole: a
                                    // single-token match contributes its official abbreviation,
                                    // then any non-empty Name is appended; a match of two or more
                                    // tokens contributes only its Name.
                                    if (nameMatcher.HasMatchStartingAt(i, streetAddressTokens))
                                    {
                                        NamePreQualifier bnp = (NamePreQualifier)nameMatcher.GetLongestMatchWithName(i, streetAddressTokens);
                                        if (bnp != null)
                                        {
                                            if (bnp.NumberOfMatchTokens == 1)
                                            {
                                                streets.Add(bnp.OfficialAbbreviation);
                                            }
                                            if (!string.IsNullOrEmpty(bnp.Name))
                                            {
                                                streets.Add(bnp.Name);
                                            }
                                            // Moves i to the last consumed token so the loop's
                                            // increment resumes after the match; e.g.
                                            // NumberOfTokensIncludingName 3 at i = 2 sets i to 4,
                                            // and scanning resumes at 5.
                                            i = i + bnp.NumberOfTokensIncludingName - 1;
                                            // Setting hitSecondary here means the first-token
                                            // rules below never run after a pre-qualifier.
                                            hitSecondary = true;
                                        }
                                    }
                                    else if (!hitSecondary && !hitPotentialSecondaryUnitValue)
                                    {
                                        // First street token: a directional here is either a
                                        // pre-directional or the street name itself, decided by
                                        // looking one or two tokens ahead.
                                        if (DirectionalUtils.isDirectional(current))
                                        {
                                            if (hasNext)
                                            {
                                                if (hasNextNext)
                                                {
                                                    // With two tokens ahead, the directional becomes the
                                                    // street name only when the next token is a suffix
                                                    // and the one after it is a unit designator but not
                                                    // a suffix, e.g. W in "100 W ST APT 5" taking ST as
                                                    // a suffix and APT as a designator; every other case
                                                    // gives a pre-directional, such as N in "100 N ELM
                                                    // ST" when ELM is not a suffix.
                                                    if (StreetSuffixUtils.isStreetSuffix(next) && StreetSuffixUtils.isStreetSuffix(nextnext))
                                                    {
                                                        orderedDirectionals.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(current));
                                                        hitFirstStreet = true;
                                                    }
                                                    else if (StreetSuffixUtils.isStreetSuffix(next) && !SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(nextnext))
                                                    {
                                                        orderedDirectionals.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(current));
                                                        hitFirstStreet = true;
                                                    }
                                                    else if (StreetSuffixUtils.isStreetSuffix(next))
                                                    {
                                                        streets.Add(current);
                                                        hitFirstStreet = true;
                                                    }
                                                    else
                                                    {
                                                        orderedDirectionals.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(current));
                                                        hitFirstStreet = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // With exactly one token ahead, a following suffix
                                                    // makes the directional the street name, e.g. "10
                                                    // NORTH ST" gives street NORTH and leaves ST to the
                                                    // suffix rules; otherwise it is a pre-directional.
                                                    if (StreetSuffixUtils.isStreetSuffix(next))
                                                    {
                                                        streets.Add(current);
                                                        hitFirstStreet = true;
                                                    }
                                                    else
                                                    {
                                                        orderedDirectionals.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(current));
                                                        hitFirstStreet = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A directional that is the last token is taken as a
                                                // pre-directional, leaving the street name empty.
                                                orderedDirectionals.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(current));
                                                hitFirstStreet = true;
                                            }
                                        }
                                        else if (StreetSuffixUtils.isStreetSuffix(current))
                                        {
                                            // A suffix word in first position is the street name,
                                            // stored in its official full form rather than as
                                            // typed.
                                            string suffix = StreetSuffixUtils.getStreetSuffixOfficialName(current);
                                            streets.Add(suffix);
                                            hitFirstStreet = true;
                                        }
                                        else
                                        {
                                            streets.Add(current);
                                            hitFirstStreet = true;
                                        }
                                        // Set for every outcome above, so this first-token branch
                                        // is entered at most once per address.
                                        hitSecondary = true;
                                    }
                                    else
                                    {
                                        // A unit designator is taken here only once the street
                                        // name is closed and no unit is recorded yet;
                                        // hitPotentialSecondaryUnitValue then keeps the branches
                                        // below from adding it again in this iteration.
                                        if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(current))
                                        {
                                            if (hitDirectional)
                                            {
                                                if (!hitSecondaryUnit)
                                                {
                                                    secondaryAddressDesignators.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(current));
                                                    hitFirstStreet = true;
                                                    hitSecondary = true;
                                                    hitDirectional = true;
                                                    hitSecondaryUnit = true;
                                                    hitPotentialSecondaryUnitValue = true;
                                                }
                                            }
                                        }

                                        // Still inside the street name: the token may close it as
                                        // a suffix, a post-directional or a unit designator, or
                                        // extend it.
                                        if (!hitDirectional)
                                        {
                                            if (StreetSuffixUtils.isStreetSuffix(current))
                                            {
                                                // A suffix closes the name only when some street
                                                // word exists; with none, e.g. after a
                                                // pre-directional, the suffix word itself becomes
                                                // the street name in full form.
                                                if (streets.Count > 0)
                                                {
                                                    suffixes.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(current));
                                                    hitDirectional = true;
                                                }
                                                else
                                                {
                                                    streets.Add(StreetSuffixUtils.getStreetSuffixOfficialName(current));
                                                }
                                                hitFirstStreet = true;
                                                hitSecondary = true;
                                            }
                                            else if (DirectionalUtils.isDirectional(current))
                                            {
                                                // The first street word may itself be a directional;
                                                // after a street word that is a directional, the
                                                // token is a post-directional; right after a suffix
                                                // token it joins the name; otherwise it is the
                                                // post-directional, e.g. N in "5 ELM N".
                                                if (streets.Count == 0)
                                                {
                                                    streets.Add(current);
                                                }
                                                else
                                                {
                                                    string lastAdd = (string)streets[streets.Count - 1];
                                                    if (DirectionalUtils.isDirectional(lastAdd))
                                                    {
                                                        reverseOrderedDirectionals.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(current));
                                                        hitDirectional = true;
                                                    }
                                                    else if (StreetSuffixUtils.isStreetSuffix(prev))
                                                    {
                                                        streets.Add(current);
                                                    }
                                                    else
                                                    {
                                                        reverseOrderedDirectionals.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(current));
                                                        hitDirectional = true;
                                                    }
                                                }
                                                hitFirstStreet = true;
                                                hitSecondary = true;
                                            }
                                            else
                                            {
                                                if (streets.Count == 0)
                                                {
                                                    streets.Add(current);
                                                }
                                                else
                                                {
                                                    if (StreetSuffixUtils.isStreetSuffix(current))
                                                    {
                                                        suffixes = new ArrayList();
                                                        suffixes.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(current));
                                                        hitDirectional = true;
                                                        hitFirstStreet = true;
                                                        hitSecondary = true;
                                                    }
                                                    else if (DirectionalUtils.isDirectional(current))
                                                    {
                                                        reverseOrderedDirectionals.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(current));
                                                        hitDirectional = true;
                                                        hitFirstStreet = true;
                                                        hitSecondary = true;
                                                    }
                                                    else if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(current))
                                                    {
                                                        secondaryAddressDesignators.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(current));
                                                        hitDirectional = true;
                                                        hitSecondaryUnit = true;
                                                        hitFirstStreet = true;
                                                        hitSecondary = true;
                                                    }
                                                    else if (i == streetAddressTokens.Length - 1)
                                                    {
                                                        if (streets.Count == 0)
                                                        {
                                                            streets.Add(current);
                                                        }
                                                        else
                                                        {
                                                            bool addValue = false;
                                                            if (NumberUtils.isAnyTypeOfNumber(current) || NumberUtils.ContainsNumeral(current))
                                                            {
                                                                addValue = true;
                                                            }
                                                            else if (current.Length < 3)
                                                            {
                                                                addValue = true;
                                                            }

                                                            //tried to correct incorrect parse like "230 CENTRAL TOWER I"
                                                            if (hasPrevious)
                                                            {
                                                                if (streets.Count > 0)
                                                                {
                                                                    string possiblePrevious = (string)streets[streets.Count - 1];
                                                                    // The short-token rule is dropped when the last
                                                                    // street word is a suffix spelled exactly as its
                                                                    // official full name; e.g. "10 N AVENUE B" keeps
                                                                    // street AVENUE B, taking N as a pre-directional,
                                                                    // AVENUE as a suffix whose full name is AVENUE, and
                                                                    // B as neither a designator, suffix nor directional.
                                                                    if (StreetSuffixUtils.isStreetSuffix(possiblePrevious))
                                                                    {
                                                                        string fullName = StreetSuffixUtils.getStreetSuffixOfficialName(possiblePrevious);
                                                                        if (string.Compare(possiblePrevious, fullName, true) == 0)
                                                                        {
                                                                            addValue = false;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            if (addValue)
                                                            {
                                                                secondaryAddressValues.Add(current);
                                                                if (secondaryAddressDesignators.Count == 0)
                                                                {
                                                                    string desig = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation("#");
                                                                    secondaryAddressDesignators.Add(desig);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                streets.Add(current);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Any other word before the last token extends the
                                                        // street name.
                                                        streets.Add(current);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A further suffix means the earlier one belonged to
                                            // the name: it is moved into the street name in full
                                            // form and the new token becomes the only suffix; e.g.
                                            // "5 OAK HILL RD", with HILL and RD both suffixes,
                                            // gives street OAK followed by the full name of HILL's
                                            // abbreviation, and suffix RD.
                                            if (StreetSuffixUtils.isStreetSuffix(current))
                                            {
                                                if (suffixes.Count > 0)
                                                {
                                                    string suffixShouldBeOne = StreetSuffixUtils.getStreetSuffixOfficialName((string)suffixes[0]);
                                                    streets.Add(suffixShouldBeOne);
                                                    suffixes = new ArrayList();
                                                    suffixes.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(current));
                                                }
                                                else
                                                {
                                                    suffixes.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(current));
                                                }
                                                hitDirectional = true;
                                                hitFirstStreet = true;
                                                hitSecondary = true;
                                            }
                                            else if (DirectionalUtils.isDirectional(current))
                                            {
                                                // After a unit designator a directional becomes the
                                                // unit value, e.g. the N in "APT N", except a token
                                                // that is also a designator with the same official
                                                // abbreviation as the last one recorded, which is
                                                // dropped.
                                                if (hitSecondaryUnit)
                                                {
                                                    if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(current))
                                                    {
                                                        if (secondaryAddressDesignators.Count > 0)
                                                        {
                                                            string current_sadU = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(current);
                                                            string po = (string)secondaryAddressDesignators[secondaryAddressDesignators.Count - 1];
                                                            if (string.Compare(po, current_sadU, true) != 0)
                                                            {
                                                                secondaryAddressValues.Add(current);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            secondaryAddressValues.Add(current);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        secondaryAddressValues.Add(current);
                                                    }
                                                }
                                                else
                                                {
                                                    // Without a unit, a second directional moves the
                                                    // first post-directional into the street name by its
                                                    // PrimaryName and keeps the current token, as typed,
                                                    // as the new post-directional.
                                                    if (reverseOrderedDirectionals.Count > 0)
                                                    {
                                                        string po = (string)reverseOrderedDirectionals[0];
                                                        string preked = DirectionalUtils.getDirectionalFromstringOrNull(po).PrimaryName;
                                                        streets.Add(preked);
                                                        reverseOrderedDirectionals = new ArrayList();
                                                        reverseOrderedDirectionals.Add(current);
                                                    }
                                                    else
                                                    {
                                                        reverseOrderedDirectionals.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(current));
                                                    }

                                                }
                                                hitFirstStreet = true;
                                                hitSecondary = true;
                                            }
                                            else if (!hitPotentialSecondaryUnitValue)
                                            {
                                                // Only the first designator is kept and later ones
                                                // are ignored, while every other token is appended
                                                // to the unit value; e.g. "123 MAIN ST APT # 4"
                                                // gives designator APT and unit 4, taking ST as a
                                                // suffix and APT and # as designators.
                                                if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(current))
                                                {
                                                    if (!hitSecondaryUnit)
                                                    {
                                                        secondaryAddressDesignators.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(current));
                                                        hitSecondaryUnit = true;
                                                    }
                                                }
                                                else
                                                {
                                                    secondaryAddressValues.Add(current);
                                                    if (secondaryAddressDesignators.Count == 0)
                                                    {
                                                        string desig = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation("#");
                                                        secondaryAddressDesignators.Add(desig);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }// for

                    // Each list is joined with single spaces and trimmed; an empty list gives an
                    // empty string, and several entries, such as two unit values, stay
                    // space-separated.
                    for (int i = 0; i < numbers.Count; i++)
                    {
                        string item = (string)numbers[i];
                        finalOrFractionalNumberS = finalOrFractionalNumberS + item + " ";
                    }
                    finalOrFractionalNumberS = finalOrFractionalNumberS.Trim();

                    for (int i = 0; i < fractions.Count; i++)
                    {
                        string item = (string)fractions[i];
                        fractionalNumberS = fractionalNumberS + item + " ";
                    }
                    fractionalNumberS = fractionalNumberS.Trim();

                    for (int i = 0; i < orderedDirectionals.Count; i++)
                    {
                        string item = (string)orderedDirectionals[i];
                        orderedDirectionalsS = orderedDirectionalsS + item + " ";
                    }
                    orderedDirectionalsS = orderedDirectionalsS.Trim();

                    for (int i = 0; i < streets.Count; i++)
                    {
                        string item = (string)streets[i];
                        streetNameS = streetNameS + item + " ";
                    }
                    streetNameS = streetNameS.Trim();

                    for (int i = 0; i < suffixes.Count; i++)
                    {
                        string item = (string)suffixes[i];
                        finalStreetSuffixS = finalStreetSuffixS + item + " ";
                    }
                    finalStreetSuffixS = finalStreetSuffixS.Trim();

                    for (int i = 0; i < reverseOrderedDirectionals.Count; i++)
                    {
                        string item = (string)reverseOrderedDirectionals[i];
                        reverseOrderedDirectionalsS = reverseOrderedDirectionalsS + item + " ";
                    }
                    reverseOrderedDirectionalsS = reverseOrderedDirectionalsS.Trim();

                    for (int i = 0; i < secondaryAddressDesignators.Count; i++)
                    {
                        string item = (string)secondaryAddressDesignators[i];
                        finalSecondaryAddressDesignatorS = finalSecondaryAddressDesignatorS + item + " ";
                    }
                    finalSecondaryAddressDesignatorS = finalSecondaryAddressDesignatorS.Trim();

                    for (int i = 0; i < secondaryAddressValues.Count; i++)
                    {
                        string item = (string)secondaryAddressValues[i];
                        finalSecondaryAddressNumberS = finalSecondaryAddressNumberS + item + " ";
                    }
                    finalSecondaryAddressNumberS = finalSecondaryAddressNumberS.Trim();

                    // Reached only for a non-empty street line; otherwise these fields keep the
                    // values StreetAddress starts with.
                    ret.Number = finalOrFractionalNumberS;
                    ret.NumberFractional = fractionalNumberS;
                    ret.PreDirectional = orderedDirectionalsS;
                    ret.StreetName = streetNameS;
                    ret.Suffix = finalStreetSuffixS;
                    ret.PostDirectional = reverseOrderedDirectionalsS;
                    ret.SuiteType = finalSecondaryAddressDesignatorS;
                    ret.SuiteNumber = finalSecondaryAddressNumberS;
                }

                // City is only trimmed, never validated or case-changed.
                if (!string.IsNullOrEmpty(city))
                {
                    ret.City = city.Trim();
                }

                // The first five characters become the ZIP without any digit check, and only the
                // digits after them are kept as the extension; e.g. "12345-6789" gives ZIP 12345
                // and ZIPPlus4 6789, while "123456" leaves one digit, which matches no field and
                // is dropped.
                if (!string.IsNullOrEmpty(zip))
                {
                    zip = zip.Trim();
                    if (zip.Length <= 5)
                    {
                        ret.ZIP = zip.Trim();
                    }
                    else
                    {
                        ret.ZIP = zip.Substring(0, 5);

                        string plus = "";
                        string post = zip.Substring(5, zip.Length - 5);
                        if (post.Length > 0)
                        {
                            for (int i = 0; i < post.Length; i++)
                            {
                                if (Char.IsDigit(post[i]))
                                {
                                    plus = plus + post[i];
                                }
                            }
                            if (plus.Length > 0)
                            {
                                // Two, three and four digits fill ZIPPlus2, ZIPPlus3 and ZIPPlus4;
                                // five or more all go to ZIPPlus5.
                                if (plus.Length == 2)
                                {
                                    ret.ZIPPlus2 = plus;
                                }
                                else if (plus.Length == 3)
                                {
                                    ret.ZIPPlus3 = plus;
                                }
                                else if (plus.Length == 4)
                                {
                                    ret.ZIPPlus4 = plus;
                                }
                                else if (plus.Length >= 5)
                                {
                                    ret.ZIPPlus5 = plus;
                                }
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(state))
                {
                    // State is set only when StateUtils recognizes it, and then as its official
                    // abbreviation; an unrecognized state leaves State untouched.
                    if (StateUtils.isState(state))
                    {
                        State s = StateUtils.getStateFromstringOrNull(state);
                        ret.State = s.OfficialAbbreviation;
                        if(!string.IsNullOrEmpty(ret.State))
                        {
                            ret.State = ret.State.Trim();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure surfaces as a plain Exception whose message names the method and
                // whose InnerException is the original, so the original stack trace is still
                // reachable.
                throw new Exception("Exception in normalizeAddress: " + e.Message, e);
            }

            return ret;
        }
    }
}
