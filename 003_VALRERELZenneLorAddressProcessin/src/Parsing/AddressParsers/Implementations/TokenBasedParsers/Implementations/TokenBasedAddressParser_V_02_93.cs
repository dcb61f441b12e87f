/*
 * Turns one free-text delivery line into standardized parts on a StreetAddress: house number and
 * fraction, directionals, pre-type, pre-qualifier, pre-article, street name, suffix,
 * post-qualifier, and unit type and number. City, ZIP and state are filled in through inherited
 * parsers. The line is normalized, split on single spaces, and then stripped of a highway contract
 * route, a star route, a rural route and a post office box, in that order; each is removed only
 * when it is accepted. A single left-to-right pass then uses shared flags to route the remaining
 * tokens into twelve ArrayLists, which are joined with spaces and copied onto the object.
 */
using System;
using System.Collections;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreQualifiers;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreArticles;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.AbstractClasses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.CommonNameSubstitutions;


namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations
{
    /// <summary>
    /// Concrete parser whose own behaviour is the street-line algorithm below. ParseCity, ParseZip
    /// and ParseState are called unqualified but are not defined here, so they come from
    /// AbstractTokenBasedAddressParser or its bases.
    /// </summary>
    public class TokenBasedAddressParser_V_02_93 : AbstractTokenBasedAddressParser
    {
        #region constructors
        /// <summary>
        /// Version is the only state the instance holds. Every matcher, list and flag is created
        /// inside ParseStreetAddress on each call, so repeated calls on one parser share nothing
        /// but this value.
        /// </summary>
        public TokenBasedAddressParser_V_02_93()
        {
            this.Version = 2.93;
        }
        #endregion

        #region overrides
        /// <summary>
        /// Parses a street address into its components.
        /// </summary>
        /// <param name="streetAddress">The street address to parse</param>
        /// <param name="city">The city (optional)</param>
        /// <param name="state">The state (optional)</param>
        /// <param name="zip">The zip (optional)</param>
        /// <returns>StreetAddress object containing the resultant parsed output</returns>
        public override StreetAddress ParseStreetAddress(string streetAddress, string city, string state, string zip)
        {
            // Allocates the result and delegates. With an empty street line, the returned object
            // gets only the raw input, City, ZIP and State; its street fields keep whatever
            // StreetAddress's constructor gives them.
            StreetAddress streetAddressObj = new StreetAddress();

            ParseStreetAddress(streetAddressObj, streetAddress, city, state, zip);

            return streetAddressObj;
        }

        /// <summary>
        /// Parses a street address into its components.
        /// </summary>
        /// <param name="add">The StreetAddress object that receives the parsed output</param>
        /// <param name="streetAddress">The street address to parse</param>
        /// <param name="city">The city (optional)</param>
        /// <param name="state">The state (optional)</param>
        /// <param name="zip">The zip (optional)</param>
        public void ParseStreetAddress(StreetAddress add, string streetAddress, string city, string state, string zip)
        {
            // Start of the wall-clock timing stored in TimeTaken at the end. Because the catch
            // block rethrows, TimeTaken is set only on calls that finish without an exception. A
            // failed call leaves add holding whatever fields were assigned before the failure.
            DateTime start = DateTime.Now;

            // Every exception raised during the parse is caught and rethrown wrapped, so callers
            // see a plain Exception with the original as InnerException. This includes the ones
            // thrown below when a suffix or unit designator lookup yields no official
            // abbreviation.
            try
            {
                // Stored before any cleanup or null check, so the unmodified input, null included,
                // is kept even when the parse below is skipped or fails partway. A null add makes
                // this the first line to throw.
                add.NonParsedOriginalStreetAddress.NonParsedStreetAddress = streetAddress;

                // A null or empty line skips everything up to the field assignments, leaving the
                // street fields of add untouched. City, ZIP and state are still parsed afterwards,
                // but without the cleanup done inside this block.
                if (!String.IsNullOrEmpty(streetAddress))
                {
                    // The five multi-token matchers are built per call and receive state as the
                    // caller passed it, before the whitespace cleanup further down. Each is asked
                    // about a start index into tokensReverse. Its matches expose OfficialFullName,
                    // OfficialAbbreviation and NumberOfMatchTokens, the number of tokens the
                    // phrase spans.
                    PreQualifierMatcher preQualifierMatcher = new PreQualifierMatcher(true, state);
                    PostQualifierMatcher postQualifierMatcher = new PostQualifierMatcher(true, state);
                    PreTypeMatcher preTypeMatcher = new PreTypeMatcher(true, state);
                    PreArticleMatcher preArticleMatcher = new PreArticleMatcher(true, state);
                    CommonNameSubstitutionMatcher commonNameSubstitutionMatcher = new CommonNameSubstitutionMatcher(true, state);

                    // Final joined values, one per output field. Each stays empty unless the
                    // matching list below receives a non-empty entry, and all twelve are written
                    // to add at the end of this block.
                    string parsedAddressNumber = "";
                    string parsedAddressNumberFractional = "";
                    string parsedPreDirectional = "";
                    string parsedPreType = "";
                    string parsedPreQualifier = "";
                    string parsedPreArticle = "";
                    string parsedStreetName = "";
                    string parsedSuffix = "";
                    string parsedPostDirectional = "";
                    string parsedPostQualifier = "";
                    string parsedSuiteType = "";
                    string parsedSuiteNumber = "";

                    // Token buckets filled by the main pass. A bucket may receive several entries,
                    // such as two words of a street name, which are joined with spaces afterwards.
                    // Only the suffix and post-directional buckets are ever replaced by a new list
                    // during the pass.
                    ArrayList addressNumberArrayList = new ArrayList();
                    ArrayList addressNumberFractionalArrayList = new ArrayList();
                    ArrayList addressPreDirectionalArrayList = new ArrayList();
                    ArrayList addressPreTypeArrayList = new ArrayList();
                    ArrayList addressPreQualifierArrayList = new ArrayList();
                    ArrayList addressPreArticleArrayList = new ArrayList();
                    ArrayList addressStreetNameArrayList = new ArrayList();
                    ArrayList addressStreetSuffixArrayList = new ArrayList();
                    ArrayList addressPostDirectionalArrayList = new ArrayList();
                    ArrayList addressPostQualifierArrayList = new ArrayList();
                    ArrayList secondaryAddressTypeArrayList = new ArrayList();
                    ArrayList secondaryAddressValueArrayList = new ArrayList();

                    // Progress flags shared by every branch of the pass. pastAddressNumber ends
                    // the house-number phase. saidStreetName means the first street-name token has
                    // been handled, so later tokens are tried as parts after the name. saidPreType
                    // and saidPreArticle are checked before a pre-type or pre-article match.
                    // saidStreetSuffix marks that the part after the name has started, and
                    // secondaryAddressTypeAdded marks a recorded unit type.
                    bool pastAddressNumber = false;
                    bool saidStreetName = false;
                    bool saidPreType = false;
                    bool saidPreArticle = false;
                    bool saidStreetSuffix = false;
                    bool secondaryAddressTypeAdded = false;

                    // clean up the main parameters ---------------------
                    streetAddress = StringUtils.CleanWhitespaces(streetAddress);
                    // City, state and ZIP get the same whitespace cleanup as the street line, but
                    // only on this path. When the street line is empty, they reach the parsers at
                    // the end as received.
                    city = StringUtils.CleanWhitespaces(city);
                    state = StringUtils.CleanWhitespaces(state);
                    zip = StringUtils.CleanWhitespaces(zip);

                    // Rechecked after the cleanup. The replacements below turn separators into
                    // spaces so that Split(' ') finds the words, e.g. '12,MAIN;ST' becomes '12
                    // MAIN ST'.
                    if (!String.IsNullOrEmpty(streetAddress))
                    {
                        streetAddress = streetAddress.Replace(",", " ");
                        streetAddress = streetAddress.Replace("_", " ");
                        streetAddress = streetAddress.Replace("*", " ");
                        // A hyphen is kept but gets a space in front, so it stays attached to the
                        // token after it. '12-B' becomes '12 -B', which later reads as number 12
                        // with fractional part B. '12 - 14' leaves a lone '-' token that the pass
                        // skips.
                        streetAddress = streetAddress.Replace("-", " -");
                        streetAddress = streetAddress.Replace(".", " ");
                        streetAddress = streetAddress.Replace(";", " ");
                        streetAddress = streetAddress.Replace(":", " ");
                        streetAddress = streetAddress.Replace("\"", " ");

                        // Apostrophes are deleted rather than spaced, so a word like JOHN'S stays
                        // one token, JOHNS.
                        streetAddress = streetAddress.Replace("\'", "");
                        streetAddress = streetAddress.Replace("\"", "");

                    }
                    // Only apostrophes, underscores and double quotes are touched in city, state
                    // and ZIP. This block leaves commas, dots and hyphens in place for ParseCity,
                    // ParseZip and ParseState.
                    if (!String.IsNullOrEmpty(city))
                    {
                        city = city.Replace("\'", "");
                        city = city.Replace("_", " ");
                        city = city.Replace("\"", "");
                    }
                    if (!String.IsNullOrEmpty(state))
                    {
                        state = state.Replace("\'", "");
                        state = state.Replace("_", " ");
                        state = state.Replace("\"", "");
                    }
                    if (!String.IsNullOrEmpty(zip))
                    {
                        zip = zip.Replace("\'", "");
                        zip = zip.Replace("_", " ");
                        zip = zip.Replace("\"", "");
                    }


                    // The replacements above can leave runs of spaces, e.g. '12, MAIN' becomes '12
                    // MAIN'. Collapsing them means Split(' ') below yields no empty tokens between
                    // words.
                    while (streetAddress.Contains("  "))
                    {
                        streetAddress = streetAddress.Replace("  ", " ");
                    }

                    // The ordinal patterns that follow are written in upper case, so they match
                    // only after this conversion. Every token the pass sees is upper case from
                    // here on.
                    streetAddress = streetAddress.Trim();
                    streetAddress = streetAddress.ToUpper();

                    // join ordinal suffixes that were split from their numbers
                    if (streetAddress.Contains(" 1 ST "))
                    {
                        // ' 1 ST ' needs a space before the 1, so 'N 1 ST AVE' becomes 'N 1ST
                        // AVE', while '21 ST ' is not matched. Each pattern also needs a trailing
                        // space, so an ordinal at the very end of the trimmed line is not joined.
                        streetAddress = streetAddress.Replace(" 1 ST ", " 1ST ");
                    }
                    // Unlike the 1ST rule there is no leading space, so any number ending in 3 or
                    // 2 is joined: '23 RD AVE' becomes '23RD AVE', and '42 ND ST' becomes '42ND
                    // ST'.
                    if (streetAddress.Contains("3 RD "))
                    {
                        streetAddress = streetAddress.Replace("3 RD ", "3RD ");
                    }
                    if (streetAddress.Contains("2 ND "))
                    {
                        streetAddress = streetAddress.Replace("2 ND ", "2ND ");
                    }
                    // Only the first ' TH ' is inspected. When the character before it is a digit,
                    // as in '5 TH AVE', Replace joins every ' TH ' in the line, giving '5TH AVE'.
                    // When the first one follows a letter, none are joined. The index test keeps
                    // the lookup at index - 1 inside the string.
                    if (streetAddress.Contains(" TH "))
                    {
                        if (streetAddress.IndexOf(" TH ") >= 1)
                        {
                            char preC = streetAddress[streetAddress.IndexOf(" TH ") - 1];
                            if (Char.IsDigit(preC))
                            {
                                streetAddress = streetAddress.Replace(" TH ", "TH ");
                            }
                        }
                    }

                    // tokenize the address
                    string[] tokensReverse = streetAddress.Split(' ');
                    // Both variables point at the same array, which holds the tokens in their
                    // original left-to-right order. The highway contract route step narrows
                    // tokens, but tokensReverse is replaced only when that step is accepted.
                    // tokensReverse is what all later steps read.
                    string[] tokens = tokensReverse;

                    // highway contract route
                    HighwayContractRoute highwayContractRoute = HighwayContractRouteMatcher.GetHighwayContractRouteWithNumber(tokens);
                    // A null result means no route was recognized. Otherwise the route's type and
                    // number are recorded at once, and whether it is kept is decided only after
                    // the box search below.
                    if (highwayContractRoute != null)
                    {
                        // lets keep this info
                        add.HasHighwayContractRoute = true;
                        add.HighwayContractRouteType = highwayContractRoute.OfficialAbbreviation;
                        add.HighwayContractRouteNumber = highwayContractRoute.HighwayContractRouteNumber;

                        // for back compatibily
                        add.PostOfficeBoxType = add.HighwayContractRouteType;
                        // Route data is also copied into PostOfficeBoxType as the type, a space
                        // and the number, e.g. an abbreviation followed by ' 5'. With no route
                        // number, the type alone is used.
                        if (highwayContractRoute.HasHighwayContractRouteNumber)
                        {
                            add.PostOfficeBoxType = add.PostOfficeBoxType + " " + add.HighwayContractRouteNumber;
                            add.PostOfficeBoxType = add.PostOfficeBoxType.Trim();
                        }

                        // Builds the token list without the matched span, which is inclusive at
                        // both ends. The array size relies on NumberOfTokens equalling
                        // SourceEndPosition - SourceStartPosition + 1. For example, 6 tokens with
                        // span 1..2 give 4 tokens, taken from positions 0, 3, 4 and 5.
                        string[] tempTokens = new string[tokens.Length - highwayContractRoute.NumberOfTokens];

                        int idx = 0;

                        for (int i = 0; i < tokens.Length; i++)
                        {
                            if (i < highwayContractRoute.SourceStartPosition || i > highwayContractRoute.SourceEndPosition)
                            {
                                tempTokens[idx] = tokens[i];
                                idx++;
                            }
                        }

                        tokens = tempTokens;

                        // Also look for a highway contract route box
                        HighwayContractRouteBox highwayContractRouteBox = HighwayContractRouteBoxMatcher.GetHighwayContractRouteBoxWithNumber(tokens);
                        // The box is searched in the shortened list, so its positions refer to
                        // that list, not to the original tokens. Its abbreviation and number go
                        // into PostOfficeBoxNumber, joined by one space.
                        if (highwayContractRouteBox != null)
                        {
                            // lets keep this info
                            add.HasHighwayContractRouteBox = true;
                            add.HighwayContractRouteBoxType = highwayContractRouteBox.OfficialAbbreviation;
                            add.HighwayContractRouteBoxNumber = highwayContractRouteBox.HighwayContractRouteBoxNumber;

                            // for back compatibily
                            add.PostOfficeBoxNumber = add.HighwayContractRouteBoxType;
                            if (highwayContractRouteBox.HasHighwayContractRouteBoxNumber)
                            {
                                add.PostOfficeBoxNumber = add.PostOfficeBoxNumber + " " + add.HighwayContractRouteBoxNumber;
                            }

                            // Same inclusive-span removal as for the route, applied to the already
                            // shortened list. For example, 4 remaining tokens with a box span 0..1
                            // leave the last 2.
                            tempTokens = new string[tokens.Length - highwayContractRouteBox.NumberOfTokens];

                            idx = 0;

                            for (int i = 0; i < tokens.Length; i++)
                            {
                                if (i < highwayContractRouteBox.SourceStartPosition || i > highwayContractRouteBox.SourceEndPosition)
                                {
                                    tempTokens[idx] = tokens[i];
                                    idx++;
                                }
                            }

                            tokens = tempTokens;
                        }

                        // The route is accepted only when add reports a route number or a box
                        // number. When accepted, tokensReverse takes the list with both spans
                        // removed. When not, every route, box and post office box field set above
                        // is blanked, and the route words stay in the line to be parsed as
                        // ordinary tokens.
                        if (add.HasHighwayContractRouteNumber || add.HasHighwayContractRouteBoxNumber)
                        {
                            tokensReverse = tokens;
                            add.HasHighwayContractRoute = true;
                        }
                        else
                        {
                            add.HasHighwayContractRoute = false;
                            add.HasHighwayContractRouteBox = false;

                            // lets keep this info
                            add.HighwayContractRouteType = "";
                            add.HighwayContractRouteNumber = "";

                            add.HighwayContractRouteBoxType = "";
                            add.HighwayContractRouteBoxNumber = "";

                            add.PostOfficeBoxNumber = "";
                            add.PostOfficeBoxType = "";
                        }
                    }

                    // Next, star route and star route box
                    string[] tokensReverse1 = tokensReverse;

                    // Works on tokensReverse1, a second reference, so tokensReverse changes only
                    // if the star route is accepted below. The recording, the copy into
                    // PostOfficeBoxType and the span removal mirror the highway contract route
                    // step.
                    StarRoute starRoute = StarRouteMatcher.GetStarRouteWithNumber(tokensReverse1);
                    if (starRoute != null)
                    {
                        // lets keep this info
                        add.HasStarRoute = true;
                        add.StarRouteType = starRoute.OfficialAbbreviation;
                        add.StarRouteNumber = starRoute.StarRouteNumber;

                        // for back compatibily
                        add.PostOfficeBoxType = add.StarRouteType;
                        if (starRoute.HasStarRouteNumber)
                        {
                            add.PostOfficeBoxType = add.PostOfficeBoxType + " " + add.StarRouteNumber;
                            add.PostOfficeBoxType = add.PostOfficeBoxType.Trim();
                        }

                        // Inclusive span removal as above. For 5 tokens and a span 0..1, the list
                        // becomes the tokens at positions 2, 3 and 4.
                        string[] tempTokens = new string[tokensReverse1.Length - starRoute.NumberOfTokens];

                        int idx = 0;

                        for (int i = 0; i < tokensReverse1.Length; i++)
                        {
                            if (i < starRoute.SourceStartPosition || i > starRoute.SourceEndPosition)
                            {
                                tempTokens[idx] = tokensReverse1[i];
                                idx++;
                            }
                        }

                        tokensReverse1 = tempTokens;

                        // Also look for a star route box
                        StarRouteBox starRouteBox = StarRouteBoxMatcher.GetStarRouteBoxWithNumber(tokensReverse1);
                        // The star route box is searched only after the route's own tokens are
                        // gone. Its type and number land in PostOfficeBoxNumber, separated by one
                        // space when a box number exists.
                        if (starRouteBox != null)
                        {
                            // lets keep this info
                            add.HasStarRouteBox = true;
                            add.StarRouteBoxType = starRouteBox.OfficialAbbreviation;
                            add.StarRouteBoxNumber = starRouteBox.StarRouteBoxNumber;

                            // for back compatibily
                            add.PostOfficeBoxNumber = add.StarRouteBoxType;
                            if (starRouteBox.HasStarRouteBoxNumber)
                            {
                                add.PostOfficeBoxNumber = add.PostOfficeBoxNumber + " " + add.StarRouteBoxNumber;
                            }

                            tempTokens = new string[tokensReverse1.Length - starRouteBox.NumberOfTokens];

                            idx = 0;

                            for (int i = 0; i < tokensReverse1.Length; i++)
                            {
                                if (i < starRouteBox.SourceStartPosition || i > starRouteBox.SourceEndPosition)
                                {
                                    tempTokens[idx] = tokensReverse1[i];
                                    idx++;
                                }
                            }

                            tokensReverse1 = tempTokens;
                        }

                        // A valid starRoute must have a starRoute number or a starRoute box number behind it AND it must be placed at the front of the line.
                        if ((add.HasStarRouteNumber || add.HasStarRouteBoxNumber) && starRoute.SourceStartPosition == 0)
                        {
                            // Both conditions are needed. A route recognized at position 2, after
                            // a house number, is discarded even when it has a number; its fields
                            // are cleared and its tokens stay in the line.
                            tokensReverse = tokensReverse1;
                            add.HasStarRoute = true;
                        }
                        else
                        {
                            // Rejection blanks every star route field and both post office box
                            // fields written above.
                            add.HasStarRoute = false;
                            add.HasStarRouteBox = false;

                            // lets keep this info
                            add.StarRouteType = "";
                            add.StarRouteNumber = "";

                            add.StarRouteBoxType = "";
                            add.StarRouteBoxNumber = "";

                            add.PostOfficeBoxNumber = "";
                            add.PostOfficeBoxType = "";
                        }
                    }

                    // Next, rural route and rural route box
                    string[] tokensReverse2 = tokensReverse;

                    // Rural routes repeat the star route logic on tokensReverse2: record the
                    // route, copy it into the post office box fields, remove its span, then look
                    // for a box in what remains.
                    RuralRoute ruralRoute = RuralRouteMatcher.GetRuralRouteWithNumber(tokensReverse2);
                    if (ruralRoute != null)
                    {
                        // lets keep this info
                        add.HasRuralRoute = true;
                        add.RuralRouteType = ruralRoute.OfficialAbbreviation;
                        add.RuralRouteNumber = ruralRoute.RuralRouteNumber;

                        // for back compatibily
                        add.PostOfficeBoxType = add.RuralRouteType;
                        if (ruralRoute.HasRuralRouteNumber)
                        {
                            add.PostOfficeBoxType = add.PostOfficeBoxType + " " + add.RuralRouteNumber;
                            add.PostOfficeBoxType = add.PostOfficeBoxType.Trim();
                        }

                        // Inclusive removal again. NumberOfTokens must equal the span length, or
                        // the copy overruns tempTokens or leaves null slots at its end.
                        string[] tempTokens = new string[tokensReverse2.Length - ruralRoute.NumberOfTokens];

                        int idx = 0;

                        for (int i = 0; i < tokensReverse2.Length; i++)
                        {
                            if (i < ruralRoute.SourceStartPosition || i > ruralRoute.SourceEndPosition)
                            {
                                tempTokens[idx] = tokensReverse2[i];
                                idx++;
                            }
                        }

                        tokensReverse2 = tempTokens;

                        // Also look for a rural route box
                        RuralRouteBox ruralRouteBox = RuralRouteBoxMatcher.GetRuralRouteBoxWithNumber(tokensReverse2);
                        // The box search runs on the list without the route tokens. Its number,
                        // when present, is appended to the type in PostOfficeBoxNumber.
                        if (ruralRouteBox != null)
                        {
                            // lets keep this info
                            add.HasRuralRouteBox = true;
                            add.RuralRouteBoxType = ruralRouteBox.OfficialAbbreviation;
                            add.RuralRouteBoxNumber = ruralRouteBox.RuralRouteBoxNumber;

                            // for back compatibily
                            add.PostOfficeBoxNumber = add.RuralRouteBoxType;
                            if (ruralRouteBox.HasRuralRouteBoxNumber)
                            {
                                add.PostOfficeBoxNumber = add.PostOfficeBoxNumber + " " + add.RuralRouteBoxNumber;
                            }

                            tempTokens = new string[tokensReverse2.Length - ruralRouteBox.NumberOfTokens];

                            idx = 0;

                            for (int i = 0; i < tokensReverse2.Length; i++)
                            {
                                if (i < ruralRouteBox.SourceStartPosition || i > ruralRouteBox.SourceEndPosition)
                                {
                                    tempTokens[idx] = tokensReverse2[i];
                                    idx++;
                                }
                            }

                            tokensReverse2 = tempTokens;
                        }

                        // A valid ruralRoute must have a ruralRoute number or a ruralRoute box number behind it AND it must be placed at the front of the line.
                        if ((add.HasRuralRouteNumber || add.HasRuralRouteBoxNumber) && ruralRoute.SourceStartPosition == 0)
                        {
                            // Accepted only with a route or box number and a route starting at
                            // token 0. The shortened list then replaces tokensReverse for the post
                            // office box search and the main pass.
                            tokensReverse = tokensReverse2;
                            add.HasRuralRoute = true;
                        }
                        else
                        {
                            // Rejection blanks all rural route fields and both post office box
                            // fields.
                            add.HasRuralRoute = false;
                            add.HasRuralRouteBox = false;

                            // lets keep this info
                            add.RuralRouteType = "";
                            add.RuralRouteNumber = "";

                            add.RuralRouteBoxType = "";
                            add.RuralRouteBoxNumber = "";

                            add.PostOfficeBoxNumber = "";
                            add.PostOfficeBoxType = "";
                        }
                    }

                    // Next, pobox
                    PostOfficeBox postOfficeBox = PostOfficeBoxMatcher.GetPostOfficeBoxWithNumber(tokensReverse);
                    // A post office box is searched in whatever survived the route steps. Its type
                    // and number are written first, and its tokens are removed into tempTokens
                    // before acceptance is checked.
                    if (postOfficeBox != null)
                    {
                        // lets keep this info
                        add.PostOfficeBoxType = postOfficeBox.OfficialAbbreviation;
                        add.PostOfficeBoxNumber = postOfficeBox.PostOfficeBoxNumber;

                        // Inclusive span removal as in the route steps. The result is used only if
                        // the box is accepted.
                        string[] tempTokens = new string[tokensReverse.Length - postOfficeBox.NumberOfTokens];

                        int idx = 0;

                        for (int i = 0; i < tokensReverse.Length; i++)
                        {
                            if (i < postOfficeBox.SourceStartPosition || i > postOfficeBox.SourceEndPosition)
                            {
                                tempTokens[idx] = tokensReverse[i];
                                idx++;
                            }
                        }

                        // Accepted only when add reports a box number and
                        // NumberUtils.isAnyTypeOfNumber accepts it. Otherwise the box fields are
                        // blanked and its words stay in the line, so a box keyword followed by a
                        // non-number is parsed as street text.
                        if (add.HasPostOfficeBoxNumber && NumberUtils.isAnyTypeOfNumber(add.PostOfficeBoxNumber))
                        {
                            tokensReverse = tempTokens;
                            add.HasPostOfficeBox = true;
                        }
                        else
                        {
                            add.HasPostOfficeBox = false;
                            add.PostOfficeBoxNumber = "";
                            add.PostOfficeBoxType = "";
                        }
                    }


                    // Main pass. Besides the loop's own increment, the index is advanced inside
                    // the body when a multi-token match is accepted as a whole. A 3-token match at
                    // index 2 adds 2, and the loop then moves on to index 5.
                    for (int currentFullStreetTokenCount = 0; currentFullStreetTokenCount < tokensReverse.Length; currentFullStreetTokenCount++)
                    {
                        // Lookahead guards: prepreOk means a token precedes this one, preOk that
                        // the next token n exists, and postOk that the one after it, n1, exists.
                        // With 4 tokens at index 2, prepreOk and preOk are true and postOk is
                        // false, so n1 stays empty.
                        bool prepreOk = currentFullStreetTokenCount > 0;
                        bool preOk = currentFullStreetTokenCount < tokensReverse.Length - 1;
                        bool postOk = currentFullStreetTokenCount < tokensReverse.Length - 2;

                        string c = tokensReverse[currentFullStreetTokenCount];
                        string n = "";
                        string n1 = "";

                        if (preOk)
                        {
                            n = tokensReverse[currentFullStreetTokenCount + 1];
                        }

                        if (postOk)
                        {
                            n1 = tokensReverse[currentFullStreetTokenCount + 2];
                        }

                        // ignore things like "-"
                        if (!String.IsNullOrEmpty(c))
                        {
                            // A lone '-' comes from spacing a free-standing hyphen, as in '12 -
                            // 14'. Setting c to null makes the block below skip it. A dash glued
                            // to a word, such as '-B', is kept.
                            if (c.Length == 1 && c == "-")
                            {
                                c = null;
                            }
                        }

                        if (!String.IsNullOrEmpty(c))
                        {
                            // processed records that the token has been consumed, and later blocks
                            // test it before looking at the token again. Some branches store the
                            // token without setting it and rely on the phase flags instead.
                            bool processed = false;

                            // address number
                            if (!pastAddressNumber)
                            {
                                // Checks reserved for the first token. A unit synonym from
                                // SYN_UNIT_SET is dropped, a unit designator is stored as typed as
                                // the unit type, and a directional becomes the pre-directional. A
                                // token accepted by IsNumberAndNumericAbbreviationSuffix opens the
                                // street name and ends the number phase. A number in words is
                                // stored as the decimal text of WordsToInteger.
                                if (!prepreOk)
                                {
                                    if (SecondaryAddressUnitDesignatorUtils.SYN_UNIT_SET.Contains(c))
                                    {
                                        processed = true;
                                    }
                                    else if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(c))
                                    {
                                        secondaryAddressTypeArrayList.Add(c);
                                        processed = true;
                                    }
                                    else if (DirectionalUtils.isDirectional(c))
                                    {
                                        addressPreDirectionalArrayList.Add(c);
                                        processed = true;
                                    }
                                    else if (NumberUtils.IsNumberAndNumericAbbreviationSuffix(c))
                                    {
                                        addressStreetNameArrayList.Add(c);
                                        processed = true;
                                        pastAddressNumber = true;
                                        saidStreetName = true;
                                    }
                                    else if (NumberUtils.IsNumberWords(c))
                                    {
                                        int number = Common.Utils.Numbers.NumberUtils.WordsToInteger(c);
                                        addressNumberArrayList.Add(number.ToString());
                                        processed = true;
                                    }

                                }

                                // Number-phase handling for tokens the first-token checks did not
                                // take, including the first token itself when none of those
                                // matched.
                                if (!processed)
                                {
                                    if (SecondaryAddressUnitDesignatorUtils.SYN_UNIT_SET.Contains(c))
                                    {
                                        // When the synonym set contains 'NO', that token is
                                        // handled apart. Before any house number it is dropped;
                                        // after one, it is stored as a pre-directional through
                                        // getDirectionalOfficialAbbreviation and the number phase
                                        // ends. Every other synonym is dropped.
                                        if (string.Compare(c, "NO", true) == 0)
                                        {
                                            if (addressNumberArrayList.Count == 0)
                                            {
                                                processed = true;
                                            }
                                            else
                                            {
                                                addressPreDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                pastAddressNumber = true;
                                                processed = true;
                                            }
                                        }
                                        else
                                        {
                                            processed = true;
                                        }
                                    }
                                    else if (secondaryAddressTypeArrayList.Count == 1 && secondaryAddressValueArrayList.Count == 0)
                                    {
                                        // Value for a unit type recorded at the first token: a
                                        // leading designator followed by '4' gives unit value 4.
                                        // processed stays false, but pastAddressNumber is false as
                                        // well, so the street blocks below skip this token.
                                        secondaryAddressValueArrayList.Add(c);
                                    }
                                    else if (c.StartsWith("-"))
                                    {
                                        // A dash-led token, such as '-B' from '12-B', loses its
                                        // dash and becomes the fractional part, giving number 12
                                        // and fractional B. The number phase continues.
                                        c = c.Substring(1);
                                        addressNumberFractionalArrayList.Add(c);
                                    }
                                    else if (addressNumberArrayList.Count == 0)
                                    {
                                        // First number-like token. Plain numbers and fractions are
                                        // stored whole. A token that starts with a digit and has
                                        // other characters is split: its leading numerals become
                                        // the number, and its trailing text, stripped of leading
                                        // non-alphanumerics, becomes the fractional part. For
                                        // example, trailing text '/A' becomes 'A'.
                                        if (NumberUtils.isNumber(c))
                                        {
                                            addressNumberArrayList.Add(c);
                                        }
                                        else if (NumberUtils.isFraction(c))
                                        {
                                            addressNumberArrayList.Add(c);
                                        }
                                        else if (NumberUtils.ContainsNumeral(c))
                                        {
                                            // A token that contains a digit but starts with
                                            // something else is kept whole as the fractional part
                                            // and ends the number phase. Because it is marked
                                            // processed, it is not looked at again as street text.
                                            if (Char.IsDigit(c[0]))
                                            {
                                                int leadingInt = NumberUtils.GetLeadingNumerals(c);
                                                string trailing = NumberUtils.GetTrailingAfterFirstNonNumerals(c);

                                                addressNumberArrayList.Add(leadingInt.ToString());

                                                if (!String.IsNullOrEmpty(trailing))
                                                {
                                                    // Leading separators are dropped one by one so the
                                                    // fractional part starts with a letter or digit.
                                                    // Text made only of separators ends up empty and is
                                                    // skipped when the lists are joined.
                                                    while (trailing.Length > 0 && !Char.IsLetterOrDigit(trailing[0]))
                                                    {
                                                        trailing = trailing.Substring(1);
                                                    }
                                                }

                                                addressNumberFractionalArrayList.Add(trailing);
                                            }
                                            else
                                            {
                                                addressNumberFractionalArrayList.Add(c);
                                                pastAddressNumber = true;
                                                processed = true;
                                            }
                                        }
                                        else
                                        {
                                            // No number yet and the token is not numeric. The
                                            // number phase ends without storing it, so the same
                                            // token falls through to the street blocks in this
                                            // iteration, e.g. 'MAIN' in 'MAIN ST' with no house
                                            // number.
                                            pastAddressNumber = true;
                                        }
                                    }
                                    else if (NumberUtils.isFraction(c, false))
                                    {
                                        addressNumberFractionalArrayList.Add(c);
                                        processed = true;
                                    }
                                    else if (c.StartsWith("#"))
                                    {
                                        // '#12' after the number is split into the unit type
                                        // returned for '#' and the unit value '12'. A lone '#' is
                                        // not stored and, with pastAddressNumber still false, is
                                        // skipped.
                                        if (c.Length > 1)
                                        {
                                            secondaryAddressTypeArrayList.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation("#"));
                                            secondaryAddressValueArrayList.Add(c.Substring(1));
                                            processed = true;
                                        }
                                    }
                                    else
                                    {
                                        // Any other token after the number ends the number phase
                                        // and is handed to the street blocks in the same
                                        // iteration, e.g. 'MAIN' in '12 MAIN ST'.
                                        pastAddressNumber = true;
                                    }

                                } //  if (!processed)
                            }

                            // Street phase, tried in order: a pre-type match, then a pre-article
                            // match, then the first street-name token while saidStreetName is
                            // false, or the parts after the name once it is true. Each step runs
                            // only if no earlier one set processed.
                            if (pastAddressNumber && !processed)
                            {
                                // pretype
                                if (!processed && !saidPreType && preTypeMatcher.HasMatchStartingAt(currentFullStreetTokenCount, tokensReverse))
                                {
                                    // The longest pre-type phrase starting at this index. When it
                                    // is accepted as a whole, the index skips its extra tokens. On
                                    // branches that fall back to the single token, only one token
                                    // is consumed.
                                    MultiTokenMatchedComponent match = (MultiTokenMatchedComponent)preTypeMatcher.GetLongestMatchWithName(currentFullStreetTokenCount, tokensReverse);

                                    // With a street name already started, a pre-type phrase is not
                                    // taken as a pre-type. The current token is classed alone as
                                    // suffix, unit type, post-directional or state-named text.
                                    // Only if none fits is the phrase's full name added to the
                                    // name, and even then just one token is consumed.
                                    if (addressStreetNameArrayList.Count > 0)
                                    {
                                        if (StreetSuffixUtils.isStreetSuffix(c))
                                        {
                                            string officialAbbreviation = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c);
                                            if (!String.IsNullOrEmpty(officialAbbreviation))
                                            {
                                                addressStreetSuffixArrayList.Add(officialAbbreviation);
                                                saidStreetSuffix = true;
                                                processed = true;
                                            }
                                            else
                                            {
                                                // Reached when the suffix table recognizes the token
                                                // but returns no official abbreviation. The outer
                                                // catch wraps this, so the whole parse fails rather
                                                // than storing an empty suffix.
                                                throw new Exception("StreetSuffix officialAbbrv is null for: " + c);
                                            }
                                        }
                                        else if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(c))
                                        {
                                            string officialAbbreviation = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(c);
                                            if (!String.IsNullOrEmpty(officialAbbreviation))
                                            {
                                                secondaryAddressTypeArrayList.Add(officialAbbreviation);
                                                // Setting saidStreetSuffix here, although a unit
                                                // type was stored, sends the following tokens to the
                                                // post-suffix handling, where they can become unit
                                                // values.
                                                saidStreetSuffix = true;
                                                processed = true;
                                            }
                                            else
                                            {
                                                throw new Exception("SecondaryAddressUnitDesignator officialAbbrv is null for: " + c);
                                            }
                                        }
                                        else if (StateUtils.isState(c))
                                        {
                                            // A state name that is also a directional is read as a
                                            // post-directional. Any other state name stays as
                                            // street-name text.
                                            if (DirectionalUtils.isDirectional(c))
                                            {
                                                addressPostDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                processed = true;
                                            }
                                            else
                                            {
                                                addressStreetNameArrayList.Add(c);
                                                processed = true;
                                            }
                                        }
                                        else
                                        {
                                            addressStreetNameArrayList.Add(match.OfficialFullName);
                                            processed = true;
                                        }
                                    }
                                    else if (StateUtils.isState(c))
                                    {
                                        // A pre-type phrase that is also a state name, with no
                                        // street name yet, is compared with the state argument by
                                        // official state abbreviation, ignoring case. When both
                                        // give the same abbreviation, it is the pre-type.
                                        // Otherwise it becomes the street name, unless a
                                        // pre-article starts here or it is a directional, in which
                                        // case it is left for the later blocks.
                                        string str1 = StateUtils.getStateOfficialAbbreviation(c);
                                        string str2 = StateUtils.getStateOfficialAbbreviation(state);

                                        if (string.Compare(str1, str2, true) == 0)
                                        {
                                            addressPreTypeArrayList.Add(match.OfficialAbbreviation);
                                            if (match.NumberOfMatchTokens > 1)
                                            {
                                                currentFullStreetTokenCount += match.NumberOfMatchTokens - 1;
                                            }
                                            saidStreetName = true;
                                            processed = true;
                                        }
                                        else if (!preArticleMatcher.HasMatchStartingAt(currentFullStreetTokenCount, tokensReverse) && !DirectionalUtils.isDirectional(c))
                                        {
                                            addressStreetNameArrayList.Add(match.OfficialFullName);
                                            saidStreetName = true;
                                            processed = true;
                                        }
                                    }
                                    else if (preOk)
                                    {
                                        // Mid-line pre-type, where the token right after the whole
                                        // phrase decides. If that token is a street suffix, the
                                        // phrase is the street name itself: its full name when it
                                        // spans several tokens, the token as typed otherwise. If
                                        // not, it is the pre-type, saidPreType blocks a second
                                        // one, and the next tokens are tried as the name.
                                        if (currentFullStreetTokenCount + match.NumberOfMatchTokens < tokensReverse.Length)
                                        {
                                            string afterMatch = tokensReverse[currentFullStreetTokenCount + match.NumberOfMatchTokens];
                                            if (StreetSuffixUtils.isStreetSuffix(afterMatch))
                                            {
                                                if (match.NumberOfMatchTokens > 1)
                                                {
                                                    addressStreetNameArrayList.Add(match.OfficialFullName);
                                                    currentFullStreetTokenCount += match.NumberOfMatchTokens - 1;
                                                }
                                                else
                                                {
                                                    addressStreetNameArrayList.Add(c);
                                                }
                                                processed = true;
                                            }
                                            else
                                            {
                                                addressPreTypeArrayList.Add(match.OfficialAbbreviation);
                                                if (match.NumberOfMatchTokens > 1)
                                                {
                                                    currentFullStreetTokenCount += match.NumberOfMatchTokens - 1;
                                                }
                                                saidStreetName = true;
                                                processed = true;
                                                saidPreType = true;
                                            }
                                        }
                                        else
                                        {
                                            // The phrase reaches the last token, so nothing
                                            // follows it and it is taken as the street name,
                                            // skipping its extra tokens.
                                            addressStreetNameArrayList.Add(match.OfficialFullName);
                                            processed = true;
                                            if (match.NumberOfMatchTokens > 1)
                                            {
                                                currentFullStreetTokenCount += match.NumberOfMatchTokens - 1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // On the last token of the line, a pre-type with nothing
                                        // after it is stored as street-name text.
                                        addressStreetNameArrayList.Add(match.OfficialFullName);
                                        processed = true;
                                        if (match.NumberOfMatchTokens > 1)
                                        {
                                            currentFullStreetTokenCount += match.NumberOfMatchTokens - 1;
                                        }
                                    }
                                } // PreType

                                // Pre-article handling, guarded by saidPreArticle and processed.
                                // Like the pre-type block, it first asks whether a street name
                                // already exists.
                                if (!processed && !saidPreArticle && preArticleMatcher.HasMatchStartingAt(currentFullStreetTokenCount, tokensReverse))
                                {
                                    MultiTokenMatchedComponent match = (MultiTokenMatchedComponent)preArticleMatcher.GetLongestMatchWithName(currentFullStreetTokenCount, tokensReverse);
                                    // With a name started, the token is classed alone as suffix,
                                    // state-named text or the phrase's full name. It is marked
                                    // processed in each case, and only one token is consumed.
                                    if (addressStreetNameArrayList.Count > 0)
                                    {
                                        if (StreetSuffixUtils.isStreetSuffix(c))
                                        {
                                            string officialAbbreviation = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c);

                                            if (!String.IsNullOrEmpty(officialAbbreviation))
                                            {
                                                addressStreetSuffixArrayList.Add(officialAbbreviation);
                                                saidStreetSuffix = true;
                                            }
                                            else
                                            {
                                                throw new Exception("StreetSuffix officialAbbrv is null for: " + c);
                                            }
                                        }
                                        else if (StateUtils.isState(c))
                                        {
                                            addressStreetNameArrayList.Add(c);
                                        }
                                        else
                                        {
                                            addressStreetNameArrayList.Add(match.OfficialFullName);
                                        }
                                        processed = true;
                                    }
                                    else
                                    {

                                        // Before the name, a state-named article is accepted only
                                        // when its official state abbreviation differs from the
                                        // state argument. One that names the same state is left
                                        // unprocessed for the name blocks below.
                                        if (StateUtils.isState(c))
                                        {
                                            string str1 = StateUtils.getStateOfficialAbbreviation(c);
                                            string str2 = StateUtils.getStateOfficialAbbreviation(state);

                                            if (string.Compare(str1, str2, true) != 0)
                                            {
                                                addressPreArticleArrayList.Add(match.OfficialFullName);
                                                if (match.NumberOfMatchTokens > 1)
                                                {
                                                    currentFullStreetTokenCount += match.NumberOfMatchTokens - 1;
                                                }
                                                processed = true;
                                            }
                                        }
                                        else if (preOk)
                                        {
                                            // Otherwise the article is accepted when a token
                                            // follows it, skipping its extra tokens.
                                            addressPreArticleArrayList.Add(match.OfficialFullName);
                                            if (match.NumberOfMatchTokens > 1)
                                            {
                                                currentFullStreetTokenCount += match.NumberOfMatchTokens - 1;
                                            }
                                            processed = true;
                                        }
                                        else
                                        {
                                            // On the last token, the phrase's full name goes into
                                            // the street name without setting processed.
                                            addressStreetNameArrayList.Add(match.OfficialFullName);
                                        }


                                        // Whichever way the article was handled, the name phase
                                        // now counts as started and no pre-type is accepted later.
                                        // Any still unprocessed token goes to the block for parts
                                        // after the name.
                                        saidStreetName = true;
                                        saidPreType = true;
                                    }
                                } // PreArticle

                                if (!processed)
                                {
                                    // First street-name token. Every branch below ends with
                                    // saidStreetName set, so the following token is tried as a
                                    // part after the name.
                                    if (!saidStreetName && !processed)
                                    {
                                        if (DirectionalUtils.isDirectional(c))
                                        {
                                            if (preOk)
                                            {
                                                // Directional with two tokens of lookahead. If a
                                                // suffix follows and then another suffix, the
                                                // directional is a pre-directional. If a suffix
                                                // follows and then a directional, the directional is
                                                // the name itself. If a suffix follows and then
                                                // anything but a unit designator, it is a
                                                // pre-directional.
                                                if (postOk)
                                                {
                                                    if (StreetSuffixUtils.isStreetSuffix(n) && StreetSuffixUtils.isStreetSuffix(n1))
                                                    {
                                                        addressPreDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                        pastAddressNumber = true;
                                                    }
                                                    else if (StreetSuffixUtils.isStreetSuffix(n) && DirectionalUtils.isDirectional(n1))
                                                    {
                                                        addressStreetNameArrayList.Add(c);
                                                        pastAddressNumber = true;
                                                    }
                                                    else if (StreetSuffixUtils.isStreetSuffix(n) && !SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(n1))
                                                    {
                                                        addressPreDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                        pastAddressNumber = true;
                                                    }
                                                    else if (StreetSuffixUtils.isStreetSuffix(n))
                                                    {
                                                        // Suffix then unit designator: the directional
                                                        // becomes the name, as in '12 EAST ST APT 4'. The
                                                        // exception is a suffix whose official abbreviation
                                                        // equals that of 'passage', where it stays a
                                                        // pre-directional.
                                                        string nextStreetSuffix = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(n);
                                                        if (string.Compare(nextStreetSuffix, StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("passage"), true) == 0)
                                                        {
                                                            addressPreDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                            processed = true;
                                                        }
                                                        else
                                                        {
                                                            addressStreetNameArrayList.Add(c);
                                                            pastAddressNumber = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // When the next token is not a suffix, the
                                                        // directional is the pre-directional, e.g. the N in
                                                        // '12 N MAIN ST'.
                                                        addressPreDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                        pastAddressNumber = true;
                                                    }
                                                }
                                                else if (StreetSuffixUtils.isStreetSuffix(n))
                                                {
                                                    // Only one token follows. If it is a suffix, the
                                                    // directional is the name, as in '12 EAST ST',
                                                    // except before the suffix matching 'passage'.
                                                    // Otherwise the directional is the pre-directional.
                                                    string nextStreetSuffix = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(n);
                                                    if (string.Compare(nextStreetSuffix, StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("passage"), true) == 0)
                                                    {
                                                        addressPreDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                        processed = true;
                                                    }
                                                    else
                                                    {
                                                        addressStreetNameArrayList.Add(c);
                                                        pastAddressNumber = true;
                                                    }
                                                }
                                                else
                                                {
                                                    addressPreDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                    pastAddressNumber = true;
                                                }
                                            }
                                            else
                                            {
                                                // A directional on the last token has no name after
                                                // it and is still stored as a pre-directional.
                                                addressPreDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                pastAddressNumber = true;
                                            }
                                        }
                                        else if (StreetSuffixUtils.isStreetSuffix(c))
                                        {
                                            // ie 1 RD, this (except for st) is a streetname (lazy ST representation)
                                            string officialStreetSuffixName = StreetSuffixUtils.getStreetSuffixOfficialName(c);
                                            // A suffix word opening the name counts as a real
                                            // suffix only when it is the last token. Otherwise
                                            // 'ST' becomes SAINT, 'LA' and 'VIA' are kept as
                                            // typed, and any other suffix becomes its official
                                            // full name. For example, '12 ST JAMES AVE' gives
                                            // street SAINT JAMES and suffix AVE.
                                            if (!preOk)
                                            {
                                                addressStreetSuffixArrayList.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c));
                                            }
                                            else if (string.Compare(c, "ST", true) == 0)
                                            {
                                                addressStreetNameArrayList.Add("SAINT");
                                            }
                                            else if (string.Compare(c, "LA", true) == 0)
                                            {
                                                addressStreetNameArrayList.Add(c);
                                            }
                                            else if (string.Compare(c, "VIA", true) == 0)
                                            {
                                                addressStreetNameArrayList.Add(c);
                                            }
                                            else
                                            {
                                                addressStreetNameArrayList.Add(officialStreetSuffixName);
                                            }
                                            pastAddressNumber = true;
                                        }
                                        else if (preQualifierMatcher.HasMatchStartingAt(currentFullStreetTokenCount, tokensReverse))
                                        {
                                            // Pre-qualifier as first name token. It is stored as
                                            // the pre-qualifier when no suffix follows, when two
                                            // suffixes follow, or when it ends the line. When one
                                            // suffix follows without a second after it, the
                                            // qualifier word is the street name itself.
                                            MultiTokenMatchedComponent match = (MultiTokenMatchedComponent)preQualifierMatcher.GetLongestMatch(currentFullStreetTokenCount, tokensReverse);
                                            if (addressStreetNameArrayList.Count > 0)
                                            {
                                                addressStreetNameArrayList.Add(match.OfficialFullName);
                                                processed = true;
                                            }
                                            else if (preOk)
                                            {
                                                if (StreetSuffixUtils.isStreetSuffix(n))
                                                {
                                                    if (postOk)
                                                    {
                                                        if (StreetSuffixUtils.isStreetSuffix(n1))
                                                        {
                                                            addressPreQualifierArrayList.Add(match.OfficialFullName);
                                                            if (match.NumberOfMatchTokens > 1)
                                                            {
                                                                currentFullStreetTokenCount += match.NumberOfMatchTokens - 1;
                                                            }
                                                            processed = true;
                                                        }
                                                        else
                                                        {
                                                            addressStreetNameArrayList.Add(match.OfficialFullName);
                                                            processed = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        addressStreetNameArrayList.Add(match.OfficialFullName);
                                                        processed = true;
                                                    }
                                                }
                                                else
                                                {
                                                    addressPreQualifierArrayList.Add(match.OfficialFullName);
                                                    if (match.NumberOfMatchTokens > 1)
                                                    {
                                                        currentFullStreetTokenCount += match.NumberOfMatchTokens - 1;
                                                    }
                                                    processed = true;
                                                }
                                            }
                                            else
                                            {
                                                addressPreQualifierArrayList.Add(match.OfficialFullName);
                                                if (match.NumberOfMatchTokens > 1)
                                                {
                                                    currentFullStreetTokenCount += match.NumberOfMatchTokens - 1;
                                                }
                                                processed = true;
                                            }
                                        }
                                        else if (c.Length == 1)
                                        {
                                            // A one-letter token is the name when it ends the line
                                            // or a suffix follows, so '12 B ST' gives street B.
                                            // Otherwise it joins the fractional part: '12 B MAIN
                                            // ST' gives number 12, fractional B and street MAIN,
                                            // because saidStreetName is set either way and MAIN
                                            // then becomes the first name part.
                                            if (!preOk)
                                            {
                                                addressStreetNameArrayList.Add(c);
                                                pastAddressNumber = true;
                                            }
                                            else if (StreetSuffixUtils.isStreetSuffix(n))
                                            {
                                                addressStreetNameArrayList.Add(c);
                                                pastAddressNumber = true;
                                            }
                                            else
                                            {
                                                addressNumberFractionalArrayList.Add(c);
                                            }
                                        }
                                        else
                                        {
                                            // Any other word starts the name. A common-name
                                            // substitution phrase starting here is replaced by its
                                            // full name, with its extra tokens skipped; otherwise
                                            // the word is stored as typed.
                                            if (commonNameSubstitutionMatcher.HasMatchStartingAt(currentFullStreetTokenCount, tokensReverse))
                                            {
                                                MultiTokenMatchedComponent match = (MultiTokenMatchedComponent)commonNameSubstitutionMatcher.GetLongestMatchWithName(currentFullStreetTokenCount, tokensReverse);
                                                addressStreetNameArrayList.Add(match.OfficialFullName);
                                                if (match.NumberOfMatchTokens > 1)
                                                {
                                                    currentFullStreetTokenCount += match.NumberOfMatchTokens - 1;
                                                }
                                            }
                                            else
                                            {
                                                addressStreetNameArrayList.Add(c);
                                            }
                                            pastAddressNumber = true;
                                        }
                                        saidStreetName = true;
                                    }
                                    else
                                    {
                                        // After the first name token, a unit designator is
                                        // examined first, since the code allows for a designator
                                        // that is also recognized as a suffix or directional.
                                        // Whatever this block leaves unprocessed falls through to
                                        // the two blocks after it.
                                        if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(c))
                                        {
                                            // Designator on the last token, tried in order:
                                            // suffix, post-directional, unit value after a
                                            // recorded type, unit type after a suffix or after any
                                            // name text, and otherwise name text. Each case is
                                            // marked processed.
                                            if (!preOk)
                                            {
                                                if (StreetSuffixUtils.isStreetSuffix(c))
                                                {
                                                    addressStreetSuffixArrayList.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c));
                                                    processed = true;
                                                }
                                                else if (DirectionalUtils.isDirectional(c))
                                                {
                                                    addressPostDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                    processed = true;
                                                }
                                                else if (secondaryAddressTypeAdded)
                                                {
                                                    secondaryAddressValueArrayList.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(c));
                                                    processed = true;
                                                }
                                                else if (saidStreetSuffix)
                                                {
                                                    secondaryAddressTypeArrayList.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(c));
                                                    processed = true;
                                                }
                                                else if (addressStreetNameArrayList.Count > 0)
                                                {
                                                    secondaryAddressTypeArrayList.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(c));
                                                    processed = true;
                                                }
                                                else
                                                {
                                                    addressStreetNameArrayList.Add(c);
                                                    processed = true;
                                                }
                                            }
                                            else if (string.Compare(c, "NO", true) == 0)
                                            {
                                                // 'NO' after the name is a post-directional when it
                                                // ends the line or a unit designator follows. After
                                                // a suffix it becomes the unit type the first time,
                                                // and a repeat whose abbreviation is UNIT is
                                                // dropped. Other cases stay unprocessed for the
                                                // blocks below.
                                                if (!preOk)
                                                {
                                                    addressPostDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                    saidStreetSuffix = true;
                                                    processed = true;
                                                }
                                                else if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(n))
                                                {
                                                    addressPostDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                    saidStreetSuffix = true;
                                                    processed = true;
                                                }
                                                else if (saidStreetSuffix)
                                                {
                                                    if (!secondaryAddressTypeAdded)
                                                    {
                                                        secondaryAddressTypeArrayList.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(c));
                                                        pastAddressNumber = true;
                                                        saidStreetName = true;
                                                        saidStreetSuffix = true;
                                                        secondaryAddressTypeAdded = true;
                                                        processed = true;
                                                    }
                                                    else
                                                    {
                                                        string sat = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(c);
                                                        if (string.Compare(sat, "UNIT", true) == 0)
                                                        {
                                                            processed = true;
                                                        }
                                                    }
                                                }
                                            }
                                            else if (StreetSuffixUtils.HasStreetSuffix(currentFullStreetTokenCount + 1, tokensReverse))
                                            {
                                                // A designator with a street suffix somewhere after
                                                // it, per HasStreetSuffix from the next index, is
                                                // treated as name text. It is written as its
                                                // official suffix full name when the suffix table
                                                // has one.
                                                string officialStreetSuffixName = StreetSuffixUtils.getStreetSuffixOfficialName(c);
                                                if (!String.IsNullOrEmpty(officialStreetSuffixName))
                                                {
                                                    addressStreetNameArrayList.Add(officialStreetSuffixName);
                                                }
                                                else
                                                {
                                                    addressStreetNameArrayList.Add(c);
                                                }
                                                processed = true;
                                            }
                                            else if (SecondaryAddressUnitDesignatorUtils.HasSecondaryAddressUnitDesignator(currentFullStreetTokenCount + 1, tokensReverse))
                                            {
                                                // A designator followed by another designator is
                                                // stored as the street suffix, using the suffix
                                                // table's abbreviation, so the later designator can
                                                // become the unit type.
                                                addressStreetSuffixArrayList.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c));
                                                saidStreetSuffix = true;
                                                processed = true;
                                            }
                                            else if (saidStreetSuffix)
                                            {
                                                // After a suffix, the first designator is the unit
                                                // type. Later ones whose official abbreviation is
                                                // UNIT are dropped; any other later one stays
                                                // unprocessed and reaches the post-suffix block
                                                // below.
                                                if (!secondaryAddressTypeAdded)
                                                {
                                                    secondaryAddressTypeArrayList.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(c));
                                                    pastAddressNumber = true;
                                                    saidStreetName = true;
                                                    saidStreetSuffix = true;
                                                    secondaryAddressTypeAdded = true;
                                                    processed = true;
                                                }
                                                else
                                                {
                                                    string sat = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(c);
                                                    if (string.Compare(sat, "UNIT", true) == 0)
                                                    {
                                                        processed = true;
                                                    }
                                                }
                                            }
                                        }

                                        // Still before any suffix: the token is tried as suffix,
                                        // directional, first name word, unit type, post-qualifier,
                                        // final unit value, or more name text, in that order.
                                        if (!saidStreetSuffix && !processed)
                                        {
                                            if (StreetSuffixUtils.isStreetSuffix(c))
                                            {
                                                // Suffix word with a name already started. When it
                                                // is not the last token, the rest of the line
                                                // decides whether it is name text or the real
                                                // suffix.
                                                if (addressStreetNameArrayList.Count != 0)
                                                {
                                                    if (preOk)
                                                    {
                                                        if (StreetSuffixUtils.HasStreetSuffix(currentFullStreetTokenCount + 1, tokensReverse))
                                                        {
                                                            // Another suffix appears later, per HasStreetSuffix.
                                                            // If that later suffix is also a unit designator,
                                                            // its position decides. If not, this word becomes
                                                            // name text under its official full name and the
                                                            // later one becomes the suffix.
                                                            string officialPreAbbreviation = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentFullStreetTokenCount + 1, tokensReverse);

                                                            // the next suffix may also be a secondary unit designator, such as TRL
                                                            if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(officialPreAbbreviation))
                                                            {
                                                                int trlIndex = StreetSuffixUtils.GetStreetSuffixIndex(currentFullStreetTokenCount + 1, tokensReverse);
                                                                // If the later suffix is TRL at the end of the line,
                                                                // TRL is the real suffix and this word is name text.
                                                                // If a unit designator follows TRL, per
                                                                // HasSecondaryAddressUnitDesignator from the token
                                                                // after it, this word is also name text. Otherwise
                                                                // this word is the suffix and TRL is left to become
                                                                // a unit type.
                                                                if (string.Compare(officialPreAbbreviation, "TRL", true) == 0)
                                                                {
                                                                    if (trlIndex == tokensReverse.Length - 1)
                                                                    {
                                                                        // we have TRL at the end of the name
                                                                        addressStreetNameArrayList.Add(c);
                                                                    }
                                                                    else
                                                                    {
                                                                        bool isPreceededBySecondaryUnitDesig = SecondaryAddressUnitDesignatorUtils.HasSecondaryAddressUnitDesignator(trlIndex + 1, tokensReverse);

                                                                        if (isPreceededBySecondaryUnitDesig)
                                                                        {
                                                                            addressStreetNameArrayList.Add(c);
                                                                        }
                                                                        else
                                                                        {
                                                                            addressStreetSuffixArrayList.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c));
                                                                            saidStreetSuffix = true;
                                                                        }
                                                                    }
                                                                }
                                                                else if (trlIndex < tokensReverse.Length - 1)
                                                                {
                                                                    // For a later suffix of another kind that also
                                                                    // serves as a unit designator, this word is the
                                                                    // suffix if that token is not the last, and name
                                                                    // text if it is.
                                                                    addressStreetSuffixArrayList.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c));
                                                                    saidStreetSuffix = true;
                                                                }
                                                                else
                                                                {
                                                                    addressStreetNameArrayList.Add(c);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                addressStreetNameArrayList.Add(StreetSuffixUtils.getStreetSuffixOfficialName(c));
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // No suffix after it: the word is the suffix unless
                                                            // its official abbreviation equals that of 'green'
                                                            // or 'passage', which stay in the name as the
                                                            // abbreviation. For example, '12 MAIN ST APT 4'
                                                            // gives suffix ST.
                                                            string officialAbbreviation = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c);

                                                            if (string.Compare(officialAbbreviation, StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("green"), true) == 0)
                                                            {
                                                                addressStreetNameArrayList.Add(officialAbbreviation);
                                                                processed = true;
                                                            }
                                                            else if (string.Compare(officialAbbreviation, StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("passage"), true) == 0)
                                                            {
                                                                addressStreetNameArrayList.Add(officialAbbreviation);
                                                                processed = true;
                                                            }
                                                            else
                                                            {
                                                                addressStreetSuffixArrayList.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c));
                                                                saidStreetSuffix = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Last token, same rule. A name ending in a word
                                                        // whose abbreviation matches 'green' or 'passage'
                                                        // keeps it as name text and gets no suffix.
                                                        string officialAbbreviation = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c);

                                                        if (string.Compare(officialAbbreviation, StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("green"), true) == 0)
                                                        {
                                                            addressStreetNameArrayList.Add(officialAbbreviation);
                                                            processed = true;
                                                        }
                                                        else if (string.Compare(officialAbbreviation, StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("passage"), true) == 0)
                                                        {
                                                            addressStreetNameArrayList.Add(officialAbbreviation);
                                                            processed = true;
                                                        }
                                                        else
                                                        {
                                                            addressStreetSuffixArrayList.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c));
                                                            saidStreetSuffix = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // ie 1 RD, this (except for st) is a streetname (lazy ST representation)
                                                    string officialStreetSuffixName = StreetSuffixUtils.getStreetSuffixOfficialName(c);
                                                    // The name list is still empty although
                                                    // saidStreetName is set, as after a pre-type or
                                                    // pre-article. The same mapping is used as for a
                                                    // suffix word opening the name, and on this branch
                                                    // the word is not stored as the suffix.
                                                    if (string.Compare(c, "ST", true) == 0)
                                                    {
                                                        addressStreetNameArrayList.Add("SAINT");
                                                    }
                                                    else if (string.Compare(c, "LA", true) == 0)
                                                    {
                                                        addressStreetNameArrayList.Add(c);
                                                    }
                                                    else if (string.Compare(c, "VIA", true) == 0)
                                                    {
                                                        addressStreetNameArrayList.Add(c);
                                                    }
                                                    else
                                                    {
                                                        addressStreetNameArrayList.Add(officialStreetSuffixName);
                                                    }
                                                }

                                                // Both flags are set for every suffix outcome above,
                                                // including those that only added name text.
                                                pastAddressNumber = true;
                                                saidStreetName = true;
                                            }
                                            else if (DirectionalUtils.isDirectional(c))
                                            {
                                                // Directional on the last token. It becomes the name
                                                // when no name exists, stays in the name when the
                                                // last name part is itself a suffix word, and is the
                                                // post-directional otherwise. For example, '12 MAIN
                                                // N' gives street MAIN and post-directional N.
                                                if (!preOk)
                                                {
                                                    if (addressStreetNameArrayList.Count == 0)
                                                    {
                                                        addressStreetNameArrayList.Add(c);
                                                    }
                                                    else
                                                    {
                                                        string preOfficialStreetNameAbbreviation = (string)addressStreetNameArrayList[addressStreetNameArrayList.Count - 1];
                                                        if (StreetSuffixUtils.isStreetSuffix(preOfficialStreetNameAbbreviation))
                                                        {
                                                            addressStreetNameArrayList.Add(c);
                                                        }
                                                        else
                                                        {
                                                            addressPostDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Directional mid-line before any name. When the
                                                    // next token is not a suffix, each branch stores it
                                                    // as the pre-directional. When a suffix follows, it
                                                    // is the name, except that it becomes the
                                                    // pre-directional when a pre-type starts at the next
                                                    // token and n1 exists and is neither a directional
                                                    // nor a unit designator.
                                                    if (addressStreetNameArrayList.Count == 0)
                                                    {
                                                        if (StreetSuffixUtils.isStreetSuffix(n))
                                                        {
                                                            if (preTypeMatcher.HasMatchStartingAt(currentFullStreetTokenCount + 1, tokensReverse))
                                                            {
                                                                if (postOk)
                                                                {
                                                                    if (DirectionalUtils.isDirectional(n1))
                                                                    {
                                                                        addressStreetNameArrayList.Add(c);
                                                                    }
                                                                    else if (StreetSuffixUtils.isStreetSuffix(n1))
                                                                    {
                                                                        addressPreDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                                    }
                                                                    else if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(n1))
                                                                    {
                                                                        addressStreetNameArrayList.Add(c);
                                                                    }
                                                                    else
                                                                    {
                                                                        addressPreDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    addressStreetNameArrayList.Add(c);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                addressStreetNameArrayList.Add(c);
                                                            }
                                                        }
                                                        else if (DirectionalUtils.isDirectional(n))
                                                        {
                                                            addressPreDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                        }
                                                        else if (preTypeMatcher.HasMatchStartingAt(currentFullStreetTokenCount + 1, tokensReverse))
                                                        {
                                                            addressPreDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                        }
                                                        else if (preQualifierMatcher.HasMatchStartingAt(currentFullStreetTokenCount + 1, tokensReverse))
                                                        {
                                                            addressPreDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                        }
                                                        else if (preArticleMatcher.HasMatchStartingAt(currentFullStreetTokenCount + 1, tokensReverse))
                                                        {
                                                            addressPreDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                        }
                                                        else
                                                        {
                                                            addressPreDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Directional mid-line after some name text. It is
                                                        // the post-directional when the last name part is a
                                                        // directional or when no later suffix exists. It is
                                                        // name text when a pre-type starts at the previous
                                                        // token or a later suffix exists, except that a
                                                        // later TRL that is not the last token makes it the
                                                        // post-directional.
                                                        string postOfficialDirectionalAbbreviation = (string)addressStreetNameArrayList[addressStreetNameArrayList.Count - 1];
                                                        if (!String.IsNullOrEmpty(postOfficialDirectionalAbbreviation) && DirectionalUtils.isDirectional(postOfficialDirectionalAbbreviation))
                                                        {
                                                            addressPostDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                            saidStreetSuffix = true;
                                                        }
                                                        // lets first see if this directional is a prefix
                                                        else if (preTypeMatcher.HasMatchStartingAt(currentFullStreetTokenCount - 1, tokensReverse))
                                                        {
                                                            addressStreetNameArrayList.Add(c);
                                                        }
                                                        else if (StreetSuffixUtils.HasStreetSuffix(currentFullStreetTokenCount + 1, tokensReverse))
                                                        {
                                                            string nextStreetSuffix = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentFullStreetTokenCount + 1, tokensReverse);
                                                            if (string.Compare(nextStreetSuffix, "TRL", true) == 0)
                                                            {
                                                                int nextSuffixIndex = StreetSuffixUtils.GetStreetSuffixIndex(currentFullStreetTokenCount + 1, tokensReverse);
                                                                // not the last token though
                                                                if (nextSuffixIndex < tokensReverse.Length - 1)
                                                                {
                                                                    addressPostDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                                    saidStreetSuffix = true;
                                                                }
                                                                else
                                                                {
                                                                    // else it is a street name itself
                                                                    addressStreetNameArrayList.Add(c);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // it is a street name itself
                                                                addressStreetNameArrayList.Add(c);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            addressPostDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                            saidStreetSuffix = true;
                                                        }
                                                    }
                                                    // Both flags are set for every mid-line directional
                                                    // outcome, whether the token went to the name or to
                                                    // a directional list.
                                                    pastAddressNumber = true;
                                                    saidStreetName = true;
                                                }
                                            }
                                            else if (addressStreetNameArrayList.Count == 0)
                                            {
                                                // No name part yet. A common-name substitution
                                                // phrase is replaced by its full name with its extra
                                                // tokens skipped, or the word is stored as typed;
                                                // processed stays false.
                                                if (commonNameSubstitutionMatcher.HasMatchStartingAt(currentFullStreetTokenCount, tokensReverse))
                                                {
                                                    MultiTokenMatchedComponent match = (MultiTokenMatchedComponent)commonNameSubstitutionMatcher.GetLongestMatchWithName(currentFullStreetTokenCount, tokensReverse);
                                                    addressStreetNameArrayList.Add(match.OfficialFullName);
                                                    if (match.NumberOfMatchTokens > 1)
                                                    {
                                                        currentFullStreetTokenCount += match.NumberOfMatchTokens - 1;
                                                    }
                                                }
                                                else
                                                {
                                                    addressStreetNameArrayList.Add(c);
                                                }
                                            }
                                            else if (StreetSuffixUtils.isStreetSuffix(c))
                                            {
                                                addressStreetSuffixArrayList = new ArrayList();
                                                addressStreetSuffixArrayList.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c));
                                                saidStreetSuffix = true;
                                                pastAddressNumber = true;
                                                saidStreetName = true;
                                            }
                                            else if (DirectionalUtils.isDirectional(c))
                                            {
                                                addressPostDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                saidStreetSuffix = true;
                                                pastAddressNumber = true;
                                                saidStreetName = true;
                                            }
                                            else if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(c))
                                            {
                                                // A unit designator with no suffix or designator
                                                // after it becomes the unit type. The flags then
                                                // move later tokens to the post-suffix handling,
                                                // where a following plain token becomes the unit
                                                // value.
                                                secondaryAddressTypeArrayList.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(c));
                                                saidStreetSuffix = true;
                                                secondaryAddressTypeAdded = true;
                                                pastAddressNumber = true;
                                                saidStreetName = true;
                                            }
                                            else if (postQualifierMatcher.HasMatchStartingAt(currentFullStreetTokenCount, tokensReverse))
                                            {
                                                // A post-qualifier phrase is stored by its official
                                                // abbreviation and its extra tokens are skipped. The
                                                // name and suffix flags are left as they were.
                                                MultiTokenMatchedComponent match = (MultiTokenMatchedComponent)postQualifierMatcher.GetLongestMatchWithName(currentFullStreetTokenCount, tokensReverse);
                                                addressPostQualifierArrayList.Add(match.OfficialAbbreviation);
                                                if (match.NumberOfMatchTokens > 1)
                                                {
                                                    currentFullStreetTokenCount += match.NumberOfMatchTokens - 1;
                                                }
                                                processed = true;
                                            }
                                            else if (currentFullStreetTokenCount == tokensReverse.Length - 1)
                                            {
                                                // if for some reason represents a strretname, like "LANE   LN"
                                                bool isSecondaryAddressValue = false;
                                                // Last token with no other role: choose between unit
                                                // value and name text. Numbers, tokens containing a
                                                // digit and tokens under 3 characters count as unit
                                                // values, so '12 MAIN 4' gives unit value 4 with the
                                                // type returned for '#'. A single-part name of one
                                                // letter turns the choice back to name text.
                                                if (NumberUtils.isAnyTypeOfNumber(c) || NumberUtils.ContainsNumeral(c))
                                                {
                                                    isSecondaryAddressValue = true;
                                                }
                                                else if (c.Length < 3)
                                                {
                                                    isSecondaryAddressValue = true;
                                                }
                                                if (addressStreetNameArrayList.Count == 1 && ((string)addressStreetNameArrayList[0]).Length == 1)
                                                {
                                                    isSecondaryAddressValue = false;
                                                }

                                                // A last name part that is a suffix word written
                                                // exactly as its official full name also makes the
                                                // token name text. The list read here is not empty,
                                                // because an empty name list was handled by an
                                                // earlier branch of this chain.
                                                if (prepreOk)
                                                {
                                                    string pre = (string)addressStreetNameArrayList[addressStreetNameArrayList.Count - 1];
                                                    if (!String.IsNullOrEmpty(pre))
                                                    {
                                                        if (StreetSuffixUtils.isStreetSuffix(pre))
                                                        {
                                                            string preOfficialStreetSuffixName = StreetSuffixUtils.getStreetSuffixOfficialName(pre);
                                                            if (string.Compare(pre, preOfficialStreetSuffixName, true) == 0)
                                                            {
                                                                isSecondaryAddressValue = false;
                                                            }
                                                        }
                                                    }

                                                }

                                                if (isSecondaryAddressValue)
                                                {
                                                    secondaryAddressValueArrayList.Add(c);
                                                    // A value without a recorded type gets the
                                                    // designator returned for '#', so this value has a
                                                    // suite type.
                                                    if (secondaryAddressTypeArrayList.Count == 0)
                                                    {
                                                        string suffix = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation("#");
                                                        secondaryAddressTypeArrayList.Add(suffix);
                                                    }
                                                }
                                                else
                                                {
                                                    if (!c.StartsWith("-"))
                                                    {
                                                        // Name text; a leading dash is removed from words
                                                        // such as '-B'.
                                                        addressStreetNameArrayList.Add(c);
                                                    }
                                                    else
                                                    {
                                                        if (c.Length > 1)
                                                        {
                                                            string trimmed = c.Substring(1);
                                                            addressStreetNameArrayList.Add(trimmed.Trim());
                                                        }
                                                        else
                                                        {
                                                            addressStreetNameArrayList.Add(c);
                                                        }

                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Any other mid-line word is more name text, with a
                                                // leading dash removed, as for the second word of a
                                                // two-word street name.
                                                if (!c.StartsWith("-"))
                                                {
                                                    addressStreetNameArrayList.Add(c);
                                                }
                                                else
                                                {
                                                    if (c.Length > 1)
                                                    {
                                                        string trimmed = c.Substring(1);
                                                        addressStreetNameArrayList.Add(trimmed.Trim());
                                                    }
                                                    else
                                                    {
                                                        addressStreetNameArrayList.Add(c);
                                                    }
                                                }
                                            }
                                        }
                                        else if (!processed)
                                        {
                                            // After the suffix, a second suffix word turns the
                                            // stored suffix back into name text under its official
                                            // full name and takes its place. A name followed by
                                            // two suffixes therefore keeps only the last one as
                                            // the suffix.
                                            if (StreetSuffixUtils.isStreetSuffix(c))
                                            {
                                                if (addressStreetSuffixArrayList.Count > 0)
                                                {
                                                    // get every street name back (say, Orange COUNTY RD)
                                                    string officialStreetNameAbbrv = StreetSuffixUtils.getStreetSuffixOfficialName((string)addressStreetSuffixArrayList[0]);
                                                    addressStreetNameArrayList.Add(officialStreetNameAbbrv);
                                                    // reformat the street suffix
                                                    addressStreetSuffixArrayList = new ArrayList();
                                                    addressStreetSuffixArrayList.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c));
                                                }
                                                else
                                                {
                                                    string officialStreetSuffixName = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c);
                                                    // TRL as the first suffix is read as a unit type,
                                                    // through the unit designator table, when more
                                                    // tokens follow, and as the suffix when it ends the
                                                    // line.
                                                    if (string.Compare(officialStreetSuffixName, "TRL", true) == 0)
                                                    {
                                                        if (preOk)
                                                        {
                                                            secondaryAddressTypeArrayList.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(c));
                                                        }
                                                        else
                                                        {
                                                            addressStreetSuffixArrayList.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        addressStreetSuffixArrayList.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(c));
                                                    }
                                                }
                                                // Set for every suffix outcome above, so the next
                                                // directional or plain token is read as a
                                                // post-suffix part.
                                                saidStreetSuffix = true;
                                                pastAddressNumber = true;
                                                saidStreetName = true;
                                            }
                                            else if (DirectionalUtils.isDirectional(c))
                                            {
                                                // A directional after a recorded unit type is a unit
                                                // value, with its dash removed. The exception is a
                                                // token that is also a unit designator whose
                                                // official abbreviation equals the last stored type;
                                                // it is dropped.
                                                if (secondaryAddressTypeAdded)
                                                {
                                                    if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(c))
                                                    {
                                                        if (secondaryAddressTypeArrayList.Count > 0)
                                                        {
                                                            string secondaryAddressUnitDesignatorOfficialAbbrv = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(c);
                                                            string lastType = (string)secondaryAddressTypeArrayList[secondaryAddressTypeArrayList.Count - 1];
                                                            if (string.Compare(lastType, secondaryAddressUnitDesignatorOfficialAbbrv, true) != 0)
                                                            {
                                                                if (c.StartsWith("-"))
                                                                {
                                                                    c = c.Substring(1);
                                                                }
                                                                secondaryAddressValueArrayList.Add(c);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (c.StartsWith("-"))
                                                            {
                                                                c = c.Substring(1);
                                                            }
                                                            secondaryAddressValueArrayList.Add(c);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (c.StartsWith("-"))
                                                        {
                                                            c = c.Substring(1);
                                                        }
                                                        secondaryAddressValueArrayList.Add(c);
                                                    }
                                                }
                                                else if (addressPostDirectionalArrayList.Count > 0)
                                                {
                                                    // A second directional: the first post-directional
                                                    // moves into the name under its PrimaryName, and
                                                    // this token replaces it in the post-directional
                                                    // list.
                                                    string m1 = (string)addressPostDirectionalArrayList[0];
                                                    string m1Dir = DirectionalUtils.getDirectionalFromstringOrNull(m1).PrimaryName;
                                                    addressStreetNameArrayList.Add(m1Dir);
                                                    addressPostDirectionalArrayList = new ArrayList();
                                                    addressPostDirectionalArrayList.Add(c);
                                                }
                                                else
                                                {
                                                    // The first directional after the suffix is the
                                                    // post-directional, e.g. '12 MAIN ST N' gives
                                                    // post-directional N.
                                                    addressPostDirectionalArrayList.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(c));
                                                }
                                                pastAddressNumber = true;
                                                saidStreetName = true;
                                            }
                                            else if (!processed)
                                            {
                                                // Unit designator after the suffix: the first
                                                // becomes the unit type. A later one whose
                                                // abbreviation is UNIT is dropped, and any other
                                                // later one adds nothing.
                                                if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(c))
                                                {
                                                    if (!secondaryAddressTypeAdded)
                                                    {
                                                        secondaryAddressTypeArrayList.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(c));
                                                        secondaryAddressTypeAdded = true;
                                                    }
                                                    else
                                                    {
                                                        string sat = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(c);
                                                        if (string.Compare(sat, "UNIT", true) == 0)
                                                        {
                                                            processed = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Any other token after the suffix is a unit value
                                                    // with its dash removed, e.g. '12 MAIN ST 4B' gives
                                                    // value 4B with the type returned for '#'. Several
                                                    // such tokens are joined afterwards.
                                                    if (c.StartsWith("-"))
                                                    {
                                                        c = c.Substring(1);
                                                    }
                                                    secondaryAddressValueArrayList.Add(c);

                                                    if (secondaryAddressTypeArrayList.Count == 0)
                                                    {
                                                        string suffix = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation("#");
                                                        secondaryAddressTypeArrayList.Add(suffix);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }


                    // combine arrays ------------------------------------------------------

                    for (int k = 0; k < addressNumberArrayList.Count; k++)
                    {
                        // Number tokens are joined with single spaces. Empty entries are skipped,
                        // so the result has no doubled spaces.
                        string tmp = (string)addressNumberArrayList[k];

                        if (!String.IsNullOrEmpty(tmp))
                        {
                            if (!String.IsNullOrEmpty(parsedAddressNumber))
                            {
                                parsedAddressNumber = parsedAddressNumber + " ";
                            }
                            parsedAddressNumber = parsedAddressNumber + tmp;
                        }
                    }
                    parsedAddressNumber = parsedAddressNumber.Trim();

                    for (int k = 0; k < addressNumberFractionalArrayList.Count; k++)
                    {
                        string tmp = (string)addressNumberFractionalArrayList[k];

                        // Fractional parts join the same way. An empty trailing part left by
                        // splitting a digit-led token is skipped here.
                        if (!String.IsNullOrEmpty(tmp))
                        {
                            if (!String.IsNullOrEmpty(parsedAddressNumberFractional))
                            {
                                parsedAddressNumberFractional = parsedAddressNumberFractional + " ";
                            }
                            parsedAddressNumberFractional = parsedAddressNumberFractional + tmp;
                        }
                    }
                    parsedAddressNumberFractional = parsedAddressNumberFractional.Trim();


                    for (int k = 0; k < addressPreDirectionalArrayList.Count; k++)
                    {
                        // Pre-directionals stored by the first-token check are as typed, and the
                        // others are official abbreviations. All are joined with spaces.
                        string tmp = (string)addressPreDirectionalArrayList[k];
                        if (!String.IsNullOrEmpty(tmp))
                        {
                            if (!String.IsNullOrEmpty(parsedPreDirectional))
                            {
                                parsedPreDirectional = parsedPreDirectional + " ";
                            }
                            parsedPreDirectional = parsedPreDirectional + tmp;
                        }
                    }
                    parsedPreDirectional = parsedPreDirectional.Trim();


                    for (int k = 0; k < addressPreTypeArrayList.Count; k++)
                    {
                        // Pre-type entries are the matcher's OfficialAbbreviation values, joined
                        // with spaces.
                        string tmp = (string)addressPreTypeArrayList[k];
                        if (!String.IsNullOrEmpty(tmp))
                        {
                            if (!String.IsNullOrEmpty(parsedPreType))
                            {
                                parsedPreType = parsedPreType + " ";
                            }
                            parsedPreType = parsedPreType + tmp;
                        }
                    }
                    parsedPreType = parsedPreType.Trim();

                    for (int k = 0; k < addressPreQualifierArrayList.Count; k++)
                    {
                        // Pre-qualifier entries are the matcher's OfficialFullName values, joined
                        // with spaces.
                        string tmp = (string)addressPreQualifierArrayList[k];
                        if (!String.IsNullOrEmpty(tmp))
                        {
                            if (!String.IsNullOrEmpty(parsedPreQualifier))
                            {
                                parsedPreQualifier = parsedPreQualifier + " ";
                            }
                            parsedPreQualifier = parsedPreQualifier + tmp;
                        }
                    }
                    parsedPreQualifier = parsedPreQualifier.Trim();

                    for (int k = 0; k < addressPreArticleArrayList.Count; k++)
                    {
                        // Pre-article entries are the matcher's OfficialFullName values, joined
                        // with spaces.
                        string tmp = (string)addressPreArticleArrayList[k];
                        if (!String.IsNullOrEmpty(tmp))
                        {
                            if (!String.IsNullOrEmpty(parsedPreArticle))
                            {
                                parsedPreArticle = parsedPreArticle + " ";
                            }
                            parsedPreArticle = parsedPreArticle + tmp;
                        }
                    }
                    parsedPreArticle = parsedPreArticle.Trim();

                    for (int k = 0; k < addressStreetNameArrayList.Count; k++)
                    {
                        // Street-name parts join with a space apart from the cases below, e.g.
                        // parts 'SAINT' and 'JAMES' give 'SAINT JAMES'.
                        string tmp = (string)addressStreetNameArrayList[k];
                        if (!String.IsNullOrEmpty(tmp))
                        {
                            string prefix = "";
                            if (!String.IsNullOrEmpty(parsedStreetName))
                            {
                                // the second or later token

                                if (tmp.StartsWith("-"))
                                {
                                    // A dash-led later part loses its dash. After a one-character
                                    // name it is glued on, so 'A' and '-1' give 'A1'; otherwise a
                                    // space is kept.
                                    if (parsedStreetName.Length == 1)
                                    {
                                        prefix = tmp.Substring(1).Trim();
                                    }
                                    else
                                    {
                                        prefix = " " + tmp.Substring(1).Trim();
                                    }
                                }
                                else if (parsedStreetName.Length == 1)
                                {
                                    // After a one-character first part, the next part is glued on
                                    // without a space, so 'B' and '12' give 'B12'. The test is on
                                    // the whole name so far, so only the second part is affected.
                                    prefix = tmp.Trim();
                                }
                                else if (NumberUtils.IsNumberWords(parsedStreetName))
                                {
                                    // Parts are glued without a space while the whole name so far
                                    // still passes IsNumberWords and the new part does too. A part
                                    // it rejects gets a space.
                                    if (NumberUtils.IsNumberWords(tmp))
                                    {
                                        prefix = tmp.Trim();
                                    }
                                    else
                                    {
                                        prefix = " " + tmp.Trim();
                                    }
                                }
                                else
                                {
                                    prefix = " " + tmp.Trim();

                                }
                            }
                            else
                            {
                                // the first token
                                if (tmp.StartsWith("-"))
                                {
                                    // The first part only loses a leading dash.
                                    prefix = tmp.Substring(1).Trim();
                                }
                                else
                                {
                                    prefix = tmp;
                                }
                            }
                            parsedStreetName += prefix;
                        }
                    }
                    parsedStreetName = parsedStreetName.Trim();

                    for (int k = 0; k < addressStreetSuffixArrayList.Count; k++)
                    {
                        // Suffix entries are official abbreviations; more than one is joined with
                        // spaces.
                        string tmp = (string)addressStreetSuffixArrayList[k];
                        if (!String.IsNullOrEmpty(tmp))
                        {
                            if (!String.IsNullOrEmpty(parsedSuffix))
                            {
                                parsedSuffix = parsedSuffix + " ";
                            }
                            parsedSuffix = parsedSuffix + tmp;
                        }
                    }
                    parsedSuffix = parsedSuffix.Trim();

                    for (int k = 0; k < addressPostDirectionalArrayList.Count; k++)
                    {
                        // Post-directional entries are joined with spaces, in the order they were
                        // stored.
                        string tmp = (string)addressPostDirectionalArrayList[k];
                        if (!String.IsNullOrEmpty(tmp))
                        {
                            if (!String.IsNullOrEmpty(parsedPostDirectional))
                            {
                                parsedPostDirectional = parsedPostDirectional + " ";
                            }
                            parsedPostDirectional = parsedPostDirectional + tmp;
                        }
                    }
                    parsedPostDirectional = parsedPostDirectional.Trim();

                    for (int k = 0; k < addressPostQualifierArrayList.Count; k++)
                    {
                        // Post-qualifier entries are the matcher's OfficialAbbreviation values.
                        string tmp = (string)addressPostQualifierArrayList[k];
                        if (!String.IsNullOrEmpty(tmp))
                        {
                            if (!String.IsNullOrEmpty(parsedPostQualifier))
                            {
                                parsedPostQualifier = parsedPostQualifier + " ";
                            }
                            parsedPostQualifier = parsedPostQualifier + tmp;
                        }
                    }
                    parsedPostQualifier = parsedPostQualifier.Trim();

                    for (int k = 0; k < secondaryAddressTypeArrayList.Count; k++)
                    {
                        string tmp = (string)secondaryAddressTypeArrayList[k];
                        if (!String.IsNullOrEmpty(tmp))
                        {
                            // Duplicate unit types are dropped by a substring test on the text
                            // built so far. A second identical type adds nothing, and neither does
                            // any type found inside one already added. Each added type is followed
                            // by a space that Trim removes.
                            if (!parsedSuiteType.Contains(tmp))
                            {
                                parsedSuiteType = parsedSuiteType + tmp + " ";
                            }
                        }
                    }
                    parsedSuiteType = parsedSuiteType.Trim();

                    // Unit values are joined with spaces, except where a value starts with "-".
                    // The first value loses its leading dash or number sign. For example, "4"
                    // followed by "-B" gives "4-B", and "#12" gives "12".
                    for (int k = 0; k < secondaryAddressValueArrayList.Count; k++)
                    {
                        string tmp = (string)secondaryAddressValueArrayList[k];
                        if (!String.IsNullOrEmpty(tmp))
                        {
                            // Only the entry at index 0 loses a leading '-' or '#'. If that entry
                            // is empty, a later '#4' keeps its sign.
                            if (k == 0)
                            {
                                if (tmp.StartsWith("-") || tmp.StartsWith("#"))
                                {
                                    tmp = tmp.Substring(1);
                                }
                            }
                            else if (!tmp.StartsWith("-"))
                            {
                                parsedSuiteNumber += " ";
                            }
                        }
                        // String concatenation treats null as empty, so a null entry adds nothing.
                        parsedSuiteNumber += tmp;
                    }
                    parsedSuiteNumber = parsedSuiteNumber.Trim();

                    // Every street field is assigned, so earlier values on add are replaced, with
                    // empty strings where a list stayed empty.
                    add.Number = parsedAddressNumber;
                    add.NumberFractional = parsedAddressNumberFractional;
                    add.PreDirectional = parsedPreDirectional;
                    add.PreType = parsedPreType;
                    add.PreQualifier = parsedPreQualifier;
                    add.PreArticle = parsedPreArticle;
                    add.StreetName = parsedStreetName;
                    add.Suffix = parsedSuffix;
                    add.PostDirectional = parsedPostDirectional;
                    add.PostQualifier = parsedPostQualifier;
                    add.SuiteType = parsedSuiteType;
                    add.SuiteNumber = parsedSuiteNumber;
                }

                // Parsed even when the street line was empty; only the City of the returned object
                // is used.
                if (!String.IsNullOrEmpty(city))
                {
                    add.City = ParseCity(city).City;
                }

                if (!String.IsNullOrEmpty(zip))
                {
                    // Only ZIP and the five extension fields are copied from the StreetAddress
                    // that ParseZip returns.
                    StreetAddress zipAdd = ParseZip(zip);
                    add.ZIP = zipAdd.ZIP;
                    add.ZIPPlus1 = zipAdd.ZIPPlus1;
                    add.ZIPPlus2 = zipAdd.ZIPPlus2;
                    add.ZIPPlus3 = zipAdd.ZIPPlus3;
                    add.ZIPPlus4 = zipAdd.ZIPPlus4;
                    add.ZIPPlus5 = zipAdd.ZIPPlus5;
                }

                if (!String.IsNullOrEmpty(state))
                {
                    // Only State is copied from ParseState's result.
                    StreetAddress stateAdd = ParseState(state);
                    add.State = stateAdd.State;
                }

            }
            catch (Exception e)
            {
                // Wraps the exception with a fixed message prefix and keeps the caught exception
                // as InnerException.
                throw new Exception("Exception in ParseAddress: " + e.Message, e);
            }

            // TimeTaken is a wall-clock difference taken from DateTime.Now. It includes the city,
            // ZIP and state parsing, and it shifts if the system clock changes during the call.
            DateTime end = DateTime.Now;
            add.TimeTaken = end.Subtract(start);
        }
        #endregion
    }
}
