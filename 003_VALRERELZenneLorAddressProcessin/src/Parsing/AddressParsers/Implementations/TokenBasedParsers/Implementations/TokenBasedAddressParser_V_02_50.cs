/*
 * Turns one free-form delivery line, plus separate city, state and ZIP values, into a populated
 * StreetAddress. The delivery line is padded, collapsed, upper-cased and split on spaces. Four
 * route-and-box passes then run in a fixed order: highway contract, star, rural, then post office
 * box. Each pass cuts the tokens it accepts out of the array, so later passes and the street loop
 * never see them. A single left-to-right loop sorts the leftover tokens into eight ArrayList
 * buckets, steered by four boolean flags that record how far the street has progressed; the
 * buckets are joined into strings and copied onto the result, after which the last-line fields are
 * filled and any exception is rewrapped.
 */
namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations
{
    using System;
    using System.Collections;
    using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.AbstractClasses;
    using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals;
    using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers;
    using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes;
    using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses;
    using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses;
    using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
    using VALREREL.ZenneLor.Common.Addresses;
    using VALREREL.ZenneLor.Common.Utils.Numbers;

    /// <summary>
    /// Concrete token-based parser whose whole behaviour sits in the NormalizeAddress override; it
    /// declares no fields of its own, so all parsing state lives in locals of a single call.
    /// </summary>
    public class TokenBasedAddressParser_V_02_50 : AbstractTokenBasedAddressParser
    {
        /// <summary>
        /// Only sets the inherited Version value; no other setup happens here.
        /// </summary>
        public TokenBasedAddressParser_V_02_50()
        {
            Version = 2.5;
        }

        /// <summary>
        /// Builds the result in stages that must run in this order: route and box extraction
        /// shrinks tokenArray before the street loop, and the street loop reads tokenArray by index
        /// with look-ahead. The street-address part runs only for a non-empty streetAddress, while
        /// city, ZIP and state are handled afterwards in either case. Returns a new StreetAddress
        /// when nothing throws; any failure surfaces as a wrapping Exception instead.
        /// </summary>
        public override StreetAddress NormalizeAddress(string streetAddress, string city, string state, string zip)
        {
            // Every field not assigned below keeps the value StreetAddress gives it on
            // construction, for example all the street fields when streetAddress is null or empty.
            StreetAddress returnAddress = new StreetAddress();

            try
            {
                // The raw input is stored first, before padding and upper-casing rewrite the local
                // streetAddress, so the result still carries what the caller passed in.
                returnAddress.NonParsedOriginalStreetAddress.NonParsedStreetAddress = streetAddress;

                // Null or empty input skips all token work. A line made only of spaces or
                // punctuation still enters here, and it ends up as a single empty token after Trim
                // and Split.
                if (!string.IsNullOrEmpty(streetAddress))
                {
                    // Built once per call from the raw state argument and consulted only inside
                    // the street loop, both to recognise multi-token name pre-qualifiers starting
                    // at position i and to test whether the token before a directional opens one.
                    NamePreQualifierMatcher namePreQualifierMatcher = new NamePreQualifierMatcher(true, state);

                    // Final joined values; each starts empty, so a bucket that collects no tokens
                    // leaves its StreetAddress field set to an empty string.
                    string streetNumber = "";
                    string streetNumberFractional = "";
                    string preDirectional = "";
                    string streetName = "";
                    string postDirectional = "";
                    string streetSuffix = "";
                    string suiteType = "";
                    string suiteNumber = "";

                    // One bucket per output field. Tokens are appended in reading order and joined
                    // with spaces at the end, so arrival order is output order; streetSuffixTokens
                    // and postDirectionalTokens are sometimes replaced wholesale so that only the
                    // latest entry is kept.
                    ArrayList streetNumberTokens = new ArrayList();
                    ArrayList streetNumberFractionalTokens = new ArrayList();
                    ArrayList preDirectionalTokens = new ArrayList();
                    ArrayList streetNameTokens = new ArrayList();
                    ArrayList postDirectionalTokens = new ArrayList();
                    ArrayList streetSuffixTokens = new ArrayList();
                    ArrayList suiteTypeTokens = new ArrayList();
                    ArrayList suiteNumberTokens = new ArrayList();

                    // firstStreetToken stays false while the loop is still reading the house
                    // number area (number, fractional part, leading unit words); once true, tokens
                    // go through the street logic. Setting it without setting tokenHandled lets
                    // the same token fall straight into that logic in the same iteration.
                    bool firstStreetToken = false;
                    // firstStreetTokenExists turns true once the first street-level token has been
                    // placed, whether it is a name word, a pre-directional or a pre-qualifier;
                    // until then the loop uses the first-word rules that choose between
                    // pre-directional and name.
                    bool firstStreetTokenExists = false;
                    // streetSuffixExists turns true once something has closed the street name,
                    // which may be a suffix, a post-directional or a suite type; after that,
                    // unhandled tokens are read as suite data instead of name words.
                    bool streetSuffixExists = false;
                    // firstSuiteTypeToken turns true once a suite type has been recorded through
                    // the street logic; later designators are then not stored as a second type,
                    // and a designator that ends the line becomes the suite number.
                    bool firstSuiteTypeToken = false;

                    //pad any special characters
                    streetAddress = streetAddress.Replace(",", " ");
                    // Commas, asterisks, periods and double quotes become plain spaces, so for
                    // example MAIN ST. APT 4 splits into MAIN, ST, APT and 4 with no punctuation
                    // left on any token.
                    streetAddress = streetAddress.Replace("*", " ");
                    // A hyphen is not removed but split off to the front of what follows, so 12-B
                    // becomes 12 -B; later steps rely on that leading hyphen to send the piece to
                    // the fractional number or the suite number, and then strip it.
                    streetAddress = streetAddress.Replace("-", " -");
                    streetAddress = streetAddress.Replace(".", " ");
                    streetAddress = streetAddress.Replace("\"", " ");
                    // The number sign gets a space on each side, so #5 and APT#5 each yield a
                    // standalone # token next to 5.
                    streetAddress = streetAddress.Replace("#", " # ");

                    // Collapses the runs of spaces left by the padding. Each Replace pass only
                    // shortens a run (four spaces become two, three become two), so the loop
                    // repeats until no two adjacent spaces remain and Split yields no empty tokens
                    // between words.
                    if (streetAddress.Contains("  "))
                    {
                        while (streetAddress.Contains("  "))
                        {
                            streetAddress = streetAddress.Replace("  ", " ");
                        }
                    }

                    // Trim removes leading and trailing spaces, so Split produces no empty first
                    // or last token; upper-casing comes before the ordinal fixes below because
                    // their patterns are written in upper case.
                    streetAddress = streetAddress.Trim();
                    streetAddress = streetAddress.ToUpper();

                    // Rejoins ordinals that the input spaced apart, so 100 1 ST AVE becomes 100
                    // 1ST AVE. The leading space in the 1 ST pattern keeps 21 ST from matching,
                    // while the 3 RD and 2 ND patterns have none, so 23 RD also becomes 23RD. Each
                    // pattern needs a following space, so an ordinal at the very end of the line
                    // stays split.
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

                    // TH is joined only when the character before the first occurrence of a
                    // standalone TH is a digit, so 100 4 TH ST becomes 100 4TH ST, while TH after
                    // a word is left alone. The IndexOf check keeps the index-minus-one read
                    // inside the string, and once the first occurrence qualifies, Replace joins
                    // every occurrence in the line.
                    if (streetAddress.Contains(" TH "))
                    {
                        if (streetAddress.IndexOf(" TH ") >= 1)
                        {
                            char c = streetAddress[streetAddress.IndexOf(" TH ") - 1];
                            if (char.IsDigit(c))
                            {
                                streetAddress = streetAddress.Replace(" TH ", "TH ");
                            }
                        }
                    }

                    // Split on single spaces. Because of the collapsing and trimming above, the
                    // only way to get an empty token here is an input that reduced to nothing,
                    // which gives a one-element array holding an empty string.
                    string[] tokenArray = streetAddress.Split(' ');

                    // <=== important that it is done in this order <===

                    // get hwy type contract routes (must be done first)
                    HighwayContractRoute highwayContractRouteNumber = HighwayContractRouteMatcher.GetHighwayContractRouteWithNumber(tokenArray);

                    // The matcher reports the route's abbreviation, its number and the inclusive
                    // token span SourceStartPosition to SourceEndPosition that it matched. A null
                    // result means no highway contract route was found, and the tokens stay as
                    // they are.
                    if (highwayContractRouteNumber != null)
                    {
                        returnAddress.HasHighwayContractRoute = true;
                        returnAddress.HighwayContractRouteType = highwayContractRouteNumber.OfficialAbbreviation;
                        returnAddress.HighwayContractRouteNumber = highwayContractRouteNumber.HighwayContractRouteNumber;
                        // PostOfficeBoxType is reused to carry the route: the route type, followed
                        // by its number when one exists, so type T with number 2 gives T 2.
                        returnAddress.PostOfficeBoxType = returnAddress.HighwayContractRouteType;

                        if (highwayContractRouteNumber.HasHighwayContractRouteNumber)
                        {
                            returnAddress.PostOfficeBoxType = returnAddress.PostOfficeBoxType + " " + returnAddress.HighwayContractRouteNumber;
                            returnAddress.PostOfficeBoxType = returnAddress.PostOfficeBoxType.Trim();
                        }

                        // Cuts the matched span out. The new array is sized by NumberOfTokens and
                        // filled with every token outside the inclusive span, so NumberOfTokens
                        // must equal SourceEndPosition minus SourceStartPosition plus one for the
                        // copy to fill it exactly. For five tokens with a span of 1 to 2, tokens
                        // 0, 3 and 4 survive in that order.
                        string[] newTokenArray = new string[tokenArray.Length - highwayContractRouteNumber.NumberOfTokens];
                        int newIndex = 0;

                        for (int i = 0; i < tokenArray.Length; i++)
                        {
                            if (i < highwayContractRouteNumber.SourceStartPosition || i > highwayContractRouteNumber.SourceEndPosition)
                            {
                                newTokenArray[newIndex] = tokenArray[i];
                                newIndex++;
                            }
                        }

                        // The box search runs on the shortened copy, so its span positions refer
                        // to that copy rather than the original; tokenArray itself is not touched
                        // until the route is accepted.
                        string[] workingTokenArray = newTokenArray;

                        // get hwy type contract route boxes
                        HighwayContractRouteBox highwayContractRouteBoxNumber = HighwayContractRouteBoxMatcher.GetHighwayContractRouteBoxWithNumber(workingTokenArray);

                        if (highwayContractRouteBoxNumber != null)
                        {
                            returnAddress.HasHighwayContractRouteBox = true;
                            returnAddress.HighwayContractRouteBoxType = highwayContractRouteBoxNumber.OfficialAbbreviation;
                            returnAddress.HighwayContractRouteBoxNumber = highwayContractRouteBoxNumber.HighwayContractRouteBoxNumber;
                            // The box goes into PostOfficeBoxNumber as the box type followed by
                            // its number, so an accepted match carries the route in
                            // PostOfficeBoxType and the box in PostOfficeBoxNumber.
                            returnAddress.PostOfficeBoxNumber = returnAddress.HighwayContractRouteBoxType;

                            if (highwayContractRouteBoxNumber.HasHighwayContractRouteBoxNumber)
                            {
                                returnAddress.PostOfficeBoxNumber = returnAddress.PostOfficeBoxNumber + " " + returnAddress.HighwayContractRouteBoxNumber;
                            }

                            // The same span removal as for the route, applied to the already
                            // shortened copy, so the two cuts compose.
                            string[] newTokenArray2 = new string[workingTokenArray.Length - highwayContractRouteBoxNumber.NumberOfTokens];
                            int newIndex2 = 0;

                            for (int i = 0; i < workingTokenArray.Length; i++)
                            {
                                if (i < highwayContractRouteBoxNumber.SourceStartPosition || i > highwayContractRouteBoxNumber.SourceEndPosition)
                                {
                                    newTokenArray2[newIndex2] = workingTokenArray[i];
                                    newIndex2++;
                                }
                            }

                            workingTokenArray = newTokenArray2;
                        }

                        // The shortened tokens replace tokenArray only when the result reports a
                        // route number or a box number. Otherwise the match is undone, and all
                        // original tokens, including the route words, go on to the star, rural,
                        // box and street stages.
                        if (returnAddress.HasHighwayContractRouteNumber || returnAddress.HasHighwayContractRouteBoxNumber)
                        {
                            tokenArray = workingTokenArray;
                        }
                        else
                        {
                            // Rejection clears every highway field and also blanks the shared
                            // PostOfficeBoxType and PostOfficeBoxNumber, which this block had just
                            // filled.
                            returnAddress.HasHighwayContractRoute = false;
                            returnAddress.HasHighwayContractRouteBox = false;

                            returnAddress.HighwayContractRouteType = "";
                            returnAddress.HighwayContractRouteNumber = "";

                            returnAddress.HighwayContractRouteBoxType = "";
                            returnAddress.HighwayContractRouteBoxNumber = "";

                            returnAddress.PostOfficeBoxNumber = "";
                            returnAddress.PostOfficeBoxType = "";
                        }
                    }

                    // get star type routes
                    StarRoute starRouteNumber = StarRouteMatcher.GetStarRouteWithNumber(tokenArray);

                    // Star routes follow the same match, cut, box-match and accept pattern as
                    // highway contract routes, running on whatever tokenArray the highway stage
                    // left behind.
                    if (starRouteNumber != null)
                    {
                        returnAddress.HasStarRoute = true;
                        returnAddress.StarRouteType = starRouteNumber.OfficialAbbreviation;
                        returnAddress.StarRouteNumber = starRouteNumber.StarRouteNumber;
                        returnAddress.PostOfficeBoxType = returnAddress.StarRouteType;

                        if (starRouteNumber.HasStarRouteNumber)
                        {
                            returnAddress.PostOfficeBoxType = returnAddress.PostOfficeBoxType + " " + returnAddress.StarRouteNumber;
                            returnAddress.PostOfficeBoxType = returnAddress.PostOfficeBoxType.Trim();
                        }

                        // Span removal as above; with four tokens and a star route spanning 0 to
                        // 1, the two tokens after the span become the input to the star box
                        // search.
                        string[] newTokenArray = new string[tokenArray.Length - starRouteNumber.NumberOfTokens];
                        int newIndex = 0;

                        for (int i = 0; i < tokenArray.Length; i++)
                        {
                            if (i < starRouteNumber.SourceStartPosition || i > starRouteNumber.SourceEndPosition)
                            {
                                newTokenArray[newIndex] = tokenArray[i];
                                newIndex++;
                            }
                        }

                        string[] workingTokenArray = newTokenArray;

                        // get star type route boxes
                        StarRouteBox StarRouteBoxNumber = StarRouteBoxMatcher.GetStarRouteBoxWithNumber(workingTokenArray);

                        // A star box found after the route fills PostOfficeBoxNumber as the box
                        // type plus its number, while its own type and number fields are kept
                        // separately.
                        if (StarRouteBoxNumber != null)
                        {
                            returnAddress.HasStarRouteBox = true;
                            returnAddress.StarRouteBoxType = StarRouteBoxNumber.OfficialAbbreviation;
                            returnAddress.StarRouteBoxNumber = StarRouteBoxNumber.StarRouteBoxNumber;
                            returnAddress.PostOfficeBoxNumber = returnAddress.StarRouteBoxType;

                            if (StarRouteBoxNumber.HasStarRouteBoxNumber)
                            {
                                returnAddress.PostOfficeBoxNumber = returnAddress.PostOfficeBoxNumber + " " + returnAddress.StarRouteBoxNumber;
                            }

                            string[] newTokenArray2 = new string[workingTokenArray.Length - StarRouteBoxNumber.NumberOfTokens];
                            int newIndex2 = 0;

                            for (int i = 0; i < workingTokenArray.Length; i++)
                            {
                                if (i < StarRouteBoxNumber.SourceStartPosition || i > StarRouteBoxNumber.SourceEndPosition)
                                {
                                    newTokenArray2[newIndex2] = workingTokenArray[i];
                                    newIndex2++;
                                }
                            }

                            workingTokenArray = newTokenArray2;
                        }

                        // Acceptance here also requires the star route to start at token 0, so a
                        // matching phrase later in the line is rejected and its words stay for the
                        // street loop. Because the box fields are shared, an accepted star route
                        // overwrites a PostOfficeBoxType that the highway stage set.
                        if ((returnAddress.HasStarRouteNumber || returnAddress.HasStarRouteBoxNumber) && starRouteNumber.SourceStartPosition == 0)
                        {
                            tokenArray = workingTokenArray;
                        }
                        else
                        {
                            // Rejection blanks the shared PostOfficeBoxType and
                            // PostOfficeBoxNumber whichever stage filled them, so the stage order
                            // decides which box values survive to the result.
                            returnAddress.HasStarRoute = false;
                            returnAddress.HasStarRouteBox = false;

                            returnAddress.StarRouteType = "";
                            returnAddress.StarRouteNumber = "";

                            returnAddress.StarRouteBoxType = "";
                            returnAddress.StarRouteBoxNumber = "";

                            returnAddress.PostOfficeBoxNumber = "";
                            returnAddress.PostOfficeBoxType = "";
                        }
                    }

                    // get rural routes
                    RuralRoute RuralRouteNumber = RuralRouteMatcher.GetRuralRouteWithNumber(tokenArray);

                    // Rural routes use the same pattern and the same start-at-token-0 rule as star
                    // routes; their values land in their own rural fields and in the shared box
                    // fields.
                    if (RuralRouteNumber != null)
                    {
                        returnAddress.HasRuralRoute = true;
                        returnAddress.RuralRouteType = RuralRouteNumber.OfficialAbbreviation;
                        returnAddress.RuralRouteNumber = RuralRouteNumber.RuralRouteNumber;
                        returnAddress.PostOfficeBoxType = returnAddress.RuralRouteType;

                        if (RuralRouteNumber.HasRuralRouteNumber)
                        {
                            returnAddress.PostOfficeBoxType = returnAddress.PostOfficeBoxType + " " + returnAddress.RuralRouteNumber;
                            returnAddress.PostOfficeBoxType = returnAddress.PostOfficeBoxType.Trim();
                        }

                        // Span removal; for example, four tokens with a route span of 0 to 1 and a
                        // NumberOfTokens of 2 leave the last two tokens for the rural box search.
                        string[] newTokenArray = new string[tokenArray.Length - RuralRouteNumber.NumberOfTokens];
                        int newIndex = 0;

                        for (int i = 0; i < tokenArray.Length; i++)
                        {
                            if (i < RuralRouteNumber.SourceStartPosition || i > RuralRouteNumber.SourceEndPosition)
                            {
                                newTokenArray[newIndex] = tokenArray[i];
                                newIndex++;
                            }
                        }

                        string[] workingTokenArray = newTokenArray;

                        // get rural route boxes
                        RuralRouteBox RuralRouteBoxNumber = RuralRouteBoxMatcher.GetRuralRouteBoxWithNumber(workingTokenArray);

                        // A rural box found after the route is written as its type plus number
                        // into PostOfficeBoxNumber, alongside the route kept in PostOfficeBoxType.
                        if (RuralRouteBoxNumber != null)
                        {
                            returnAddress.HasRuralRouteBox = true;
                            returnAddress.RuralRouteBoxType = RuralRouteBoxNumber.OfficialAbbreviation;
                            returnAddress.RuralRouteBoxNumber = RuralRouteBoxNumber.RuralRouteBoxNumber;
                            returnAddress.PostOfficeBoxNumber = returnAddress.RuralRouteBoxType;

                            if (RuralRouteBoxNumber.HasRuralRouteBoxNumber)
                            {
                                returnAddress.PostOfficeBoxNumber = returnAddress.PostOfficeBoxNumber + " " + returnAddress.RuralRouteBoxNumber;
                            }

                            string[] newTokenArray2 = new string[workingTokenArray.Length - RuralRouteBoxNumber.NumberOfTokens];
                            int newIndex2 = 0;

                            for (int i = 0; i < workingTokenArray.Length; i++)
                            {
                                if (i < RuralRouteBoxNumber.SourceStartPosition || i > RuralRouteBoxNumber.SourceEndPosition)
                                {
                                    newTokenArray2[newIndex2] = workingTokenArray[i];
                                    newIndex2++;
                                }
                            }

                            workingTokenArray = newTokenArray2;
                        }

                        // The same acceptance rule as for star routes applies: a route or box
                        // number must be present and the route must open the line; otherwise
                        // tokenArray keeps the route words.
                        if ((returnAddress.HasRuralRouteNumber || returnAddress.HasRuralRouteBoxNumber) && RuralRouteNumber.SourceStartPosition == 0)
                        {
                            tokenArray = workingTokenArray;
                        }
                        else
                        {
                            // Rejecting a rural route clears its flags and the shared box fields.
                            returnAddress.HasRuralRoute = false;
                            returnAddress.HasRuralRouteBox = false;
                            returnAddress.RuralRouteType = "";
                            returnAddress.RuralRouteNumber = "";

                            returnAddress.RuralRouteBoxType = "";
                            returnAddress.RuralRouteBoxNumber = "";

                            returnAddress.PostOfficeBoxNumber = "";
                            returnAddress.PostOfficeBoxType = "";
                        }
                    }

                    // get post office boxes
                    PostOfficeBox PostOfficeBoxNumber = PostOfficeBoxMatcher.GetPostOfficeBoxWithNumber(tokenArray);

                    // The post office box stage runs last of the four and on its own: it has no
                    // inner box search, and its number must pass NumberUtils.isAnyTypeOfNumber
                    // before the tokens are cut.
                    if (PostOfficeBoxNumber != null)
                    {
                        returnAddress.PostOfficeBoxType = PostOfficeBoxNumber.OfficialAbbreviation;
                        returnAddress.PostOfficeBoxNumber = PostOfficeBoxNumber.PostOfficeBoxNumber;

                        // The cut copy is built before acceptance is decided, and on rejection it
                        // is simply dropped, leaving tokenArray as it was.
                        string[] newTokenArray = new string[tokenArray.Length - PostOfficeBoxNumber.NumberOfTokens];
                        int newIndex = 0;

                        for (int i = 0; i < tokenArray.Length; i++)
                        {
                            if (i < PostOfficeBoxNumber.SourceStartPosition || i > PostOfficeBoxNumber.SourceEndPosition)
                            {
                                newTokenArray[newIndex] = tokenArray[i];
                                newIndex++;
                            }
                        }

                        // HasPostOfficeBox is set true here once the match is known to carry a
                        // number; a match without one is undone, and its words stay as street
                        // tokens.
                        if (returnAddress.HasPostOfficeBoxNumber && NumberUtils.isAnyTypeOfNumber(returnAddress.PostOfficeBoxNumber))
                        {
                            tokenArray = newTokenArray;
                            returnAddress.HasPostOfficeBox = true;
                        }
                        else
                        {
                            returnAddress.HasPostOfficeBox = false;
                            returnAddress.PostOfficeBoxNumber = "";
                            returnAddress.PostOfficeBoxType = "";
                        }
                    }

                    // handle street address
                    for (int i = 0; i < tokenArray.Length; i++)
                    {
                        // Each pass looks at one token with up to one neighbour behind and two
                        // ahead. Neighbours outside the array are empty strings, and the canHave
                        // flags record which ones really exist. The loop index can jump forward
                        // when a name pre-qualifier spans several tokens.
                        bool canHavePrevious = i > 0;
                        bool canHaveNext = i < tokenArray.Length - 1;
                        bool canHaveNextNext = i < tokenArray.Length - 2;

                        string currentToken = tokenArray[i];
                        string nextToken = "";
                        string nextNextToken = "";
                        string previousToken = "";

                        if (canHavePrevious)
                        {
                            previousToken = tokenArray[i - 1];
                        }

                        if (canHaveNext)
                        {
                            nextToken = tokenArray[i + 1];
                        }

                        if (canHaveNextNext)
                        {
                            nextNextToken = tokenArray[i + 2];
                        }

                        // Empty tokens, such as the single one produced by an all-punctuation
                        // line, are skipped entirely and change no state.
                        if (!string.IsNullOrEmpty(currentToken))
                        {
                            // Marks the token as consumed for this pass; a token the number-area
                            // logic leaves unhandled falls through to the street logic below in
                            // the same pass.
                            bool tokenHandled = false;

                            // Number area: runs until some token sets firstStreetToken. It
                            // collects the house number, fractional parts and leading unit words.
                            if (firstStreetToken == false)
                            {
                                // Rules for the very first token only. A SYN_UNIT_SET word is
                                // dropped, a unit designator becomes the suite type as written,
                                // and a directional becomes the pre-directional as written. A
                                // token accepted by IsNumberAndNumericAbbreviationSuffix starts
                                // the street name, so such a line gets no house number.
                                if (!canHavePrevious)
                                {

                                    if (SecondaryAddressUnitDesignatorUtils.SYN_UNIT_SET.Contains(currentToken))
                                    {
                                        tokenHandled = true;
                                    }
                                    else if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(currentToken))
                                    {
                                        suiteTypeTokens.Add(currentToken);

                                        tokenHandled = true;
                                    }
                                    else if (DirectionalUtils.isDirectional(currentToken))
                                    {
                                        preDirectionalTokens.Add(currentToken);

                                        tokenHandled = true;
                                    }
                                    else if (NumberUtils.IsNumberAndNumericAbbreviationSuffix(currentToken))
                                    {
                                        streetNameTokens.Add(currentToken);

                                        tokenHandled = true;
                                        firstStreetToken = true;
                                        firstStreetTokenExists = true;
                                    }
                                }

                                // The remaining number-area rules, tried in order; a token not
                                // placed here either stays in the number area or sets
                                // firstStreetToken and falls through.
                                if (!tokenHandled)
                                {
                                    if (SecondaryAddressUnitDesignatorUtils.SYN_UNIT_SET.Contains(currentToken))
                                    {
                                        // Among SYN_UNIT_SET words, NO is special: before any
                                        // house number it is dropped, and after one it becomes a
                                        // pre-directional through the directional table and opens
                                        // the street. Every other set word is consumed without
                                        // being stored.
                                        if (string.Compare(currentToken, "NO", true) == 0 && streetNumberTokens.Count == 0)
                                        {
                                            tokenHandled = true;
                                        }
                                        else if (string.Compare(currentToken, "NO", true) == 0)
                                        {
                                            preDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentToken));
                                            firstStreetToken = true;
                                            tokenHandled = true;
                                        }
                                        else
                                        {
                                            // stop street info
                                            tokenHandled = true;
                                        }
                                    }
                                    else if (suiteTypeTokens.Count == 1 && suiteNumberTokens.Count == 0)
                                    {
                                        // Right after a suite type taken from the first token, the
                                        // next token is its suite number. Assuming APT is a
                                        // designator outside SYN_UNIT_SET, APT 5 100 MAIN ST gives
                                        // suite type APT and suite number 5 before 100 becomes the
                                        // house number.
                                        suiteNumberTokens.Add(currentToken);
                                    }
                                    else if (currentToken.StartsWith("-"))
                                    {
                                        // A hyphen-led piece, such as the -B that padding split
                                        // off 12-B, loses its hyphen and becomes the fractional
                                        // part of the number.
                                        currentToken = currentToken.Substring(1);
                                        streetNumberFractionalTokens.Add(currentToken);
                                    }
                                    else if (streetNumberTokens.Count == 0)
                                    {
                                        // The first numeric-looking token becomes the house
                                        // number; whole numbers and fractions are stored
                                        // unchanged.
                                        if (NumberUtils.isNumber(currentToken))
                                        {
                                            streetNumberTokens.Add(currentToken);
                                        }
                                        else if (NumberUtils.isFraction(currentToken))
                                        {
                                            streetNumberTokens.Add(currentToken);
                                        }
                                        else if (NumberUtils.ContainsNumeral(currentToken))
                                        {
                                            //take off leading and trailing number
                                            if (char.IsDigit(currentToken[0]))
                                            {
                                                // A token that starts with a digit but also holds
                                                // other characters is split in two. The int from
                                                // GetLeadingNumerals becomes the number through
                                                // ToString, so it carries no leading zeros, and the
                                                // text from GetTrailingAfterFirstNonNumerals becomes
                                                // the fractional part.
                                                int leadingNumerals = NumberUtils.GetLeadingNumerals(currentToken);

                                                string trailingAfterFirstNonNumerals = NumberUtils.GetTrailingAfterFirstNonNumerals(currentToken);

                                                streetNumberTokens.Add(leadingNumerals.ToString());

                                                if (!string.IsNullOrEmpty(trailingAfterFirstNonNumerals))
                                                {
                                                    // Strips leading characters that are neither letters
                                                    // nor digits. The Length check ends the loop on an
                                                    // all-punctuation remainder, leaving an empty string
                                                    // that the join step later skips.
                                                    while (trailingAfterFirstNonNumerals.Length > 0 && !char.IsLetterOrDigit(trailingAfterFirstNonNumerals[0]))
                                                    {
                                                        trailingAfterFirstNonNumerals = trailingAfterFirstNonNumerals.Substring(1);
                                                    }
                                                }

                                                streetNumberFractionalTokens.Add(trailingAfterFirstNonNumerals);
                                            }
                                            else
                                            {
                                                // A token that holds a numeral but does not start
                                                // with a digit becomes the fractional part; it also
                                                // ends the number area and is fully handled here.
                                                streetNumberFractionalTokens.Add(currentToken);

                                                firstStreetToken = true;
                                                tokenHandled = true;
                                            }
                                        }
                                        else
                                        {
                                            // A token with no numeral at all, arriving before any
                                            // house number, opens the street. It is left
                                            // unhandled, so the street logic below reads it in
                                            // this same pass.
                                            firstStreetToken = true;
                                        }
                                    }
                                    else if (NumberUtils.isFraction(currentToken, false))
                                    {
                                        // After the house number, a further fraction such as the
                                        // 1/2 in 100 1/2 MAIN becomes the fractional part, and the
                                        // number area continues.
                                        streetNumberFractionalTokens.Add(currentToken);
                                    }
                                    else
                                    {
                                        // Anything else after the number opens the street and
                                        // falls through unhandled.
                                        firstStreetToken = true;
                                    }
                                }
                            }

                            // Street logic. It is reached by a token that opened the street in
                            // this pass, or by any token once the number area is over.
                            if (firstStreetToken && !tokenHandled)
                            {
                                // A name pre-qualifier match starting at i is checked before
                                // anything else here, so it outranks the directional and suffix
                                // tests for the current token.
                                if (namePreQualifierMatcher.HasMatchStartingAt(i, tokenArray))
                                {
                                    NamePreQualifier tempNPQIF1 = (NamePreQualifier)namePreQualifierMatcher.GetLongestMatchWithName(i, tokenArray);

                                    // Once name words exist, the pre-qualifier match is ignored:
                                    // only the current token is classed as suffix or name, and no
                                    // tokens are skipped.
                                    if (streetNameTokens.Count > 0)
                                    {
                                        if (StreetSuffixUtils.isStreetSuffix(currentToken))
                                        {
                                            string s = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentToken);

                                            if (!string.IsNullOrEmpty(s))
                                            {
                                                streetSuffixTokens.Add(s);

                                                streetSuffixExists = true;
                                            }
                                            else
                                            {
                                                // An empty official abbreviation for a recognised
                                                // suffix aborts the whole parse; the outer catch
                                                // rewraps this exception.
                                                throw new Exception("StreetSuffix officialAbbrv is null for: " + currentToken);
                                            }
                                        }
                                        else
                                        {
                                            streetNameTokens.Add(currentToken);
                                        }
                                    }
                                    else
                                    {
                                        // With no name yet, the pre-qualifier's official
                                        // abbreviation becomes the first name word, followed by
                                        // its name when there is one, and the loop skips the
                                        // remaining matched tokens. A NumberOfTokensIncludingName
                                        // of 3 at i = 2 sets i to 4, and the loop's own increment
                                        // moves on to 5.
                                        streetNameTokens.Add(tempNPQIF1.OfficialAbbreviation);

                                        if (!string.IsNullOrEmpty(tempNPQIF1.Name))
                                        {
                                            streetNameTokens.Add(tempNPQIF1.Name);
                                        }

                                        //skip over the matched tokens
                                        i = i + tempNPQIF1.NumberOfTokensIncludingName - 1;
                                        firstStreetTokenExists = true;
                                    }
                                }
                                else if (!firstStreetTokenExists && !tokenHandled)
                                {
                                    // First street word. A directional is weighed by look-ahead, a
                                    // suffix word becomes a name word, and anything else starts
                                    // the name. Every branch sets firstStreetTokenExists, so this
                                    // block runs at most once per parse.
                                    if (DirectionalUtils.isDirectional(currentToken))
                                    {
                                        if (canHaveNext)
                                        {
                                            if (canHaveNextNext)
                                            {
                                                // With two tokens ahead, the directional stays a
                                                // pre-directional unless the next token is a suffix
                                                // and the one after is a designator that is not a
                                                // suffix; then the directional is the street name.
                                                // So for N, AVE, APT, with AVE a suffix and APT a
                                                // designator, N becomes the name.
                                                if (StreetSuffixUtils.isStreetSuffix(nextToken) && StreetSuffixUtils.isStreetSuffix(nextNextToken))
                                                {
                                                    preDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentToken));
                                                    firstStreetToken = true;
                                                }
                                                else if (StreetSuffixUtils.isStreetSuffix(nextToken) && !SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(nextNextToken))
                                                {
                                                    preDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentToken));
                                                    firstStreetToken = true;
                                                }
                                                else if (StreetSuffixUtils.isStreetSuffix(nextToken))
                                                {
                                                    streetNameTokens.Add(currentToken);
                                                    firstStreetToken = true;
                                                }
                                                else
                                                {
                                                    preDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentToken));
                                                    firstStreetToken = true;
                                                }
                                            }
                                            else if (StreetSuffixUtils.isStreetSuffix(nextToken))
                                            {
                                                // With exactly one token ahead, a following suffix
                                                // makes the directional the name, so N AVE ends as
                                                // name N with suffix AVE.
                                                streetNameTokens.Add(currentToken);
                                                firstStreetToken = true;
                                            }
                                            else
                                            {
                                                preDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentToken));
                                                firstStreetToken = true;
                                            }
                                        }
                                        else
                                        {
                                            // A directional that is the last token becomes the
                                            // pre-directional, and the street then has no name
                                            // words from it.
                                            preDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentToken));
                                            firstStreetToken = true;
                                        }

                                        firstStreetTokenExists = true;
                                    }
                                    else if (StreetSuffixUtils.isStreetSuffix(currentToken))
                                    {
                                        string tempString1 = StreetSuffixUtils.getStreetSuffixOfficialName(currentToken);

                                        // A suffix word as the first street word is a name word:
                                        // ST is kept as written, and any other suffix is replaced
                                        // by its official name.
                                        if (string.Compare(currentToken, "ST", true) == 0)
                                        {
                                            streetNameTokens.Add(currentToken);
                                        }
                                        else
                                        {
                                            streetNameTokens.Add(tempString1);
                                        }

                                        firstStreetToken = true;
                                    }
                                    else
                                    {
                                        streetNameTokens.Add(currentToken);

                                        firstStreetToken = true;
                                    }

                                    firstStreetTokenExists = true;
                                }
                                else
                                {
                                    // ? Suite
                                    if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(currentToken))
                                    {
                                        // Later tokens: a unit designator is examined first. As
                                        // the last token it becomes, in this order of preference,
                                        // a suffix, a post-directional, a suite number when a
                                        // suite type already exists, a suite type when a suffix or
                                        // any name word exists, or else a name word.
                                        if (!canHaveNext)
                                        {
                                            if (StreetSuffixUtils.isStreetSuffix(currentToken))
                                            {
                                                streetSuffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentToken));
                                                tokenHandled = true;
                                            }
                                            else if (DirectionalUtils.isDirectional(currentToken))
                                            {
                                                postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentToken));
                                                tokenHandled = true;
                                            }
                                            else if (firstSuiteTypeToken)
                                            {
                                                suiteNumberTokens.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentToken));
                                                tokenHandled = true;
                                            }
                                            else if (streetSuffixExists)
                                            {
                                                suiteTypeTokens.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentToken));
                                                tokenHandled = true;
                                            }
                                            else if (streetNameTokens.Count > 0)
                                            {
                                                suiteTypeTokens.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentToken));
                                                tokenHandled = true;
                                            }
                                            else
                                            {
                                                streetNameTokens.Add(currentToken);
                                                tokenHandled = true;
                                            }
                                        }
                                        else
                                        {
                                            // NO with more tokens after it is a post-directional
                                            // when a designator follows, and that closes the name.
                                            // After a closed name it becomes the first suite type;
                                            // if a suite type already exists, it is dropped only
                                            // when its designator abbreviation is UNIT, and
                                            // otherwise left unhandled for the rules below.
                                            if (string.Compare(currentToken, "NO", true) == 0)
                                            {
                                                if (!canHaveNext)
                                                {
                                                    postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentToken));
                                                    streetSuffixExists = true;
                                                    tokenHandled = true;
                                                }
                                                else if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(nextToken))
                                                {
                                                    postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentToken));
                                                    streetSuffixExists = true;
                                                    tokenHandled = true;
                                                }
                                                else if (streetSuffixExists)
                                                {
                                                    if (!firstSuiteTypeToken)
                                                    {
                                                        suiteTypeTokens.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentToken));
                                                        firstStreetToken = true;
                                                        firstStreetTokenExists = true;
                                                        streetSuffixExists = true;
                                                        firstSuiteTypeToken = true;

                                                        tokenHandled = true;
                                                    }
                                                    else if (firstSuiteTypeToken)
                                                    {
                                                        //only keep UNIT
                                                        string newOfficialAbbreviation = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentToken);

                                                        if (string.Compare(newOfficialAbbreviation, "UNIT", true) == 0)
                                                        {
                                                            tokenHandled = true;
                                                        }
                                                    }
                                                }
                                            }
                                            else if (StreetSuffixUtils.HasStreetSuffix(i + 1, tokenArray))
                                            {
                                                // A designator followed by tokens that start a
                                                // suffix is read as a name word, using the suffix
                                                // table's official name for it when one exists.
                                                string tempString1 = StreetSuffixUtils.getStreetSuffixOfficialName(currentToken);

                                                if (!string.IsNullOrEmpty(tempString1))
                                                {
                                                    streetNameTokens.Add(tempString1);
                                                }
                                                else
                                                {
                                                    streetNameTokens.Add(currentToken);
                                                }

                                                tokenHandled = true;
                                            }
                                            else if (SecondaryAddressUnitDesignatorUtils.HasSecondaryAddressUnitDesignator(i + 1, tokenArray))
                                            {
                                                // A designator followed by another designator is
                                                // taken as the street suffix itself, through the
                                                // suffix table's abbreviation for it, and closes the
                                                // name.
                                                streetSuffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentToken));
                                                streetSuffixExists = true;
                                                tokenHandled = true;
                                            }
                                            else if (streetSuffixExists)
                                            {
                                                // After the name is closed, the first designator
                                                // becomes the suite type. A later one is dropped
                                                // when it abbreviates to UNIT; otherwise it falls
                                                // through unhandled to the suite rules further down.
                                                if (!firstSuiteTypeToken)
                                                {
                                                    suiteTypeTokens.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentToken));
                                                    firstStreetToken = true;
                                                    firstStreetTokenExists = true;
                                                    streetSuffixExists = true;
                                                    firstSuiteTypeToken = true;

                                                    tokenHandled = true;
                                                }
                                                else if (firstSuiteTypeToken)
                                                {
                                                    //only keep UNIT
                                                    string newOfficialAbbreviation = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentToken);

                                                    if (string.Compare(newOfficialAbbreviation, "UNIT", true) == 0)
                                                    {
                                                        tokenHandled = true;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Name part: nothing has closed the street yet, so the token
                                    // is weighed as a suffix, a post-directional, suite data or
                                    // another name word.
                                    if (!streetSuffixExists && !tokenHandled)
                                    {
                                        if (StreetSuffixUtils.isStreetSuffix(currentToken))
                                        {
                                            // A suffix word with no name words yet is itself the
                                            // name, in official-name form. As the last token it is
                                            // the suffix. Before more tokens it is also the
                                            // suffix, unless another suffix follows, in which case
                                            // the position of that next suffix decides.
                                            if (streetNameTokens.Count == 0)
                                            {
                                                streetNameTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialName(currentToken));
                                            }
                                            else if (canHaveNext)
                                            {
                                                if (StreetSuffixUtils.HasStreetSuffix(i + 1, tokenArray))
                                                {
                                                    // When the following suffix's abbreviation is also a
                                                    // designator, the current word is a suffix only if
                                                    // that following suffix is not the last token (and,
                                                    // for TRL, is not itself followed by a designator);
                                                    // otherwise the current word stays in the name. When
                                                    // it is not a designator, the current word becomes a
                                                    // name word in official-name form.
                                                    string finalWord1 = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(i + 1, tokenArray);

                                                    if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(finalWord1))
                                                    {
                                                        int index2 = StreetSuffixUtils.GetStreetSuffixIndex(i + 1, tokenArray);
                                                        if (string.Compare(finalWord1, "TRL", true) == 0)
                                                        {
                                                            //trl is an official last word, make sure we are not part of the name

                                                            if (index2 == tokenArray.Length - 1)
                                                            {
                                                                //it is a street name
                                                                streetNameTokens.Add(currentToken);
                                                            }
                                                            else
                                                            {
                                                                // For the tokens 100, OAK, ST, TRL, 5 at i = 2, with
                                                                // TRL found at index 3 and no designator starting at
                                                                // 4, ST becomes the suffix. Had TRL been the last
                                                                // token, ST would have been a name word.
                                                                bool suiteNumberExistsAfterSuffix = SecondaryAddressUnitDesignatorUtils.HasSecondaryAddressUnitDesignator(index2 + 1, tokenArray);

                                                                if (suiteNumberExistsAfterSuffix)
                                                                {
                                                                    //it is a street name
                                                                    streetNameTokens.Add(currentToken);
                                                                }
                                                                else
                                                                {
                                                                    streetSuffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentToken));
                                                                    streetSuffixExists = true;
                                                                }
                                                            }
                                                        }
                                                        else if (index2 < tokenArray.Length - 1)
                                                        {
                                                            streetSuffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentToken));
                                                            streetSuffixExists = true;
                                                        }
                                                        else
                                                        {
                                                            //it is a street name
                                                            streetNameTokens.Add(currentToken);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        streetNameTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialName(currentToken));
                                                    }
                                                }
                                                else
                                                {
                                                    // No suffix follows, so the current word is the
                                                    // suffix and the name is closed. For 100 MAIN ST APT
                                                    // 4, provided APT does not start a suffix, ST is the
                                                    // suffix.
                                                    streetSuffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentToken));
                                                    streetSuffixExists = true;
                                                }
                                            }
                                            else
                                            {
                                                streetSuffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentToken));
                                                streetSuffixExists = true;
                                            }

                                            firstStreetToken = true;
                                            firstStreetTokenExists = true;
                                        }
                                        else if (DirectionalUtils.isDirectional(currentToken))
                                        {
                                            // A directional as the last token becomes a
                                            // post-directional, unless the name is empty or its
                                            // last word is a suffix; in those cases it joins the
                                            // name.
                                            if (!canHaveNext)
                                            {
                                                if (streetNameTokens.Count == 0)
                                                {
                                                    streetNameTokens.Add(currentToken);
                                                }
                                                else
                                                {
                                                    string lastStreetNameToken = (string)streetNameTokens[streetNameTokens.Count - 1];

                                                    if (StreetSuffixUtils.isStreetSuffix(lastStreetNameToken))
                                                    {
                                                        streetNameTokens.Add(currentToken);
                                                    }
                                                    else
                                                    {
                                                        postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentToken));
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A directional before more tokens starts the name
                                                // when there are no name words yet. After a
                                                // directional name word it is always the
                                                // post-directional. Otherwise it joins the name when
                                                // the previous token opens a pre-qualifier or a
                                                // suffix follows, except that a following TRL that
                                                // is not the last token still makes it a
                                                // post-directional.
                                                if (streetNameTokens.Count == 0)
                                                {
                                                    streetNameTokens.Add(currentToken);
                                                }
                                                else
                                                {
                                                    string lastStreetNameToken = (string)streetNameTokens[streetNameTokens.Count - 1];

                                                    if (!string.IsNullOrEmpty(lastStreetNameToken) && DirectionalUtils.isDirectional(lastStreetNameToken))
                                                    {
                                                        postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentToken));
                                                        streetSuffixExists = true;
                                                    }
                                                    else if (namePreQualifierMatcher.HasMatchStartingAt(i - 1, tokenArray))
                                                    {
                                                        streetNameTokens.Add(currentToken);
                                                    }
                                                    else if (StreetSuffixUtils.HasStreetSuffix(i + 1, tokenArray))
                                                    {
                                                        string finalWord1 = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(i + 1, tokenArray);

                                                        if (string.Compare(finalWord1, "TRL", true) == 0)
                                                        {
                                                            //trl is an official last word, make sure we are not part of the name

                                                            int index2 = StreetSuffixUtils.GetStreetSuffixIndex(i + 1, tokenArray);

                                                            if (index2 < tokenArray.Length - 1)
                                                            {
                                                                postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentToken));
                                                                streetSuffixExists = true;
                                                            }
                                                            else
                                                            {
                                                                //it is a street name
                                                                streetNameTokens.Add(currentToken);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            streetNameTokens.Add(currentToken);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentToken));
                                                        streetSuffixExists = true;
                                                    }
                                                }

                                                firstStreetToken = true;
                                                firstStreetTokenExists = true;
                                            }
                                        }
                                        else if (streetNameTokens.Count == 0)
                                        {
                                            // Any other token that arrives while there are no name
                                            // words yet starts the name.
                                            streetNameTokens.Add(currentToken);
                                        }
                                        else if (StreetSuffixUtils.isStreetSuffix(currentToken))
                                        {
                                            streetSuffixTokens = new ArrayList();
                                            streetSuffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentToken));
                                            streetSuffixExists = true;
                                            firstStreetToken = true;
                                            firstStreetTokenExists = true;
                                        }
                                        else if (DirectionalUtils.isDirectional(currentToken))
                                        {
                                            postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentToken));
                                            streetSuffixExists = true;
                                            firstStreetToken = true;
                                            firstStreetTokenExists = true;
                                        }
                                        else if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(currentToken))
                                        {
                                            // A designator that the rules above left unhandled
                                            // becomes the suite type and closes the name. In 100
                                            // MAIN APT 4, with APT neither a suffix nor a
                                            // directional and 4 starting neither a suffix nor a
                                            // designator, APT is the suite type.
                                            suiteTypeTokens.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentToken));
                                            streetSuffixExists = true;
                                            firstSuiteTypeToken = true;
                                            firstStreetToken = true;
                                            firstStreetTokenExists = true;
                                        }
                                        else if (i == tokenArray.Length - 1)
                                        {
                                            // Last token with name words present: it is a suite
                                            // number if it is numeric, holds a numeral or is
                                            // shorter than three characters, like the 4 in 100
                                            // MAIN 4 or the B in 100 MAIN B; longer plain words
                                            // join the name.
                                            if (streetNameTokens.Count == 0)
                                            {
                                                streetNameTokens.Add(currentToken);
                                            }
                                            else
                                            {
                                                bool isSuiteNumber = false;
                                                if (NumberUtils.isAnyTypeOfNumber(currentToken) || NumberUtils.ContainsNumeral(currentToken))
                                                {
                                                    isSuiteNumber = true;
                                                }
                                                else if (currentToken.Length < 3)
                                                {
                                                    isSuiteNumber = true;
                                                }

                                                // Exception: when the last name word is a suffix
                                                // written in its official-name form, as stored by
                                                // the suffix-as-name rules above, the final token
                                                // stays in the name even if it is short or numeric.
                                                if (canHavePrevious && streetNameTokens.Count > 0)
                                                {
                                                    string lastStreetNameToken = (string)streetNameTokens[streetNameTokens.Count - 1];

                                                    if (!string.IsNullOrEmpty(lastStreetNameToken) && StreetSuffixUtils.isStreetSuffix(lastStreetNameToken))
                                                    {
                                                        string sOfficialName = StreetSuffixUtils.getStreetSuffixOfficialName(lastStreetNameToken);

                                                        if (string.Compare(lastStreetNameToken, sOfficialName, true) == 0)
                                                        {
                                                            isSuiteNumber = false;
                                                        }
                                                    }
                                                }

                                                if (isSuiteNumber)
                                                {
                                                    suiteNumberTokens.Add(currentToken);

                                                    if (suiteTypeTokens.Count == 0)
                                                    {
                                                        // A suite number with no suite type gets the
                                                        // designator table's abbreviation for # as its type,
                                                        // so the number is not left without a type here.
                                                        string suiteType2 = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation("#");
                                                        suiteTypeTokens.Add(suiteType2);
                                                    }
                                                }
                                                else
                                                {
                                                    streetNameTokens.Add(currentToken);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Middle tokens that are not suffixes, directionals or
                                            // designators are plain name words.
                                            streetNameTokens.Add(currentToken);
                                        }
                                    }
                                    else if (!tokenHandled)
                                    {
                                        // Suite part: the name is closed, so tokens are read as a
                                        // replacement suffix, a directional, a suite type or suite
                                        // number text.
                                        if (StreetSuffixUtils.isStreetSuffix(currentToken))
                                        {
                                            // A second suffix wins: the stored suffix moves into
                                            // the name as its official name, and the new one
                                            // replaces it, so only one suffix remains.
                                            if (streetSuffixTokens.Count > 0)
                                            {
                                                string s = StreetSuffixUtils.getStreetSuffixOfficialName((string)streetSuffixTokens[0]);
                                                streetNameTokens.Add(s);
                                                streetSuffixTokens = new ArrayList();
                                                streetSuffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentToken));
                                            }
                                            else
                                            {
                                                string streetSuffixOfficialAbbreviation = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentToken);

                                                // With no stored suffix, because the name was closed
                                                // by a post-directional or a suite type, TRL before
                                                // more tokens becomes the suite type and TRL at the
                                                // end becomes the suffix; other words become the
                                                // suffix.
                                                if (string.Compare(streetSuffixOfficialAbbreviation, "TRL", true) == 0)
                                                {
                                                    // we have a trailer reference that was not at the end
                                                    // make it a suiteType or streetSuffix

                                                    if (canHaveNext)
                                                    {
                                                        suiteTypeTokens.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentToken));
                                                    }
                                                    else
                                                    {
                                                        streetSuffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentToken));
                                                    }
                                                }
                                                else
                                                {
                                                    streetSuffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentToken));
                                                }
                                            }

                                            streetSuffixExists = true;
                                            firstStreetToken = true;
                                            firstStreetTokenExists = true;
                                        }
                                        else if (DirectionalUtils.isDirectional(currentToken))
                                        {
                                            // A directional in the suite part becomes the suite
                                            // number, hyphen removed, once a suite type exists.
                                            // The one exception is a token that is also a
                                            // designator with the same abbreviation as the last
                                            // suite type; that token is ignored.
                                            if (firstSuiteTypeToken)
                                            {
                                                if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(currentToken))
                                                {
                                                    if (suiteTypeTokens.Count > 0)
                                                    {
                                                        string sOfficialAbbreviation = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentToken);
                                                        string suiteType3 = (string)suiteTypeTokens[suiteTypeTokens.Count - 1];

                                                        if (string.Compare(suiteType3, sOfficialAbbreviation, true) != 0)
                                                        {
                                                            if (currentToken.StartsWith("-"))
                                                            {
                                                                currentToken = currentToken.Substring(1);
                                                            }

                                                            suiteNumberTokens.Add(currentToken);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (currentToken.StartsWith("-"))
                                                        {
                                                            currentToken = currentToken.Substring(1);
                                                        }

                                                        suiteNumberTokens.Add(currentToken);
                                                    }
                                                }
                                                else
                                                {
                                                    if (currentToken.StartsWith("-"))
                                                    {
                                                        currentToken = currentToken.Substring(1);
                                                    }

                                                    suiteNumberTokens.Add(currentToken);
                                                }
                                            }
                                            else
                                            {
                                                // Without a suite type, the directional is a
                                                // post-directional. If one already exists, the
                                                // earlier one moves into the name as the PrimaryName
                                                // of its directional entry, and the new token, as
                                                // written, becomes the only post-directional.
                                                if (postDirectionalTokens.Count > 0)
                                                {
                                                    string postDirectionalOfficialName = (string)postDirectionalTokens[0];
                                                    string postDirectionalOfficialPrimaryName = DirectionalUtils.getDirectionalFromstringOrNull(postDirectionalOfficialName).PrimaryName;
                                                    streetNameTokens.Add(postDirectionalOfficialPrimaryName);
                                                    postDirectionalTokens = new ArrayList();
                                                    postDirectionalTokens.Add(currentToken);
                                                }
                                                else
                                                {
                                                    postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentToken));
                                                }
                                            }

                                            firstStreetToken = true;
                                            firstStreetTokenExists = true;
                                        }
                                        else if (!tokenHandled)
                                        {
                                            // Remaining suite-part tokens: the first designator
                                            // becomes the suite type, and any later designator is
                                            // not stored, whether or not it abbreviates to UNIT.
                                            if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(currentToken))
                                            {
                                                if (!firstSuiteTypeToken)
                                                {
                                                    suiteTypeTokens.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentToken));
                                                    firstSuiteTypeToken = true;
                                                }
                                                else
                                                {
                                                    //only keep UNIT
                                                    string newOfficialAbbreviation = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentToken);

                                                    if (string.Compare(newOfficialAbbreviation, "UNIT", true) == 0)
                                                    {
                                                        tokenHandled = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Everything else is suite number text with its
                                                // hyphen removed, like the 5 in MAIN ST APT 5. A
                                                // missing suite type is filled with the abbreviation
                                                // for #, so 100 MAIN ST 5 also gets a suite type,
                                                // provided 5 does not start a suffix.
                                                if (currentToken.StartsWith("-"))
                                                {
                                                    currentToken = currentToken.Substring(1);
                                                }

                                                suiteNumberTokens.Add(currentToken);

                                                if (suiteTypeTokens.Count == 0)
                                                {
                                                    string defaultSuiteTypeOfficialAbbreviation = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation("#");
                                                    suiteTypeTokens.Add(defaultSuiteTypeOfficialAbbreviation);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Joins the buckets: each join appends a token and a space and then trims the
                    // end. Number pieces are not checked for empty text because every one of them
                    // is either a non-empty token or the ToString of an int.
                    for (int i = 0; i < streetNumberTokens.Count; i++)
                    {
                        string s = (string)streetNumberTokens[i];
                        streetNumber = streetNumber + s + " ";
                    }

                    streetNumber = streetNumber.Trim();

                    // Empty fractional pieces, such as an all-punctuation remainder from the digit
                    // split, are skipped, so they add no extra spaces.
                    for (int i = 0; i < streetNumberFractionalTokens.Count; i++)
                    {
                        string s = (string)streetNumberFractionalTokens[i];

                        if (!string.IsNullOrEmpty(s))
                        {
                            streetNumberFractional = streetNumberFractional + s + " ";
                        }
                    }

                    streetNumberFractional = streetNumberFractional.Trim();

                    for (int i = 0; i < preDirectionalTokens.Count; i++)
                    {
                        string s = (string)preDirectionalTokens[i];

                        if (!string.IsNullOrEmpty(s))
                        {
                            preDirectional = preDirectional + s + " ";
                        }
                    }

                    preDirectional = preDirectional.Trim();

                    // Name words are joined with single spaces, except that a word starting with a
                    // hyphen attaches directly to the previous word, so [A, -B] joins as A-B;
                    // empty entries add nothing.
                    for (int i = 0; i < streetNameTokens.Count; i++)
                    {
                        string s = (string)streetNameTokens[i];

                        if (!string.IsNullOrEmpty(s) && i > 0)
                        {
                            if (!s.StartsWith("-"))
                            {
                                streetName = streetName + " ";
                            }
                        }

                        streetName = streetName + s;
                    }

                    streetName = streetName.Trim();

                    for (int i = 0; i < streetSuffixTokens.Count; i++)
                    {
                        string s = (string)streetSuffixTokens[i];

                        if (!string.IsNullOrEmpty(s))
                        {
                            streetSuffix = streetSuffix + s + " ";
                        }
                    }

                    streetSuffix = streetSuffix.Trim();

                    for (int i = 0; i < postDirectionalTokens.Count; i++)
                    {
                        string s = (string)postDirectionalTokens[i];

                        if (!string.IsNullOrEmpty(s))
                        {
                            postDirectional = postDirectional + s + " ";
                        }
                    }

                    postDirectional = postDirectional.Trim();

                    // Suite types are de-duplicated by a substring test against the text built so
                    // far, so a type already contained in it, even inside a longer type, is not
                    // added again.
                    for (int i = 0; i < suiteTypeTokens.Count; i++)
                    {
                        string s = (string)suiteTypeTokens[i];

                        if (!string.IsNullOrEmpty(s))
                        {
                            if (!suiteType.Contains(s))
                            {
                                suiteType = suiteType + s + " ";
                            }
                        }
                    }

                    suiteType = suiteType.Trim();

                    for (int i = 0; i < suiteNumberTokens.Count; i++)
                    {
                        string s = (string)suiteNumberTokens[i];

                        if (!string.IsNullOrEmpty(s))
                        {
                            // Suite number pieces: the first loses a leading hyphen, and later
                            // pieces are separated by a space unless they start with a hyphen, so
                            // [5, -A] becomes 5-A.
                            if (i == 0)
                            {
                                if (s.StartsWith("-"))
                                {
                                    s = s.Substring(1);
                                }
                            }
                            else
                            {
                                if (!s.StartsWith("-"))
                                {
                                    suiteNumber = suiteNumber + " ";
                                }
                            }
                        }

                        suiteNumber = suiteNumber + s;
                    }

                    suiteNumber = suiteNumber.Trim();

                    //getting the return values for the Street Address
                    returnAddress.Number = streetNumber;
                    // Like Number just above, every street field is overwritten with its joined
                    // string, which is empty when its bucket collected nothing.
                    returnAddress.NumberFractional = streetNumberFractional;
                    returnAddress.PreDirectional = preDirectional;
                    returnAddress.StreetName = streetName;
                    returnAddress.Suffix = streetSuffix;
                    returnAddress.PostDirectional = postDirectional;
                    returnAddress.SuiteType = suiteType;
                    returnAddress.SuiteNumber = suiteNumber;
                }


                //getting the return values for the Last Line
                if (!string.IsNullOrEmpty(city))
                {
                    // The last line is processed even when the street line was empty or null; city
                    // is only trimmed and is not checked against anything.
                    returnAddress.City = city.Trim();
                }

                if (!string.IsNullOrEmpty(zip))
                {
                    // Values of up to five characters after trimming are kept whole; longer values
                    // are split into a five-character ZIP and an extension built from the
                    // characters that follow.
                    zip = zip.Trim();

                    if (zip.Length <= 5)
                    {
                        returnAddress.ZIP = zip.Trim();
                    }
                    else
                    {
                        // The first five characters are taken as they are, digits or not; only the
                        // extension is filtered.
                        returnAddress.ZIP = zip.Substring(0, 5);

                        // might have a +4
                        string plusString = "";
                        string extraZipString = zip.Substring(5, zip.Length - 5);

                        if (extraZipString.Length > 0)
                        {
                            // Collects digits only, so separators are dropped: 12345-6789 yields
                            // ZIP 12345 and extension 6789, which sets ZIPPlus4.
                            for (int i = 0; i < extraZipString.Length; i++)
                            {
                                if (char.IsDigit(extraZipString[i]))
                                {
                                    plusString = plusString + extraZipString[i];
                                }
                            }

                            if (plusString.Length > 0)
                            {
                                // The digit count picks the field: 2, 3 and 4 digits set ZIPPlus2,
                                // ZIPPlus3 and ZIPPlus4, five or more set ZIPPlus5, and a single
                                // digit is discarded.
                                if (plusString.Length == 2)
                                {
                                    returnAddress.ZIPPlus2 = plusString;
                                }
                                else if (plusString.Length == 3)
                                {
                                    returnAddress.ZIPPlus3 = plusString;
                                }
                                else if (plusString.Length == 4)
                                {
                                    returnAddress.ZIPPlus4 = plusString;
                                }
                                else if (plusString.Length >= 5)
                                {
                                    returnAddress.ZIPPlus5 = plusString;
                                }
                            }
                        }
                    }
                }

                // State is set only when StateUtils recognises it, and then from the official
                // abbreviation of the looked-up State, trimmed; an unrecognised state leaves the
                // field as constructed.
                if (!string.IsNullOrEmpty(state) && StateUtils.isState(state))
                {
                    State stateToken = StateUtils.getStateFromstringOrNull(state);

                    returnAddress.State = stateToken.OfficialAbbreviation;

                    if (!string.IsNullOrEmpty(returnAddress.State))
                    {
                        returnAddress.State = returnAddress.State.Trim();
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including the one thrown for a missing suffix abbreviation, is
                // rethrown as a general Exception that keeps the original as InnerException and
                // prefixes its message, so callers see one exception type.
                throw new Exception("Exception in normalizeAddress: " + e.Message, e);
            }

            // Reached only when nothing threw; the same instance that was filled stage by stage is
            // returned.
            return returnAddress;
        }
    }
}
