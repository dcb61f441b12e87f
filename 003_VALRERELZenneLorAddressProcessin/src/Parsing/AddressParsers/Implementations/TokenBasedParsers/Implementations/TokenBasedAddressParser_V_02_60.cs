/*
 * Splits a one-line postal street address into house number, fraction, pre-directional, street
 * name, suffix, post-directional, unit type and unit value, and returns them in a StreetAddress
 * together with city, ZIP parts and state. ParseStreetAddress first normalizes punctuation and
 * case. It then strips highway contract route, star route, rural route and post office box tokens
 * off the token array using matcher classes, accepting each match only under its own conditions.
 * The remaining tokens go through one left-to-right loop: a number phase collects the house
 * number, and a right-hand phase classifies each later token using flags carried between
 * iterations and look-ahead at its neighbours. The per-component lists are finally joined into
 * strings, and ZIP and state are handed to the base class's ParseZip and ParseState.
 */
using System;
using System.Collections;




using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Utils.Numbers;

using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.AbstractClasses;

using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations
{
    /// <summary>
    /// Parser variant whose added behaviour is the ParseStreetAddress override. All intermediate
    /// parsing state lives in locals of that method, so one call's token lists and flags never leak
    /// into the next call on the same instance.
    /// </summary>
    public class TokenBasedAddressParser_V_02_60 : AbstractTokenBasedAddressParser
    {
        /// <summary>
        /// Runs the base constructor first and only then sets the version. Any value the base
        /// constructor gave Version is therefore replaced.
        /// </summary>
        public TokenBasedAddressParser_V_02_60()
            : base()
        {
            // Version identifies this parser as 2.60.
            Version = 2.60;
        }

        /// <summary>
        /// Always returns a new StreetAddress, including when streetAddress is null or empty. In
        /// that case only city, ZIP and state are filled, and they skip the quote and underscore
        /// cleanup that the non-empty branch applies. Any exception raised inside, such as the
        /// suffix-abbreviation check, reaches the caller wrapped with a prefixed message.
        /// </summary>
        public override Common.Addresses.StreetAddress ParseStreetAddress(string streetAddress, string city, string state, string zip)
        {
            Common.Addresses.StreetAddress ret = new Common.Addresses.StreetAddress();
            try
            {
                // Stores the caller's text exactly as passed, before whitespace cleanup,
                // punctuation replacement or uppercasing change the working copy.
                ret.NonParsedOriginalStreetAddress.NonParsedStreetAddress = streetAddress;

                // The whole token pipeline runs only for a non-empty street line. City, ZIP and
                // state are handled after this block either way.
                if (!String.IsNullOrEmpty(streetAddress))
                {
                    // Built once per call from the state, so name prequalifier lookups in the
                    // right-hand phase can depend on it. It receives state before the whitespace
                    // and quote cleanup below, so it sees the caller's spelling.
                    NamePreQualifierMatcher namePreQualifierMatcher = new NamePreQualifierMatcher(true, state);

                    // Final string for each output component. Each starts empty and is filled only
                    // by the join loops after the token scan, so a component with no tokens ends
                    // as an empty string.
                    string nbr = "";
                    string nbrFrac = "";
                    string dirPre = "";
                    string sName = "";
                    string dirPost = "";
                    string sType = "";
                    string type = "";
                    string val = "";

                    // One list per output component. Tokens are appended in the order the loop
                    // classifies them and joined with spaces at the end, so append order is output
                    // order. sTypeArr and dirPostArr are sometimes swapped for a new list when an
                    // earlier entry turns out to belong to the street name.
                    ArrayList nbrArr = new ArrayList();
                    ArrayList nbrFracArr = new ArrayList();
                    ArrayList dirPreArr = new ArrayList();
                    ArrayList strArr = new ArrayList();
                    ArrayList sTypeArr = new ArrayList();
                    ArrayList dirPostArr = new ArrayList();
                    ArrayList typeArr = new ArrayList();
                    ArrayList valArr = new ArrayList();

                    // Flags shared across loop iterations. doingRHS turns on when the house-number
                    // phase ends. hasDirPre means the first right-hand token has been placed,
                    // which routes later tokens away from the prefix rules. hasStreetSuffix means
                    // a suffix or post-directional has closed the name, so further words are
                    // treated as secondary information. hasRHS means a unit type has been
                    // recorded.
                    bool doingRHS = false;
                    bool hasStreetSuffix = false;
                    bool hasDirPre = false;
                    bool hasRHS = false;

                    // Whitespace cleanup runs on all four inputs here. City, state and zip get
                    // their further cleanup only inside this non-empty street branch.
                    streetAddress = StringUtils.CleanWhitespaces(streetAddress);
                    city = StringUtils.CleanWhitespaces(city);
                    state = StringUtils.CleanWhitespaces(state);
                    zip = StringUtils.CleanWhitespaces(zip);

                    if (!String.IsNullOrEmpty(streetAddress))
                    {
                        // Commas, underscores, asterisks, periods and double quotes become spaces,
                        // so they act as token separators once the line is split.
                        streetAddress = streetAddress.Replace(",", " ");
                        streetAddress = streetAddress.Replace("_", " ");
                        streetAddress = streetAddress.Replace("*", " ");
                        // A hyphen gains a space before it, so "123-A" splits into "123" and "-A".
                        // The leading hyphen later marks the piece as a continuation: as a
                        // fraction in the number phase, or glued back without a space when name
                        // words are joined.
                        streetAddress = streetAddress.Replace("-", " -");
                        streetAddress = streetAddress.Replace(".", " ");
                        streetAddress = streetAddress.Replace("\"", " ");
                        // The hash sign is padded on both sides so it is always its own token. For
                        // example, "APT#5" becomes the three tokens "APT", "#" and "5".
                        streetAddress = streetAddress.Replace("#", " # ");

                        //remove quotes if existing in street street name
                        streetAddress = streetAddress.Replace("'", "");
                        streetAddress = streetAddress.Replace("\"", "");
                    }

                    // City, state and zip lose apostrophes and double quotes, and their
                    // underscores become spaces. Commas, periods and hyphens in these fields are
                    // left as they are.
                    if (!String.IsNullOrEmpty(city))
                    {
                        city = city.Replace("'", "");
                        city = city.Replace("_", " ");
                        city = city.Replace("\"", "");
                    }
                    if (!String.IsNullOrEmpty(state))
                    {
                        state = state.Replace("'", "");
                        state = state.Replace("_", " ");
                        state = state.Replace("\"", "");
                    }
                    if (!String.IsNullOrEmpty(zip))
                    {
                        zip = zip.Replace("'", "");
                        zip = zip.Replace("_", " ");
                        zip = zip.Replace("\"", "");
                    }

                    // The replacement is repeated until no double space remains, because one pass
                    // only halves a run of spaces: three spaces become two. This ensures the
                    // single-space split below never yields empty tokens between words.
                    if (streetAddress.Contains("  "))
                    {
                        while (streetAddress.Contains("  "))
                        {
                            streetAddress = streetAddress.Replace("  ", " ");
                        }
                    }

                    //clean string
                    streetAddress = streetAddress.Trim();
                    // Uppercasing here means every later comparison, ordinal fix and utility
                    // lookup sees capitals only.
                    streetAddress = streetAddress.ToUpper();

                    // Ordinals split by a space are rejoined so the number and its ending form one
                    // token, e.g. "W 1 ST AVE" becomes "W 1ST AVE". The "1 ST" pattern needs a
                    // space before the digit, but "2 ND " and "3 RD " match after any character,
                    // so "23 RD ST" also becomes "23RD ST". Replace rewrites every occurrence.
                    if (streetAddress.Contains(" 1 ST "))
                    {
                        streetAddress = streetAddress.Replace(" 1 ST ", " 1ST ");
                    }
                    if (streetAddress.Contains("3 RD "))
                    {
                        streetAddress = streetAddress.Replace("3 RD ", "3RD ");
                    }
                    if (streetAddress.Contains("2 ND "))
                    {
                        streetAddress = streetAddress.Replace("2 ND ", "2ND ");
                    }
                    // "TH" is joined only when the character before the first " TH " is a digit,
                    // as in "17 TH TER" becoming "17TH TER". Once that first occurrence qualifies,
                    // Replace joins every " TH " in the line, including any after a letter.
                    if (streetAddress.Contains(" TH "))
                    {
                        if (streetAddress.IndexOf(" TH ") >= 1)
                        {
                            char c = streetAddress[streetAddress.IndexOf(" TH ") - 1];
                            if (Char.IsDigit(c))
                            {
                                streetAddress = streetAddress.Replace(" TH ", "TH ");
                            }
                        }

                    }

                    // parts is the working token array for the rest of the method. leftOver starts
                    // as the same array and receives shortened copies as route or box tokens are
                    // removed. parts is switched to a shortened copy only when a match is
                    // accepted.
                    string[] parts = streetAddress.Split(' ');
                    string[] leftOver = parts;

                    // The highway contract route is tried first. The matcher reports the matched
                    // span through SourceStartPosition, SourceEndPosition and NumberOfTokens.
                    // Unlike the star and rural route steps, acceptance here does not require the
                    // match to start at the first token.
                    HighwayContractRoute highwayContractRoute = HighwayContractRouteMatcher.GetHighwayContractRouteWithNumber(leftOver);
                    if (highwayContractRoute != null)
                    {
                        ret.HasHighwayContractRoute = true;

                        ret.HighwayContractRouteType = highwayContractRoute.OfficialAbbreviation;
                        ret.HighwayContractRouteNumber = highwayContractRoute.HighwayContractRouteNumber;
                        // The route abbreviation, followed by its number when one exists, doubles
                        // as the post office box type. The combined text is trimmed before being
                        // stored.
                        ret.PostOfficeBoxType = ret.HighwayContractRouteType;
                        if (highwayContractRoute.HasHighwayContractRouteNumber)
                        {
                            ret.PostOfficeBoxType += " " + ret.HighwayContractRouteNumber;
                            ret.PostOfficeBoxType = ret.PostOfficeBoxType.Trim();
                        }

                        // Copies every token outside the inclusive range
                        // SourceStartPosition..SourceEndPosition. The new array's size assumes
                        // NumberOfTokens equals that range's length. Example: 5 tokens with a
                        // match at 0..1 and NumberOfTokens 2 give a 3-token array holding the old
                        // tokens 2, 3 and 4.
                        string[] newLeftOver = new string[leftOver.Length - highwayContractRoute.NumberOfTokens];
                        int newIdx = 0;
                        for (int i = 0; i < leftOver.Length; i++)
                        {
                            if (i < highwayContractRoute.SourceStartPosition || i > highwayContractRoute.SourceEndPosition)
                            {
                                newLeftOver[newIdx] = leftOver[i];
                                newIdx++;
                            }
                        }

                        leftOver = newLeftOver;

                        // The box is searched only among tokens left after the route span was
                        // removed. Its abbreviation and number go into PostOfficeBoxNumber, while
                        // the route went into PostOfficeBoxType.
                        HighwayContractRouteBox highwayContractRouteBox = HighwayContractRouteBoxMatcher.GetHighwayContractRouteBoxWithNumber(leftOver);
                        if (highwayContractRouteBox != null)
                        {
                            ret.HasHighwayContractRouteBox = true;

                            ret.HighwayContractRouteBoxType = highwayContractRouteBox.OfficialAbbreviation;
                            ret.HighwayContractRouteBoxNumber = highwayContractRouteBox.HighwayContractRouteBoxNumber;
                            ret.PostOfficeBoxNumber = ret.HighwayContractRouteBoxType;
                            if (highwayContractRouteBox.HasHighwayContractRouteBoxNumber)
                            {
                                ret.PostOfficeBoxNumber += " " + ret.HighwayContractRouteBoxNumber;
                            }

                            // Same removal pattern as for the route. Box positions refer to the
                            // already shortened array, not to the original tokens.
                            newLeftOver = new string[leftOver.Length - highwayContractRouteBox.NumberOfTokens];
                            newIdx = 0;
                            for (int i = 0; i < leftOver.Length; i++)
                            {
                                if (i < highwayContractRouteBox.SourceStartPosition || i > highwayContractRouteBox.SourceEndPosition)
                                {
                                    newLeftOver[newIdx] = leftOver[i];
                                    newIdx++;
                                }
                            }

                            leftOver = newLeftOver;
                        }

                        // The removal takes effect only when ret reports a route number or a box
                        // number. Otherwise parts keeps the original tokens, so the route words
                        // are parsed later as ordinary street text, and every route, box and post
                        // office box field set above is cleared.
                        if (ret.HasHighwayContractRouteNumber || ret.HasHighwayContractRouteBoxNumber)
                        {
                            parts = leftOver;
                            ret.HasHighwayContractRoute = true;
                        }
                        else
                        {
                            ret.HasHighwayContractRoute = false;
                            ret.HasHighwayContractRouteBox = false;
                            ret.HighwayContractRouteType = "";
                            ret.HighwayContractRouteNumber = "";
                            ret.HighwayContractRouteBoxType = "";
                            ret.HighwayContractRouteBoxNumber = "";
                            ret.PostOfficeBoxNumber = "";
                            ret.PostOfficeBoxType = "";
                        }
                    }

                    // Star route matching runs on parts. That is the array with highway contract
                    // tokens removed if the previous step was accepted, and the original tokens
                    // otherwise.
                    StarRoute starRoute = StarRouteMatcher.GetStarRouteWithNumber(parts);

                    if (starRoute != null)
                    {
                        ret.HasStarRoute = true;

                        ret.StarRouteType = starRoute.OfficialAbbreviation;
                        ret.StarRouteNumber = starRoute.StarRouteNumber;
                        ret.PostOfficeBoxType = ret.StarRouteType;
                        if (starRoute.HasStarRouteNumber)
                        {
                            ret.PostOfficeBoxType += " " + ret.StarRouteNumber;
                            ret.PostOfficeBoxType = ret.PostOfficeBoxType.Trim();
                        }

                        // Builds a copy of parts without the star route span, using the same
                        // inclusive-range removal as the highway contract step.
                        string[] newLeftOver = new string[parts.Length - starRoute.NumberOfTokens];
                        int newIdx = 0;
                        for (int i = 0; i < parts.Length; i++)
                        {
                            if (i < starRoute.SourceStartPosition || i > starRoute.SourceEndPosition)
                            {
                                newLeftOver[newIdx] = parts[i];
                                newIdx++;
                            }
                        }

                        // leftOver is rebuilt from parts here, which discards any shortened copy
                        // left over from the highway contract step.
                        leftOver = newLeftOver;

                        // The star route box is looked for only in the tokens that remain after
                        // the star route span is removed, and its text goes into
                        // PostOfficeBoxNumber.
                        StarRouteBox starRouteBox = StarRouteBoxMatcher.GetStarRouteBoxWithNumber(leftOver);
                        if (starRouteBox != null)
                        {
                            ret.HasStarRouteBox = true;

                            ret.StarRouteBoxType = starRouteBox.OfficialAbbreviation;
                            ret.StarRouteBoxNumber = starRouteBox.StarRouteBoxNumber;
                            ret.PostOfficeBoxNumber = ret.StarRouteBoxType;
                            if (starRouteBox.HasStarRouteBoxNumber)
                            {
                                ret.PostOfficeBoxNumber += " " + ret.StarRouteBoxNumber;
                            }

                            newLeftOver = new string[leftOver.Length - starRouteBox.NumberOfTokens];
                            newIdx = 0;
                            for (int i = 0; i < leftOver.Length; i++)
                            {
                                if (i < starRouteBox.SourceStartPosition || i > starRouteBox.SourceEndPosition)
                                {
                                    newLeftOver[newIdx] = leftOver[i];
                                    newIdx++;
                                }
                            }

                            leftOver = newLeftOver;
                        }

                        // Accepted only when a route or box number exists and the star route
                        // begins at the first token. A match further along, for example after a
                        // house number, is rejected and its fields reset. The reset also empties
                        // PostOfficeBoxNumber and PostOfficeBoxType, which the other route steps
                        // write as well.
                        if ((ret.HasStarRouteNumber || ret.HasStarRouteBoxNumber) && starRoute.SourceStartPosition == 0)
                        {
                            parts = leftOver;
                            ret.HasStarRoute = true;
                        }
                        else
                        {
                            ret.HasStarRoute = false;
                            ret.HasStarRouteBox = false;
                            ret.StarRouteType = "";
                            ret.StarRouteNumber = "";
                            ret.StarRouteBoxType = "";
                            ret.StarRouteBoxNumber = "";
                            ret.PostOfficeBoxNumber = "";
                            ret.PostOfficeBoxType = "";
                        }
                    }

                    // The rural route follows the same pattern as the star route, including the
                    // rule that it must start at the first token. It runs on whatever parts holds
                    // after the two earlier route steps.
                    RuralRoute ruralRoute = RuralRouteMatcher.GetRuralRouteWithNumber(parts);
                    if (ruralRoute != null)
                    {
                        ret.HasRuralRoute = true;

                        ret.RuralRouteType = ruralRoute.OfficialAbbreviation;
                        ret.RuralRouteNumber = ruralRoute.RuralRouteNumber;
                        ret.PostOfficeBoxType = ret.RuralRouteType;
                        if (ruralRoute.HasRuralRouteNumber)
                        {
                            ret.PostOfficeBoxType += " " + ret.RuralRouteNumber;
                            ret.PostOfficeBoxType = ret.PostOfficeBoxType.Trim();
                        }

                        // Removes the rural route span from a copy of parts. The inclusive start
                        // and end positions must cover exactly NumberOfTokens entries.
                        string[] newLeftOver = new string[parts.Length - ruralRoute.NumberOfTokens];
                        int newIdx = 0;
                        for (int i = 0; i < parts.Length; i++)
                        {
                            if (i < ruralRoute.SourceStartPosition || i > ruralRoute.SourceEndPosition)
                            {
                                newLeftOver[newIdx] = parts[i];
                                newIdx++;
                            }
                        }

                        leftOver = newLeftOver;

                        // The rural route box is matched in the already shortened tokens, and its
                        // text goes into PostOfficeBoxNumber just as for the other box kinds.
                        RuralRouteBox ruralRouteBox = RuralRouteBoxMatcher.GetRuralRouteBoxWithNumber(leftOver);
                        if (ruralRouteBox != null)
                        {
                            ret.HasRuralRouteBox = true;

                            ret.RuralRouteBoxType = ruralRouteBox.OfficialAbbreviation;
                            ret.RuralRouteBoxNumber = ruralRouteBox.RuralRouteBoxNumber;
                            ret.PostOfficeBoxNumber = ret.RuralRouteBoxType;
                            if (ruralRouteBox.HasRuralRouteBoxNumber)
                            {
                                ret.PostOfficeBoxNumber += " " + ret.RuralRouteBoxNumber;
                            }

                            newLeftOver = new string[leftOver.Length - ruralRouteBox.NumberOfTokens];
                            newIdx = 0;
                            for (int i = 0; i < leftOver.Length; i++)
                            {
                                if (i < ruralRouteBox.SourceStartPosition || i > ruralRouteBox.SourceEndPosition)
                                {
                                    newLeftOver[newIdx] = leftOver[i];
                                    newIdx++;
                                }
                            }

                            leftOver = newLeftOver;
                        }

                        // As with the star route, the stripped tokens replace parts only for a
                        // numbered route or box starting at the first token. Otherwise all rural
                        // route fields and both shared post office box fields are emptied.
                        if ((ret.HasRuralRouteNumber || ret.HasRuralRouteBoxNumber) && ruralRoute.SourceStartPosition == 0)
                        {
                            parts = leftOver;
                            ret.HasRuralRoute = true;
                        }
                        else
                        {
                            ret.HasRuralRoute = false;
                            ret.HasRuralRouteBox = false;
                            ret.RuralRouteType = "";
                            ret.RuralRouteNumber = "";
                            ret.RuralRouteBoxType = "";
                            ret.RuralRouteBoxNumber = "";
                            ret.PostOfficeBoxNumber = "";
                            ret.PostOfficeBoxType = "";
                        }
                    }

                    // A matched post office box overwrites PostOfficeBoxType and
                    // PostOfficeBoxNumber right away, replacing any values a route step left. The
                    // box may start anywhere in the token list.
                    PostOfficeBox postOfficeBox = PostOfficeBoxMatcher.GetPostOfficeBoxWithNumber(parts);
                    if (postOfficeBox != null)
                    {
                        ret.PostOfficeBoxType = postOfficeBox.OfficialAbbreviation;
                        ret.PostOfficeBoxNumber = postOfficeBox.PostOfficeBoxNumber;

                        string[] newLeftOver = new string[parts.Length - postOfficeBox.NumberOfTokens];
                        int newIdx = 0;
                        for (int i = 0; i < parts.Length; i++)
                        {
                            if (i < postOfficeBox.SourceStartPosition || i > postOfficeBox.SourceEndPosition)
                            {
                                newLeftOver[newIdx] = parts[i];
                                newIdx++;
                            }
                        }

                        // The box is kept only if a number exists and
                        // NumberUtils.isAnyTypeOfNumber accepts it. Otherwise parts is left
                        // untouched and both post office box fields are emptied, even if a route
                        // step had filled them before.
                        if (ret.HasPostOfficeBoxNumber && NumberUtils.isAnyTypeOfNumber(ret.PostOfficeBoxNumber))
                        {
                            parts = newLeftOver;
                            ret.HasPostOfficeBox = true;
                        }
                        else
                        {
                            ret.HasPostOfficeBox = false;
                            ret.PostOfficeBoxNumber = "";
                            ret.PostOfficeBoxType = "";
                        }
                    }

                    // Single pass over the remaining tokens. While doingRHS is false, each token
                    // is first offered to the number phase. If that phase switches doingRHS on
                    // without marking the token processed, the same token falls straight into the
                    // right-hand phase in this iteration. A name prequalifier match can also
                    // advance i past the tokens it consumed.
                    for (int i = 0; i < parts.Length; i++)
                    {
                        // Neighbour flags: hasRHS_simple means at least one token follows, and
                        // hasRHS_Complex means at least two follow. Missing neighbours stay as
                        // empty strings, so look-ahead tests read "" instead of indexing past the
                        // array.
                        bool hasLHS = i > 0;
                        bool hasRHS_simple = i < parts.Length - 1;
                        bool hasRHS_Complex = i < parts.Length - 2;

                        string val_i = parts[i];
                        string val_i_minus_1 = "";
                        string val_i_plus_1 = "";
                        string val_i_plus_2 = "";

                        if (hasLHS)
                        {
                            val_i_minus_1 = parts[i - 1];
                        }
                        if (hasRHS_simple)
                        {
                            val_i_plus_1 = parts[i + 1];
                        }
                        if (hasRHS_Complex)
                        {
                            val_i_plus_2 = parts[i + 2];
                        }

                        // Empty tokens are skipped entirely and change none of the shared flags.
                        if (!String.IsNullOrEmpty(val_i))
                        {
                            // Marks the token as fully handled for this iteration. Every later
                            // branch checks this flag, so setting it is how a branch stops the
                            // token from being classified a second time.
                            bool difficultAbbreviationProcessed = false;


                            // if we are still looking for a number ... this section looks for IDENTIFIABLE non numbers
                            if (!doingRHS)
                            {
                                // leading block # or directional ... "NO" is ignored here at leading ... it is actually a line 2
                                // if it's a directional but the first token, it is assumed to be a directional
                                // If it's a directional AFTER one or more valid numbers ... the directional is ignored and considered a post directional

                                if (!hasLHS)
                                {
                                    // Rules for the first token only. A word in SYN_UNIT_SET is
                                    // dropped. Any other unit designator starts typeArr. A
                                    // directional goes to dirPreArr as typed, not abbreviated. A
                                    // token that IsNumberAndNumericAbbreviationSuffix accepts
                                    // becomes the first name word and ends the number phase, so an
                                    // address with no house number, such as "1ST AVE", starts
                                    // directly on the name.
                                    if (SecondaryAddressUnitDesignatorUtils.SYN_UNIT_SET.Contains(val_i))
                                    {
                                        difficultAbbreviationProcessed = true;
                                    }
                                    else if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(val_i))
                                    {
                                        typeArr.Add(val_i);
                                        difficultAbbreviationProcessed = true;
                                    }
                                    else if (DirectionalUtils.isDirectional(val_i))
                                    {
                                        dirPreArr.Add(val_i);
                                        difficultAbbreviationProcessed = true;
                                    }
                                    else if (NumberUtils.IsNumberAndNumericAbbreviationSuffix(val_i))
                                    {
                                        strArr.Add(val_i);
                                        difficultAbbreviationProcessed = true;

                                        doingRHS = true;
                                        // hasDirPre is set so the following token skips the prefix
                                        // rules and goes to the suffix and unit rules.
                                        hasDirPre = true;
                                    }
                                }

                                if (!difficultAbbreviationProcessed)
                                {
                                    if (SecondaryAddressUnitDesignatorUtils.SYN_UNIT_SET.Contains(val_i)) // If it's a "difficult" Secondary Address UNIT designator
                                    {
                                        // for some reason, the "NO" Secondary Address Unit Designator is showing up ... as a trailing thing
                                        if (String.Compare(val_i, "NO", true) == 0) // if we have number leading tokens
                                        {
                                            // A "NO" after a house number is stored as a
                                            // pre-directional, using the directional abbreviation
                                            // lookup for that word, and the number phase ends. A
                                            // "NO" before any number is discarded.
                                            if (nbrArr.Count > 0)
                                            {
                                                dirPreArr.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(val_i));
                                                doingRHS = true;
                                                difficultAbbreviationProcessed = true;
                                            }
                                            else
                                            {
                                                difficultAbbreviationProcessed = true;
                                            }
                                        }
                                        else  // all these other designators are just dumped
                                        {
                                            difficultAbbreviationProcessed = true;
                                        }
                                    }
                                    else if (typeArr.Count == 1 && valArr.Count == 0)
                                    {
                                        // When the line opened with a unit designator, the next
                                        // unclassified token becomes its value. For example, if
                                        // APT is a designator outside SYN_UNIT_SET, "APT 5 123
                                        // MAIN" gives type APT and value 5. The token 123 then
                                        // reaches the number rules because valArr is no longer
                                        // empty.
                                        valArr.Add(val_i);
                                    }


                                    else if (val_i.StartsWith("-")) //if it has a leading hyphen ... remove it
                                    {
                                        // A hyphen-led token in the number phase is the tail of a
                                        // hyphenated number. The hyphen is removed and the rest
                                        // goes to the fractional part, so "123-A" yields number
                                        // 123 and fraction A.
                                        val_i = val_i.Substring(1);
                                        nbrFracArr.Add(val_i);
                                    }

                                    // if it's a prevalent numeric but "formatted like a value with more tokens" - in other words ... 130-134 ... (reads like a math equation)
                                    else if (nbrArr.Count == 0)
                                    {
                                        // most cases this is a simple number
                                        if (NumberUtils.isNumber(val_i)) // the "standard" number
                                        {
                                            // Only the first numeric token becomes the house
                                            // number. Once nbrArr has an entry, later tokens go to
                                            // the fraction check or end the number phase.
                                            nbrArr.Add(val_i);
                                        }
                                        else if (NumberUtils.isFraction(val_i)) //Fraction (not attached to another number)
                                        {
                                            nbrArr.Add(val_i);
                                        }
                                        else if (NumberUtils.ContainsNumeral(val_i))
                                        {
                                            if (Char.IsDigit(val_i[0]))
                                            {
                                                // an alpha NUMBER (such as "1020A")

                                                int leadingNumerals = NumberUtils.GetLeadingNumerals(val_i); // get rid of the trailing alpha

                                                // A token starting with digits is split in two.
                                                // GetLeadingNumerals returns an int, and its
                                                // ToString has no leading zeros, so that becomes the
                                                // number. The text after the first non-digit, with
                                                // any leading punctuation stripped, becomes the
                                                // fraction. For example, "1020A" gives 1020 and A if
                                                // the helpers split as their names say.
                                                string trailingAfterFirstNonNumerals = NumberUtils.GetTrailingAfterFirstNonNumerals(val_i);
                                                nbrArr.Add(leadingNumerals.ToString());
                                                if (!String.IsNullOrEmpty(trailingAfterFirstNonNumerals))
                                                {
                                                    while ((trailingAfterFirstNonNumerals.Length > 0) && (!Char.IsLetterOrDigit(trailingAfterFirstNonNumerals[0])))
                                                    {
                                                        trailingAfterFirstNonNumerals = trailingAfterFirstNonNumerals.Substring(1); // Just discard it
                                                    }
                                                }
                                                // An empty remainder is still added here; the join
                                                // at the end skips empty fractional entries.
                                                nbrFracArr.Add(trailingAfterFirstNonNumerals);
                                            }
                                            else
                                            {
                                                // A token whose digits do not start it, such as
                                                // "A12", becomes the fraction. It ends the number
                                                // phase already marked processed, so it is not also
                                                // read as a street word.
                                                nbrFracArr.Add(val_i);
                                                doingRHS = true;
                                                difficultAbbreviationProcessed = true;
                                            }
                                        }
                                        else
                                        {
                                            // A token with no digits ends the number phase.
                                            // Because it is not marked processed, the right-hand
                                            // phase classifies it in this same iteration.
                                            doingRHS = true;
                                        }
                                    }
                                    else if (NumberUtils.isFraction(val_i, false))
                                    {
                                        // A fraction after the house number, as in "123 1/2 MAIN"
                                        // if isFraction accepts "1/2", joins the fractional part.
                                        // This call passes false as the second argument, unlike
                                        // the one-argument check above.
                                        nbrFracArr.Add(val_i);
                                    }
                                    else
                                    {
                                        // A second plain number also lands here. In "123 456
                                        // MAIN", for example, 456 becomes the first right-hand
                                        // token instead of part of the house number.
                                        doingRHS = true; // we now have to start looking for the "Right Hand Side"
                                    }
                                }
                            }

                            // We are doing the right hand side here

                            // This portion of the parser is the "beginning" of looking for an address
                            // requirement here is to always check for a prequalifier
                            // if we are in here, we are already past a number
                            // so what do we look for below 
                            // 1) look for a directional prefix
                            // 2) look for a street suffix
                            // 3) name but no directional prefix
                            // 4) apartment or other type
                            if (doingRHS && (!difficultAbbreviationProcessed))
                            {
                                // A name prequalifier starting at this token takes priority over
                                // every other right-hand rule.
                                if (namePreQualifierMatcher.HasMatchStartingAt(i, parts))
                                { // First see if riffing through the string that we have a nameprequalifier match
                                    // The longest prequalifier span starting at i is taken,
                                    // together with any name it covers.
                                    NamePreQualifier npq = (NamePreQualifier)namePreQualifierMatcher.GetLongestMatchWithName(i, parts);

                                    // now we look for special case where there are leading digits because it is a true "prefix" special case not a name prequalifier
                                    if (strArr.Count > 0) // a SPECIAL case ... we got some values before NOW (IE, something happened before the name prequalifier) and it's IDENTIFIABLE in this section
                                    {
                                        // When name words already exist, the prequalifier is not
                                        // applied as a unit. Only this token is handled, either as
                                        // a suffix abbreviation or as a plain name word, and i is
                                        // not advanced.
                                        if (StreetSuffixUtils.isStreetSuffix(val_i))
                                        {
                                            string suffixAbbreviation = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(val_i);
                                            if (!String.IsNullOrEmpty(suffixAbbreviation))
                                            {
                                                sTypeArr.Add(suffixAbbreviation);
                                                hasStreetSuffix = true;
                                            }
                                            else
                                            {
                                                // Raised when the utility classifies a token as a
                                                // suffix but gives no abbreviation for it. The outer
                                                // catch wraps this exception.
                                                throw new Exception("StreetSuffix officialAbbrv is null for: " + val_i);
                                            }
                                        }
                                        else
                                        {
                                            strArr.Add(val_i); // otherwise we just dump it;
                                        }
                                    }
                                    else
                                    {
                                        // The prequalifier's abbreviation and its name open the
                                        // street name, and i jumps past every consumed token.
                                        // Example: a 3-token match at i = 1 sets i to 1 + 3 - 1 =
                                        // 3, and the loop increment then moves on to 4.
                                        strArr.Add(npq.OfficialAbbreviation); // the "fullname" just it out ... otherwise dump it
                                        if (!String.IsNullOrEmpty(npq.Name))
                                        {
                                            strArr.Add(npq.Name);
                                        }
                                        i = i + npq.NumberOfTokensIncludingName - 1; // pointer increments ... (subtract one because main for loop increments too)
                                        hasDirPre = true;
                                    }
                                }

                                // The PRIMARY STREET NAME is the next identifiable name so we need to identify it exactly
                                // What do we know
                                // Before this point we know we had one or more number
                                // We might also know if it's got a name prequalifier in front of it
                                // we just know from the conditions below
                                else if ((!hasDirPre) && (!difficultAbbreviationProcessed))
                                {
                                    // First right-hand token, with no prefix decided yet. A
                                    // directional here is usually the pre-directional, but
                                    // look-ahead can make it the street name. That happens when
                                    // the next token is a suffix and either nothing follows or a
                                    // unit designator follows it. For example, "W CIR APT 2" gives
                                    // name W, if CIR is a suffix and APT a designator.
                                    if (DirectionalUtils.isDirectional(val_i))
                                    {
                                        if (hasRHS_simple) // Check to see if this is the last token
                                        {
                                            if (hasRHS_Complex)
                                            { // here we have to consider "SW 17th TER" - we need to ID the SW before the street name as a pre directional
                                                // to effectively do this ... we look three tokens head and if the next two are a  street suffix
                                                // then assume we are in a situation such as the SW example above
                                                if (StreetSuffixUtils.isStreetSuffix(val_i_plus_1) && StreetSuffixUtils.isStreetSuffix(val_i_plus_2))
                                                {
                                                    dirPreArr.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(val_i));
                                                    doingRHS = true;
                                                }
                                                else if (StreetSuffixUtils.isStreetSuffix(val_i_plus_1) && (!SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(val_i_plus_2)))
                                                {// here we have to consider "SW 17th ST NO 1" - we need to ID the SW before the street name as a pre directional
                                                    dirPreArr.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(val_i));
                                                    doingRHS = true;
                                                }
                                                else if (StreetSuffixUtils.isStreetSuffix(val_i_plus_1)) // handle the situation where anything else occurs but we seem to have a pre qualifier
                                                {
                                                    strArr.Add(val_i);
                                                    doingRHS = true;
                                                }
                                                else
                                                {
                                                    // The fallback when the next token is not a suffix.
                                                    // "123 N MAIN ST" gives prefix N, as long as MAIN is
                                                    // not classed as a suffix.
                                                    dirPreArr.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(val_i)); // default condition
                                                    doingRHS = true;
                                                }
                                            }
                                            else if (StreetSuffixUtils.isStreetSuffix(val_i_plus_1))
                                            {// the situation where we get "W CIRCLE" and end of string or address ... we must ID the CIRCLE as the streetname and not the directional
                                                strArr.Add(val_i);
                                                doingRHS = true;
                                            }
                                            else // otherwise boof on the directional
                                            {
                                                dirPreArr.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(val_i));
                                                doingRHS = true;
                                            }
                                        }
                                        else  // last token
                                        {
                                            // A directional that is the final token, as in "123
                                            // N", still becomes the pre-directional, which leaves
                                            // the street name empty.
                                            dirPreArr.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(val_i));
                                            doingRHS = true;
                                        }
                                    }
                                    else if (StreetSuffixUtils.isStreetSuffix(val_i)) // if it is a street suffix
                                    {
                                        // A suffix word in the first name position is read as the
                                        // street name itself. In "123 CIRCLE DR", CIRCLE becomes
                                        // the name and DR is settled later as the suffix. ST, LA
                                        // and VIA keep their typed form; any other suffix word is
                                        // replaced by its official name.
                                        String streetSuffixOfficialName = StreetSuffixUtils.getStreetSuffixOfficialName(val_i);
                                        if (String.Compare(val_i, "ST", true) == 0) // keep "ST" as it is rather than the word street
                                        {
                                            strArr.Add(val_i);
                                        }
                                        else if (String.Compare(val_i, "LA", true) == 0)
                                        {
                                            strArr.Add(val_i); // no we dont want street instead of LA
                                        }
                                        else if (String.Compare(val_i, "VIA", true) == 0)
                                        {
                                            strArr.Add(val_i); // no we dont want street instead of VIA
                                        }
                                        else
                                        {
                                            strArr.Add(streetSuffixOfficialName);
                                        }
                                        doingRHS = true;
                                    }
                                    else
                                    { // we get this condition if they put a street between the street number and the name, e.g. "HIGHWAY 90"
                                        // it also covers cases where they put in a post direction
                                        strArr.Add(val_i);
                                        doingRHS = true;
                                    }
                                    // hasDirPre is set on every path here, so from the next token
                                    // on only the suffix, unit and post-directional rules apply.
                                    hasDirPre = true;
                                }
                                else
                                {
                                    // Unit designator handling. Some words can also be read as a
                                    // suffix or a directional, so the final-token case tries those
                                    // readings before treating the word as a unit.
                                    if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(val_i))
                                    {
                                        // For a designator that is the final token, the readings
                                        // are tried in order. It becomes the suffix if it is one,
                                        // else a post-directional, else a unit value when a unit
                                        // type already exists. After that it becomes the unit type
                                        // if a suffix or any name word exists, and only as a last
                                        // resort a name word.
                                        if (!hasRHS_simple)
                                        {
                                            if (StreetSuffixUtils.isStreetSuffix(val_i))
                                            {
                                                sTypeArr.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(val_i));
                                                difficultAbbreviationProcessed = true;
                                            }
                                            else if (DirectionalUtils.isDirectional(val_i))
                                            {
                                                dirPostArr.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(val_i));
                                                difficultAbbreviationProcessed = true;
                                            }
                                            else
                                            if (hasRHS)
                                            {
                                                valArr.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(val_i));
                                                difficultAbbreviationProcessed = true;
                                            }
                                            else if (hasStreetSuffix)
                                            {
                                                typeArr.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(val_i));
                                                difficultAbbreviationProcessed = true;
                                            }
                                            else if (strArr.Count > 0)
                                            {
                                                typeArr.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(val_i));// keeps the street suffix from getting lost
                                                difficultAbbreviationProcessed = true;
                                            }
                                            else
                                            {
                                                strArr.Add(val_i);
                                                difficultAbbreviationProcessed = true;
                                            }
                                        }
                                        else
                                        {
                                            // For "NO" with tokens after it: if the next token is
                                            // also a designator, NO becomes a post-directional.
                                            // After a suffix, it becomes the unit type if none
                                            // exists yet. In any other case it stays unprocessed
                                            // and the rules below handle it.
                                            if (String.Compare(val_i, "NO", true) == 0) // the proper "NO" handler
                                            {
                                                if (!hasRHS_simple)
                                                {
                                                    dirPostArr.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(val_i));
                                                    // hasStreetSuffix is set so that the words after NO
                                                    // are treated as secondary information rather than
                                                    // as more name.
                                                    hasStreetSuffix = true;
                                                    difficultAbbreviationProcessed = true;
                                                }
                                                else
                                                {
                                                    if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(val_i_plus_1))
                                                    {
                                                        dirPostArr.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(val_i));
                                                        hasStreetSuffix = true;
                                                        difficultAbbreviationProcessed = true;
                                                    }
                                                    else if (hasStreetSuffix) // only in the NO situation
                                                    {
                                                        if (!hasRHS)
                                                        {
                                                            typeArr.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(val_i));
                                                            doingRHS = true;
                                                            hasStreetSuffix = true;
                                                            hasDirPre = true;
                                                            hasRHS = true;
                                                            difficultAbbreviationProcessed = true;
                                                        }
                                                        else
                                                        {
                                                            //We are not allowing TYPE twice
                                                            string UNITabbrv = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(val_i);
                                                            // A second unit type is dropped only when it
                                                            // abbreviates to UNIT. Other repeats stay
                                                            // unprocessed and reach the later rules.
                                                            if (String.Compare(UNITabbrv, "UNIT", true) == 0)// This means the TYPE is UNIT and has already occured, so let's ignore it.
                                                            {
                                                                difficultAbbreviationProcessed = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else if (StreetSuffixUtils.HasStreetSuffix(i + 1, parts)) // just as above but for simple setups
                                            {
                                                // A designator followed by a suffix is read as a
                                                // name word. It uses its official suffix name when
                                                // the suffix lookup gives one, and otherwise its
                                                // typed form.
                                                String name = StreetSuffixUtils.getStreetSuffixOfficialName(val_i);
                                                if (!String.IsNullOrEmpty(name))
                                                {
                                                    strArr.Add(name);
                                                }
                                                else
                                                {
                                                    strArr.Add(val_i);
                                                }
                                                difficultAbbreviationProcessed = true;
                                            }
                                            else if (SecondaryAddressUnitDesignatorUtils.HasSecondaryAddressUnitDesignator(i + 1, parts))
                                            {
                                                // A designator followed by another designator is
                                                // stored, through the suffix abbreviation lookup, as
                                                // the street suffix, and the name is closed.
                                                sTypeArr.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(val_i));
                                                hasStreetSuffix = true;
                                                difficultAbbreviationProcessed = true;
                                            }
                                            else if (hasStreetSuffix)
                                            {
                                                if (!hasRHS)
                                                {
                                                    // After a suffix, the first designator opens the
                                                    // unit part. All four flags are set, so the tokens
                                                    // that follow go to the unit value rules.
                                                    typeArr.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(val_i));
                                                    doingRHS = true;
                                                    hasStreetSuffix = true;
                                                    hasDirPre = true;
                                                    hasRHS = true;
                                                    difficultAbbreviationProcessed = true;
                                                }
                                                else
                                                {
                                                    //We are not allowing TYPE twice
                                                    string UNITabbrv = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(val_i);
                                                    // Same UNIT-only duplicate rule as in the NO branch
                                                    // above.
                                                    if (String.Compare(UNITabbrv, "UNIT", true) == 0)// This means the TYPE is UNIT and has already occured, so let's ignore it.
                                                    {
                                                        difficultAbbreviationProcessed = true;
                                                    }
                                                }
                                            }
                                        }
                                    } // END OF Secondary Address Unit Designator

                                    // The street name is still being built: no suffix has been
                                    // settled and the token has not yet been handled.
                                    if (!hasStreetSuffix && !difficultAbbreviationProcessed)
                                    {
                                        //if street suffix then cache it - it's not definitive yet unless the next is a type
                                        if (StreetSuffixUtils.isStreetSuffix(val_i))
                                        {
                                            // A suffix word after name words is only provisional.
                                            // It becomes the suffix unless the next token is also
                                            // a suffix, in which case it joins the name under its
                                            // official name. For example, if PARK and AVE both
                                            // count as suffixes and AVE is not a designator, "123
                                            // OAK PARK AVE" gives name OAK plus PARK's official
                                            // name, and suffix AVE.
                                            if (strArr.Count != 0)
                                            {
                                                if (hasRHS_simple)
                                                {
                                                    if (StreetSuffixUtils.HasStreetSuffix(i + 1, parts))
                                                    {
                                                        String t_i = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(i + 1, parts);
                                                        // If the following suffix's abbreviation is also a
                                                        // unit designator, its position decides. When that
                                                        // suffix is the last token, this word stays in the
                                                        // name; when tokens follow it, this word becomes the
                                                        // suffix. TRL is stricter: this word becomes the
                                                        // suffix only when tokens follow and the token after
                                                        // the TRL match is not a designator.
                                                        if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(t_i))
                                                        {
                                                            int steffixIndex = StreetSuffixUtils.GetStreetSuffixIndex(i + 1, parts);
                                                            if (String.Compare(t_i, "TRL", true) == 0)
                                                            {
                                                                if (steffixIndex == parts.Length - 1)
                                                                {
                                                                    strArr.Add(val_i);
                                                                }
                                                                else
                                                                {
                                                                    bool BeyondStEffix = SecondaryAddressUnitDesignatorUtils.HasSecondaryAddressUnitDesignator(steffixIndex + 1, parts);
                                                                    if (BeyondStEffix)
                                                                    {
                                                                        strArr.Add(val_i);
                                                                    }
                                                                    else
                                                                    {
                                                                        sTypeArr.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(val_i));
                                                                        hasStreetSuffix = true;
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (steffixIndex < parts.Length - 1)
                                                                {
                                                                    sTypeArr.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(val_i));
                                                                    hasStreetSuffix = true;
                                                                }
                                                                else
                                                                {
                                                                    strArr.Add(val_i);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            strArr.Add(StreetSuffixUtils.getStreetSuffixOfficialName(val_i));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        sTypeArr.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(val_i));
                                                        hasStreetSuffix = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // A suffix word that is the final token after name
                                                    // words is taken as the suffix.
                                                    sTypeArr.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(val_i));
                                                    hasStreetSuffix = true;
                                                }
                                            }
                                            else
                                            {
                                                // handling the situtation of CIRCLE CIRCLE
                                                string actualStreetName = StreetSuffixUtils.getStreetSuffixOfficialName(val_i);
                                                // This is reached when the prefix step took a
                                                // directional and left the name empty. For example,
                                                // "123 N CIRCLE DR" gives prefix N, name CIRCLE and
                                                // suffix DR, if CIRCLE and DR are suffixes. ST, LA
                                                // and VIA keep their typed form, as in the
                                                // first-token rule.
                                                if (String.Compare(val_i, "ST", true) == 0)
                                                {
                                                    strArr.Add(val_i);
                                                }
                                                else if (String.Compare(val_i, "LA", true) == 0)
                                                {
                                                    strArr.Add(val_i); // no we dont want street instead of LA
                                                }
                                                else if (String.Compare(val_i, "VIA", true) == 0)
                                                {
                                                    strArr.Add(val_i); // no we dont want street instead of VIA
                                                }
                                                else
                                                {
                                                    strArr.Add(actualStreetName);
                                                }
                                            }
                                            doingRHS = true;
                                            hasDirPre = true;
                                        }
                                        //also cache directional - haven't verified that it's not a part of the name yet
                                        else if (DirectionalUtils.isDirectional(val_i))
                                        {
                                            // A directional while the name is being built. If it
                                            // is the final token, it becomes a post-directional,
                                            // except that it joins the name when there is no name
                                            // yet or when the last name word is a suffix word.
                                            if (!hasRHS_simple)
                                            {
                                                if (strArr.Count == 0)
                                                {
                                                    strArr.Add(val_i);
                                                }
                                                else if (StreetSuffixUtils.isStreetSuffix((string)strArr[strArr.Count - 1]))
                                                {
                                                    strArr.Add(val_i);

                                                }
                                                else
                                                {
                                                    dirPostArr.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(val_i));
                                                }
                                            }
                                            else
                                            {
                                                // With tokens after it, the directional joins the
                                                // name in three cases: there is no name yet, a
                                                // prequalifier starts just before it, or a suffix
                                                // follows (except TRL with more tokens after it). It
                                                // becomes the post-directional and closes the name
                                                // when it follows a directional name word or no
                                                // suffix lies ahead.
                                                if (strArr.Count == 0)
                                                {
                                                    strArr.Add(val_i);
                                                }
                                                else if (!String.IsNullOrEmpty((string)strArr[strArr.Count - 1]) && DirectionalUtils.isDirectional((string)strArr[strArr.Count - 1]))
                                                {
                                                    dirPostArr.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(val_i));
                                                    hasStreetSuffix = true;
                                                }
                                                else if (namePreQualifierMatcher.HasMatchStartingAt(i - 1, parts))
                                                {
                                                    strArr.Add(val_i);
                                                }
                                                else if (StreetSuffixUtils.HasStreetSuffix(i + 1, parts))
                                                {
                                                    String t_i_suffix = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(i + 1, parts);
                                                    if (String.Compare(t_i_suffix, "TRL", true) == 0)
                                                    {
                                                        int steffixIndex = StreetSuffixUtils.GetStreetSuffixIndex(i + 1, parts);
                                                        if (steffixIndex < parts.Length - 1)
                                                        {
                                                            dirPostArr.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(val_i));
                                                            hasStreetSuffix = true;
                                                        }
                                                        else
                                                        {
                                                            strArr.Add(val_i);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        strArr.Add(val_i);
                                                    }
                                                }
                                                else
                                                {
                                                    dirPostArr.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(val_i));
                                                    hasStreetSuffix = true;
                                                }
                                                doingRHS = true;
                                                hasDirPre = true;
                                            }
                                        }
                                        else if (strArr.Count == 0) // here is the first token so can cache it now
                                        {
                                            // The first name word, when none of the rules above
                                            // matched it.
                                            strArr.Add(val_i);
                                        }
                                        // moving on can assume we have cached our first token already to present "name" + "type"
                                        else if (StreetSuffixUtils.isStreetSuffix(val_i))
                                        {
                                            sTypeArr = new ArrayList();
                                            sTypeArr.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(val_i));
                                            hasStreetSuffix = true;
                                            doingRHS = true;
                                            hasDirPre = true;
                                        }
                                        // moving on can assume we have cached our first token already
                                        else if (DirectionalUtils.isDirectional(val_i)) // handle directional if appears in progress of disambiguating
                                        {
                                            dirPostArr.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(val_i));
                                            hasStreetSuffix = true;
                                            doingRHS = true;
                                            hasDirPre = true;
                                        }
                                        // moving on can assume we have cached our first token already
                                        else if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(val_i))
                                        {
                                            // A designator that the rules above left unprocessed
                                            // opens the unit part here, and the street name is
                                            // closed.
                                            typeArr.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(val_i));
                                            hasStreetSuffix = true;
                                            hasRHS = true;
                                            doingRHS = true;
                                            hasDirPre = true;
                                        }
                                        // Generally Primary Street Names consist of one Token ... so in this case where we have a second token but don't know what it is
                                        // we will assume the prevailing case that also occurs the most statistically.
                                        else if (i == (parts.Length - 1)) // here we know we are at the last toekn and so we don't know what to do with it, but it's still part of "name"
                                        {
                                            // A last token that follows existing name words is
                                            // assigned by a heuristic, either to the name or to
                                            // the unit value.
                                            if (strArr.Count == 0)
                                            {
                                                strArr.Add(val_i); // wall to wall toss it in
                                            }
                                            else
                                            { // but only if it has "numbers" in it
                                                // The token is taken as a unit value when it has any
                                                // digit or is shorter than 3 characters. So "123
                                                // MAIN 5" and "123 MAIN B" give values 5 and B,
                                                // while a longer plain word stays in the name.
                                                bool think_we_are_value_unit_terminator = false;
                                                if (NumberUtils.isAnyTypeOfNumber(val_i) || NumberUtils.ContainsNumeral(val_i))
                                                {
                                                    think_we_are_value_unit_terminator = true;
                                                }
                                                else if (val_i.Length < 3)
                                                {
                                                    think_we_are_value_unit_terminator = true;
                                                }

                                                if (hasLHS && strArr.Count > 0)
                                                {
                                                    String previousToken = (String)strArr[strArr.Count - 1];
                                                    if (!String.IsNullOrEmpty(previousToken) && StreetSuffixUtils.isStreetSuffix(previousToken))
                                                    {
                                                        string suffox = StreetSuffixUtils.getStreetSuffixOfficialName(previousToken);
                                                        // When the previous name word is a suffix written
                                                        // out exactly as its official name, the last token
                                                        // is kept in the name even if it is short or
                                                        // numeric.
                                                        if (String.Compare(previousToken, suffox, true) == 0) // they spelled out the suffix
                                                        {
                                                            think_we_are_value_unit_terminator = false; // forces it to put it in the last field
                                                        }
                                                    }
                                                }

                                                if (think_we_are_value_unit_terminator) // only put it here if for sure we see numbers
                                                {
                                                    valArr.Add(val_i); // only in the situation where no secondary address unit designator was declared so far
                                                    if (typeArr.Count == 0)
                                                    {
                                                        // With no unit type recorded so far, the type
                                                        // defaults to whatever abbreviation the designator
                                                        // lookup returns for "#".
                                                        string t2 = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation("#");
                                                        typeArr.Add(t2);
                                                    }
                                                }
                                                else // keep on going because there are only lone alaphas at this juncture at the last alphanumeric at the end of the string
                                                {
                                                    strArr.Add(val_i);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Middle tokens that fit no category extend the street
                                            // name, so several plain words in a row build a
                                            // multi-word name.
                                            strArr.Add(val_i); // string is not yet complete
                                        }
                                    }

                                    else if (!difficultAbbreviationProcessed)
                                    { // now we are in a situtation where we have the street suffix and must disposition any thing else

                                        // The suffix is already settled. A further suffix word
                                        // means the earlier one belonged to the name: its official
                                        // name moves into strArr, and sTypeArr is replaced by a
                                        // list holding only the new suffix.
                                        if (StreetSuffixUtils.isStreetSuffix(val_i))
                                        {
                                            if (sTypeArr.Count > 0)
                                            {
                                                string street_suffix = StreetSuffixUtils.getStreetSuffixOfficialName((string)sTypeArr[0]);
                                                strArr.Add(street_suffix); // the earlier suffix was part of the name

                                                sTypeArr = new ArrayList();
                                                sTypeArr.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(val_i));


                                            }
                                            else
                                            {
                                                // There is no suffix entry yet, because
                                                // hasStreetSuffix came from a post-directional or
                                                // unit step. TRL in mid-line is recorded through the
                                                // designator lookup as the unit type; TRL at the
                                                // end, or any other suffix, becomes the street
                                                // suffix.
                                                string t = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(val_i);  // situtation where a street anme is called trail
                                                if (String.Compare(t, "TRL", true) == 0)
                                                {
                                                    if (hasRHS_simple)
                                                    {
                                                        typeArr.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(val_i));
                                                    }
                                                    else
                                                    {
                                                        sTypeArr.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(val_i));  // only does this if TRAIL is the last token
                                                    }
                                                }
                                                else
                                                {
                                                    sTypeArr.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(val_i)); // a forced condition - it's not sensical
                                                }
                                            }
                                            hasStreetSuffix = true;
                                            doingRHS = true;
                                            hasDirPre = true;
                                        }
                                        else if (DirectionalUtils.isDirectional(val_i))
                                        {
                                            // A directional after the suffix. Once a unit type
                                            // exists, it becomes the unit value with any hyphen
                                            // removed. It is dropped only when it is also a
                                            // designator whose abbreviation matches the last
                                            // recorded type.
                                            if (hasRHS)
                                            {
                                                if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(val_i))
                                                {
                                                    if (typeArr.Count > 0)
                                                    {// makes no sense to allow the same type to be added twice
                                                        string u2 = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(val_i);
                                                        string u1 = (string)typeArr[typeArr.Count - 1];
                                                        if (String.Compare(u1, u2, true) != 0)
                                                        {
                                                            if (val_i.StartsWith("-")) //if it has a leading hyphen ... remove it
                                                            {
                                                                val_i = val_i.Substring(1);
                                                            }
                                                            valArr.Add(val_i);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (val_i.StartsWith("-")) //if it has a leading hyphen ... remove it
                                                        {
                                                            val_i = val_i.Substring(1);
                                                        }
                                                        valArr.Add(val_i);
                                                    }
                                                }
                                                else
                                                {
                                                    if (val_i.StartsWith("-")) //if it has a leading hyphen ... remove it
                                                    {
                                                        val_i = val_i.Substring(1);
                                                    }
                                                    valArr.Add(val_i);
                                                }
                                            }
                                            else if (dirPostArr.Count != 0) // we have already found a post directional, so that one was part of the name
                                            {
                                                // A second post-directional means the first one
                                                // belonged to the name. The first one's primary name
                                                // is appended to the name, and the new token
                                                // replaces it, kept as typed rather than
                                                // abbreviated.
                                                string val_i_dirpost_street_name = (string)dirPostArr[0];
                                                string warning = DirectionalUtils.getDirectionalFromstringOrNull(val_i_dirpost_street_name).PrimaryName;

                                                strArr.Add(warning);
                                                dirPostArr = new ArrayList();
                                                dirPostArr.Add(val_i);
                                            }
                                            else
                                            {
                                                // The first post-directional after the suffix. "123
                                                // MAIN ST NW" stores NW's official abbreviation, as
                                                // long as ST is a suffix and NW is a directional.
                                                dirPostArr.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(val_i));
                                            }
                                            doingRHS = true;
                                            hasDirPre = true;
                                        }
                                        else if (!difficultAbbreviationProcessed)
                                        {
                                            if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(val_i))
                                            {
                                                // Only the first designator after the suffix sets
                                                // the unit type. Later designators that reach here
                                                // add nothing, whether or not they abbreviate to
                                                // UNIT.
                                                if (!hasRHS)
                                                {
                                                    typeArr.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(val_i));
                                                    hasRHS = true;
                                                }
                                                else
                                                {
                                                    String sectp = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(val_i);
                                                    // We should not allow the same type more than one time.
                                                    if (String.Compare(sectp, "UNIT", true) == 0)
                                                    {
                                                        difficultAbbreviationProcessed = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Anything else after the suffix is unit value text,
                                                // with any hyphen removed. "123 MAIN ST APT 4B"
                                                // gives a type from APT and the value 4B, and a bare
                                                // value with no type gets the "#" default.
                                                if (val_i.StartsWith("-")) //if it has a leading hyphen ... remove it
                                                {
                                                    val_i = val_i.Substring(1);
                                                }
                                                valArr.Add(val_i);
                                                if (typeArr.Count == 0)
                                                {
                                                    // Same "#" default as for a trailing value in the
                                                    // name rules.
                                                    string t3 = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation("#");
                                                    typeArr.Add(t3);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Each list becomes one space-separated string. Every join except the number
                    // and value joins skips empty entries.
                    for (int i = 0; i < nbrArr.Count; i++)
                    {
                        string numberVal = (string)nbrArr[i];
                        nbr += numberVal + " ";
                    }
                    nbr = nbr.Trim();

                    for (int i = 0; i < nbrFracArr.Count; i++)
                    {
                        string nbrFracVal = (string)nbrFracArr[i];
                        if (!String.IsNullOrEmpty(nbrFracVal))
                        {
                            nbrFrac += nbrFracVal + " ";
                        }
                    }
                    nbrFrac = nbrFrac.Trim();

                    for (int i = 0; i < dirPreArr.Count; i++)
                    {
                        string dirPreVal = (string)dirPreArr[i];
                        if (!String.IsNullOrEmpty(dirPreVal))
                        {
                            dirPre += dirPreVal + " ";
                        }
                    }
                    dirPre = dirPre.Trim();

                    // Name words are joined with spaces, except before a word that starts with a
                    // hyphen, which is glued to the previous word. For example, "OAK" and "-HILL"
                    // give "OAK-HILL".
                    for (int i = 0; i < strArr.Count; i++)
                    {
                        string strVal = (string)strArr[i];
                        if (!String.IsNullOrEmpty(strVal))
                        {
                            if (i > 0)
                            {
                                if (!strVal.StartsWith("-"))
                                {
                                    sName += " ";
                                }
                            }

                            sName += strVal;
                        }
                    }
                    sName = sName.Trim();

                    for (int i = 0; i < sTypeArr.Count; i++)
                    {
                        string sTypeVal = (string)sTypeArr[i];
                        if (!String.IsNullOrEmpty(sTypeVal))
                        {
                            sType += sTypeVal + " ";
                        }
                    }
                    sType = sType.Trim();

                    for (int i = 0; i < dirPostArr.Count; i++)
                    {
                        string dirPostVal = (string)dirPostArr[i];
                        if (!String.IsNullOrEmpty(dirPostVal))
                        {
                            dirPost += dirPostVal + " ";
                        }
                    }
                    dirPost = dirPost.Trim();

                    // Unit types are de-duplicated with a substring test against the text built so
                    // far. A repeated abbreviation is written only once, and so is any type
                    // contained in an earlier one.
                    for (int i = 0; i < typeArr.Count; i++)
                    {
                        string typeVal = (string)typeArr[i];
                        if (!String.IsNullOrEmpty(typeVal))
                        {
                            if (!type.Contains(typeVal))
                            {
                                type += typeVal + " ";
                            }
                        }

                    }
                    type = type.Trim();

                    // The first value loses a leading hyphen. Later values are separated by a
                    // space unless they begin with a hyphen, which keeps them attached to the
                    // previous value.
                    for (int i = 0; i < valArr.Count; i++)
                    {
                        string valVal = (string)valArr[i];
                        if (!String.IsNullOrEmpty(valVal))
                        {
                            if (i == 0)
                            {
                                if (valVal.StartsWith("-")) //if it has a leading hyphen ... remove it
                                {
                                    valVal = valVal.Substring(1);
                                }
                            }
                            else
                            {
                                if (!valVal.StartsWith("-"))
                                {
                                    val += " ";
                                }
                            }
                        }

                        val += valVal;
                    }
                    val = val.Trim();

                    // These fields are written only inside the non-empty street branch. For an
                    // empty street line they keep whatever the StreetAddress constructor set.
                    ret.Number = nbr;
                    ret.NumberFractional = nbrFrac;
                    ret.PreDirectional = dirPre;
                    ret.StreetName = sName;
                    ret.Suffix = sType;
                    ret.PostDirectional = dirPost;
                    ret.SuiteType = type;
                    ret.SuiteNumber = val;
                }

                // The city is used as given when the street line was empty, and after the cleanup
                // above otherwise. Only trimming is applied at this point.
                if (!String.IsNullOrEmpty(city))
                {
                    ret.City = city.Trim();
                }

                if (!String.IsNullOrEmpty(zip))
                {
                    // ZIP parsing is delegated to ParseZip, and the result's ZIP and its ZIPPlus1
                    // to ZIPPlus5 fields are copied across.
                    Common.Addresses.StreetAddress zipStreetAddress = this.ParseZip(zip);
                    ret.ZIP = zipStreetAddress.ZIP;
                    ret.ZIPPlus1 = zipStreetAddress.ZIPPlus1;
                    ret.ZIPPlus2 = zipStreetAddress.ZIPPlus2;
                    ret.ZIPPlus3 = zipStreetAddress.ZIPPlus3;
                    ret.ZIPPlus4 = zipStreetAddress.ZIPPlus4;
                    ret.ZIPPlus5 = zipStreetAddress.ZIPPlus5;
                }

                if (!String.IsNullOrEmpty(state))
                {
                    // Only State is taken from the ParseState result; its other fields are
                    // ignored.
                    Common.Addresses.StreetAddress stateStreetAddress = this.ParseState(state);
                    ret.State = stateStreetAddress.State;
                }


            }
            catch (Exception e)
            {
                // Every exception is rethrown as a plain Exception with a prefixed message, and
                // the original is kept as the inner exception. Callers therefore see one exception
                // type, with the original type and stack still available through InnerException.
                throw new Exception("Exception in ParseAddress: " + e.Message, e);
            }
            return ret;
        }
    }
}
