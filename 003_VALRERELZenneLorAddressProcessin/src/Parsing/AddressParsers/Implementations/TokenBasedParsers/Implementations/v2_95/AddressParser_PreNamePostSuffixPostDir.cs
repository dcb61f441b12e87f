/*
 * Splits a free-form delivery-line string into standardized street components and writes them onto
 * a StreetAddress passed in by the caller. Parse forwards only StreetAddress instances to
 * ParseStreetAddress. ParseStreetAddress cleans and upper-cases the text and splits it on spaces.
 * It then peels off highway contract route, star route, rural route and post office box groups in
 * that order, each stage handing its token array, shortened when accepted, to the next. A single
 * left-to-right pass then sorts the remaining tokens into pre-type, pre-article, pre-qualifier,
 * name, suffix, post-directional and post-qualifier lists, steered by boolean flags that record
 * which parts are settled. Finally each list is joined into a string and stored on the address
 * together with the elapsed time.
 */
using System;
using System.Collections;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreArticles;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.CommonNameSubstitutions;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreQualifiers;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations.v2_95
{
    /// <summary>
    /// Token-based parser whose work is all done by ParseStreetAddress; the class declares no
    /// fields, so every piece of working state is a local of that method and repeated calls on one
    /// instance do not affect each other.
    /// </summary>
    public class AddressParser_PreNamePostSuffixPostDir : AbstractAddressParser_v2_95
    {
        public AddressParser_PreNamePostSuffixPostDir()
            : base()
        {
        }		
		
		/// <summary>
		/// Results are written into add rather than returned. When add is any other
		/// IStreetAddressBase than a StreetAddress, nothing is parsed and add is left exactly as it
		/// was.
		/// </summary>
		public override void Parse(IStreetAddressBase add, string inputString, IStreetAddressBase knownInformation, object[] options)
		{
            
			if (add is StreetAddress)
			{
                ParseStreetAddress((StreetAddress)add, inputString, knownInformation, options);
			}
			return;
		}

        // ----------------------------------------------------------
        public void ParseStreetAddress(StreetAddress add, string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            // Start of the TimeTaken measurement. It is stored at the very end only when the body
            // completes, because the catch below rethrows and so skips the final two lines.
            DateTime dta = DateTime.Now;

            // Every failure inside, including the explicit throw for a missing suffix
            // abbreviation, leaves as a new Exception whose message starts with "Exception in
            // ParseStreetAddress: " and whose InnerException is the original.
            try
            {
                // The raw input is recorded before the empty check and before any cleanup, so it
                // reflects exactly what the caller supplied, including null or empty text.
                add.NonParsedOriginalStreetAddress.NonParsedStreetAddress = inputString;

                // Null or empty input leaves every parsed field untouched; only the raw copy above
                // and TimeTaken are written.
                if (!String.IsNullOrEmpty(inputString))
                {
                    // knownState stays empty when no known information is given. It is used during
                    // the scan to tell a token naming the caller's own state apart from a
                    // state-looking word that belongs to the street.
                    string knownState = "";

                    if(knownInformation != null)
                    {
                        knownState = knownInformation.State;
                    }

                    // The matchers are built from knownState as read from knownInformation; the
                    // whitespace and punctuation cleanup of knownState happens further down, so
                    // only the later state comparisons see the cleaned value. All five matchers
                    // get the same flag and state.
                    PreQualifierMatcher preQualifierMatcher = new PreQualifierMatcher(true, knownState);
                    PostQualifierMatcher postQualifierMatcher = new PostQualifierMatcher(true, knownState);
                    PreTypeMatcher preTypeMatcher = new PreTypeMatcher(true, knownState);
                    PreArticleMatcher preArticleMatcher = new PreArticleMatcher(true, knownState);
                    CommonNameSubstitutionMatcher commonNameSubstitutionMatcher = new CommonNameSubstitutionMatcher(true, knownState);
               
                    // Result strings for each component; each stays empty unless its token list
                    // receives at least one non-empty entry during the scan.
                    string preType = "";
                    string preArticle = "";
                    string streetName = "";
                    string preQualifier = "";
                    string postDirectional = "";
                    string postQualifier = "";
                    string suffix = "";
                    // One list per component collects standardized tokens during the scan. They
                    // are joined only after every token has been placed, so a branch can still
                    // replace a list wholesale, as happens with suffixTokens and
                    // postDirectionalTokens, before assembly.
                    ArrayList nameTokens = new ArrayList();
                    ArrayList preTypeTokens = new ArrayList();
                    ArrayList preArticleTokens = new ArrayList();
                    ArrayList suffixTokens = new ArrayList();
                    ArrayList postDirectionalTokens = new ArrayList();
                    ArrayList preQualifierTokens = new ArrayList();
                    ArrayList postQualifierTokens = new ArrayList();

                    // doneWithPreType stops pre-type matching once a pre-type or a leading
                    // pre-article has been settled. doneWithStreetSuffix moves the fallback stages
                    // into post-suffix handling, where later words are treated as name words.
                    bool doneWithPreType = false;
                    bool doneWithPreQualifier = false;
                    bool doneWithStreetSuffix = false;

                    // Both strings go through the shared whitespace cleaner first, so the
                    // character replacements below work on normalized separators.
                    inputString = StringUtils.CleanWhitespaces(inputString);
                    knownState = StringUtils.CleanWhitespaces(knownState);

                    if (!string.IsNullOrEmpty(inputString))
                    {
                        // Punctuation becomes a space so it separates tokens: "MAIN ST." ends as
                        // "MAIN ST " and "A,B" splits into "A" and "B". Apostrophes are removed
                        // with no space, so "ST. JOHN'S" ends up as the tokens "ST" and "JOHNS".
                        inputString = inputString.Replace(",", " ");
                        inputString = inputString.Replace("_", " ");
                        inputString = inputString.Replace("*", " ");
                        // A hyphen gets a space before it but stays attached to the piece after
                        // it: "12-A" becomes "12 -A", which splits into "12" and "-A". A lone "-"
                        // token is dropped in the scan.
                        inputString = inputString.Replace("-", " -");
                        inputString = inputString.Replace(".", " ");
                        inputString = inputString.Replace(";", " ");
                        inputString = inputString.Replace(":", " ");
                        inputString = inputString.Replace("\"", " ");
                        inputString = inputString.Replace("\'", "");
                        inputString = inputString.Replace("\"", "");
                    }

                    // The known state gets a smaller cleanup than the input; the result feeds only
                    // the state comparisons made during the scan.
                    if (!string.IsNullOrEmpty(knownState))
                    {
                        knownState = knownState.Replace("\'", "");
                        knownState = knownState.Replace("_", " ");
                        knownState = knownState.Replace("\"", "");
                    }

                    // Collapses the runs of spaces that the replacements create. One Replace pass
                    // is not enough, because it replaces non-overlapping pairs: "MAIN , ST"
                    // becomes "MAIN   ST" (three spaces), then "MAIN  ST", then "MAIN ST". As a
                    // result the split below yields no empty tokens inside the string.
                    while (inputString.Contains("  "))
                    {
                        inputString = inputString.Replace("  ", " ");
                    }

                    inputString = inputString.Trim();

                    // Upper-casing comes before the ordinal fixes below, which compare against
                    // upper-case literals.
                    inputString = inputString.ToUpper();

                    // Re-joins ordinals split by a space. Each pattern needs a trailing space, so
                    // it only fires when a word follows: "W 1 ST AVE" becomes "W 1ST AVE", but "W
                    // 1 ST" at the end stays split. Because of the leading space, a "1 ST" at the
                    // very start of the string is not matched either.
                    if (inputString.Contains(" 1 ST "))
                    {
                        inputString = inputString.Replace(" 1 ST ", " 1ST ");
                    }
                    // Unlike the 1ST pattern, these two have no leading space, so multi-digit
                    // numbers are covered as well: "23 RD ST" becomes "23RD ST" and "42 ND AVE"
                    // becomes "42ND AVE".
                    if (inputString.Contains("3 RD "))
                    {
                        inputString = inputString.Replace("3 RD ", "3RD ");
                    }
                    if (inputString.Contains("2 ND "))
                    {
                        inputString = inputString.Replace("2 ND ", "2ND ");
                    }
                    // " TH " is joined only when the character before its first occurrence is a
                    // digit. So "5 TH AVE" becomes "5TH AVE", while "ON TH RD" is left alone. The
                    // IndexOf > 0 test keeps the one-character lookback inside the string.
                    if (inputString.Contains(" TH ") && (inputString.IndexOf(" TH ") > 0))
                    {
                        char prev = inputString[inputString.IndexOf(" TH ") - 1];

                        if (Char.IsDigit(prev))
                        {
                            inputString = inputString.Replace(" TH ", "TH ");
                        }
                    }

                    // From here toks is the working token array. Each route or box stage builds a
                    // shorter array and swaps it into toks only when that stage accepts its match.
                    string[] toks = inputString.Split(' ');
                    // originalToks starts as the same array as toks. The highway contract stage
                    // rebinds it to newly built arrays, so toks itself stays unchanged unless that
                    // stage is accepted.
                    string[] originalToks = toks;

                    // First stage: a highway contract route, with or without a number, found
                    // anywhere in the tokens. The route's abbreviation, plus its number, go into
                    // PostOfficeBoxType, and a box found after it goes into PostOfficeBoxNumber.
                    // Route data therefore shares the post-office-box fields.
                    HighwayContractRoute highwayContractRoute = HighwayContractRouteMatcher.GetHighwayContractRouteWithNumber(originalToks);
                    if (highwayContractRoute != null)
                    {
                        add.HasHighwayContractRoute = true;
                        add.HighwayContractRouteType = highwayContractRoute.OfficialAbbreviation;
                        add.HighwayContractRouteNumber = highwayContractRoute.HighwayContractRouteNumber;
                        add.PostOfficeBoxType = add.HighwayContractRouteType;
                        if (highwayContractRoute.HasHighwayContractRouteNumber)
                        {
                            add.PostOfficeBoxType = add.PostOfficeBoxType + " " + add.HighwayContractRouteNumber;
                            add.PostOfficeBoxType = add.PostOfficeBoxType.Trim();
                        }

                        // Copies every token outside the matched span from SourceStartPosition to
                        // SourceEndPosition into an array sized by NumberOfTokens, so the span
                        // length must equal NumberOfTokens for the copy to fill it exactly.
                        // Example: 5 tokens with a match at positions 1 to 2 and NumberOfTokens 2
                        // give a 3-slot array holding tokens 0, 3 and 4.
                        string[] newInputToks1 = new string[originalToks.Length - highwayContractRoute.NumberOfTokens];

                        int ttt1 = 0;
                        for (int sss1 = 0; sss1 < originalToks.Length; sss1++)
                        {
                            if (sss1 < highwayContractRoute.SourceStartPosition || sss1 > highwayContractRoute.SourceEndPosition)
                            {
                                newInputToks1[ttt1] = originalToks[sss1];
                                ttt1++;
                            }

                        }

                        originalToks = newInputToks1;

                        // The box lookup runs on the already shortened array, so its positions
                        // refer to the tokens without the route words.
                        HighwayContractRouteBox highwayContractRouteBox = HighwayContractRouteBoxMatcher.GetHighwayContractRouteBoxWithNumber(originalToks);
                        if (highwayContractRouteBox != null)
                        {
                            add.HasHighwayContractRouteBox = true;
                            add.HighwayContractRouteBoxType = highwayContractRouteBox.OfficialAbbreviation;
                            add.HighwayContractRouteBoxNumber = highwayContractRouteBox.HighwayContractRouteBoxNumber;
                            // PostOfficeBoxNumber receives the box type followed by one space and
                            // the box number. Unlike the route text in PostOfficeBoxType, it is
                            // not trimmed afterwards.
                            add.PostOfficeBoxNumber = add.HighwayContractRouteBoxType;
                            if (highwayContractRouteBox.HasHighwayContractRouteBoxNumber)
                            {
                                add.PostOfficeBoxNumber = add.PostOfficeBoxNumber + " " + add.HighwayContractRouteBoxNumber;
                            }
                            string[] newInputToks12 = new string[originalToks.Length - highwayContractRouteBox.NumberOfTokens];

                            int ttt12 = 0;
                            for (int sss12 = 0; sss12 < originalToks.Length; sss12++)
                            {
                                if (sss12 < highwayContractRouteBox.SourceStartPosition || sss12 > highwayContractRouteBox.SourceEndPosition)
                                {
                                    newInputToks12[ttt12] = originalToks[sss12];
                                    ttt12++;
                                }

                            }

                            originalToks = newInputToks12;


                        }

                        // The route is kept only when a route number or a box number was found. A
                        // bare route word is rolled back: every route, box and post-office-box
                        // field set above is cleared, and toks keeps its full token list. Unlike
                        // the star and rural stages, no start-position test applies here.
                        if (add.HasHighwayContractRouteNumber || add.HasHighwayContractRouteBoxNumber)
                        {
                            toks = originalToks;
                            add.HasHighwayContractRoute = true;

                        }
                        else
                        {
                            add.HasHighwayContractRoute = false;
                            add.HasHighwayContractRouteBox = false;
                            add.HighwayContractRouteType = "";
                            add.HighwayContractRouteNumber = "";
                            add.HighwayContractRouteBoxType = "";
                            add.HighwayContractRouteBoxNumber = "";
                            add.PostOfficeBoxNumber = "";
                            add.PostOfficeBoxType = "";

                        }

                    }

                    // Star route stage, run on toks as left by the previous stage. It mirrors the
                    // highway contract stage, using its own local arrays so a rejected match
                    // leaves toks untouched.
                    string[] starRouteToks = toks;
                    StarRoute starRoute = StarRouteMatcher.GetStarRouteWithNumber(starRouteToks);
                    if (starRoute != null)
                    {
                        add.HasStarRoute = true;
                        add.StarRouteType = starRoute.OfficialAbbreviation;
                        add.StarRouteNumber = starRoute.StarRouteNumber;
                        add.PostOfficeBoxType = add.StarRouteType;
                        if (starRoute.HasStarRouteNumber)
                        {
                            add.PostOfficeBoxType = add.PostOfficeBoxType + " " + add.StarRouteNumber;
                            add.PostOfficeBoxType = add.PostOfficeBoxType.Trim();
                        }

                        // Same span-removal copy as above. The box lookup that follows sees
                        // positions relative to this shortened array.
                        string[] newInputToks21 = new string[starRouteToks.Length - starRoute.NumberOfTokens];

                        int ttt21 = 0;
                        for (int sss21 = 0; sss21 < starRouteToks.Length; sss21++)
                        {
                            if (sss21 < starRoute.SourceStartPosition || sss21 > starRoute.SourceEndPosition)
                            {
                                newInputToks21[ttt21] = starRouteToks[sss21];
                                ttt21++;
                            }

                        }

                        starRouteToks = newInputToks21;

                        StarRouteBox starRouteBox = StarRouteBoxMatcher.GetStarRouteBoxWithNumber(starRouteToks);
                        if (starRouteBox != null)
                        {
                            add.HasStarRouteBox = true;
                            add.StarRouteBoxType = starRouteBox.OfficialAbbreviation;
                            add.StarRouteBoxNumber = starRouteBox.StarRouteBoxNumber;
                            add.PostOfficeBoxNumber = add.StarRouteBoxType;
                            if (starRouteBox.HasStarRouteBoxNumber)
                            {
                                add.PostOfficeBoxNumber = add.PostOfficeBoxNumber + " " + add.StarRouteBoxNumber;
                            }

                            string[] newInputToks22 = new string[starRouteToks.Length - starRouteBox.NumberOfTokens];

                            int ttt22 = 0;
                            for (int sss22 = 0; sss22 < starRouteToks.Length; sss22++)
                            {
                                if (sss22 < starRouteBox.SourceStartPosition || sss22 > starRouteBox.SourceEndPosition)
                                {
                                    newInputToks22[ttt22] = starRouteToks[sss22];
                                    ttt22++;
                                }

                            }

                            starRouteToks = newInputToks22;
                        }

                        // Accepted only with a route or box number, and only when the route begins
                        // at the first token. A star route word found later in the line is
                        // therefore rolled back and stays available to the street scan. Rolling
                        // back clears PostOfficeBoxNumber and PostOfficeBoxType, including any
                        // values the highway contract stage wrote into them.
                        if ((add.HasStarRouteNumber || add.HasStarRouteBoxNumber) && starRoute.SourceStartPosition == 0)
                        {
                            toks = starRouteToks;
                            add.HasStarRoute = true;
                        }
                        else
                        {
                            add.HasStarRoute = false;
                            add.HasStarRouteBox = false;
                            add.StarRouteType = "";
                            add.StarRouteNumber = "";
                            add.StarRouteBoxType = "";
                            add.StarRouteBoxNumber = "";
                            add.PostOfficeBoxNumber = "";
                            add.PostOfficeBoxType = "";
                        }

                    }

                    // Rural route stage. A route whose number is exactly "66" is still recorded on
                    // add, but its tokens are not removed and no box lookup is made. The
                    // acceptance test below then rolls it back, so those tokens continue into the
                    // street scan as ordinary words.
                    string[] ruralRouteToks = toks;
                    RuralRoute ruralRoute = RuralRouteMatcher.GetRuralRouteWithNumber(ruralRouteToks);
                    if (ruralRoute != null)
                    {
                        add.HasRuralRoute = true;
                        add.RuralRouteType = ruralRoute.OfficialAbbreviation;
                        add.RuralRouteNumber = ruralRoute.RuralRouteNumber;

                        if (ruralRoute.RuralRouteNumber != "66")
                        {
                            add.PostOfficeBoxType = add.RuralRouteType;
                            if (ruralRoute.HasRuralRouteNumber)
                            {
                                add.PostOfficeBoxType = add.PostOfficeBoxType + " " + add.RuralRouteNumber;
                                add.PostOfficeBoxType = add.PostOfficeBoxType.Trim();
                            }

                            // Span-removal copy as in the earlier stages; it applies only to
                            // routes whose number is not "66".
                            string[] newInputToks3 = new string[ruralRouteToks.Length - ruralRoute.NumberOfTokens];

                            int ttt3 = 0;
                            for (int sss3 = 0; sss3 < ruralRouteToks.Length; sss3++)
                            {
                                if (sss3 < ruralRoute.SourceStartPosition || sss3 > ruralRoute.SourceEndPosition)
                                {
                                    newInputToks3[ttt3] = ruralRouteToks[sss3];
                                    ttt3++;
                                }

                            }

                            ruralRouteToks = newInputToks3;


                            RuralRouteBox ruralRouteBox = RuralRouteBoxMatcher.GetRuralRouteBoxWithNumber(ruralRouteToks);
                            if (ruralRouteBox != null)
                            {
                                add.HasRuralRouteBox = true;
                                add.RuralRouteBoxType = ruralRouteBox.OfficialAbbreviation;
                                add.RuralRouteBoxNumber = ruralRouteBox.RuralRouteBoxNumber;
                                add.PostOfficeBoxNumber = add.RuralRouteBoxType;
                                if (ruralRouteBox.HasRuralRouteBoxNumber)
                                {
                                    add.PostOfficeBoxNumber = add.PostOfficeBoxNumber + " " + add.RuralRouteBoxNumber;
                                }

                                string[] newInputToks4 = new string[ruralRouteToks.Length - ruralRouteBox.NumberOfTokens];

                                int ttt4 = 0;
                                for (int sss4 = 0; sss4 < ruralRouteToks.Length; sss4++)
                                {
                                    if (sss4 < ruralRouteBox.SourceStartPosition || sss4 > ruralRouteBox.SourceEndPosition)
                                    {
                                        newInputToks4[ttt4] = ruralRouteToks[sss4];
                                        ttt4++;
                                    }

                                }

                                ruralRouteToks = newInputToks4;

                            }
                        }

                        // Same acceptance rule as for the star route, with the "66" exclusion
                        // added. There must be a route or box number, the match must start at
                        // position 0, and the route number must not be "66". A route found at
                        // position 2, for example, is rolled back and its fields are cleared.
                        if ((add.HasRuralRouteNumber || add.HasRuralRouteBoxNumber) && ruralRoute.SourceStartPosition == 0 && ruralRoute.RuralRouteNumber != "66")
                        {
                            toks = ruralRouteToks;
                            add.HasRuralRoute = true;
                        }
                        else
                        {
                            add.HasRuralRoute = false;
                            add.HasRuralRouteBox = false;
                            add.RuralRouteType = "";
                            add.RuralRouteNumber = "";
                            add.RuralRouteBoxType = "";
                            add.RuralRouteBoxNumber = "";
                            add.PostOfficeBoxNumber = "";
                            add.PostOfficeBoxType = "";
                        }

                    }

                    // Post office box stage, run on the tokens left by the route stages. When
                    // accepted, its type and number overwrite whatever a route stage put into
                    // PostOfficeBoxType and PostOfficeBoxNumber.
                    PostOfficeBox postOfficeBox = PostOfficeBoxMatcher.GetPostOfficeBoxWithNumber(toks);
                    if (postOfficeBox != null)
                    {
                        add.PostOfficeBoxType = postOfficeBox.OfficialAbbreviation;
                        add.PostOfficeBoxNumber = postOfficeBox.PostOfficeBoxNumber;

                        string[] newInputToks5 = new string[toks.Length - postOfficeBox.NumberOfTokens];

                        int ttt5 = 0;
                        for (int sss5 = 0; sss5 < toks.Length; sss5++)
                        {
                            if (sss5 < postOfficeBox.SourceStartPosition || sss5 > postOfficeBox.SourceEndPosition)
                            {
                                newInputToks5[ttt5] = toks[sss5];
                                ttt5++;
                            }

                        }

                        // The box is accepted only when its number passes isAnyTypeOfNumber.
                        // Otherwise toks keeps the box words for the street scan, and both
                        // post-office-box fields are cleared, which also discards any
                        // route-derived text stored there.
                        if (add.HasPostOfficeBoxNumber && NumberUtils.isAnyTypeOfNumber(add.PostOfficeBoxNumber))
                        {

                            toks = newInputToks5;
                            add.HasPostOfficeBox = true;
                        }
                        else
                        {
                            add.HasPostOfficeBox = false;
                            add.PostOfficeBoxNumber = "";
                            add.PostOfficeBoxType = "";

                        }
                    }

                    // Main scan. Each remaining token is classified in priority order: first-token
                    // numbers, pre-type, pre-article, then suffix, pre-qualifier, single
                    // character, common name substitution and directional, and finally plain name
                    // word. A branch that consumes a multi-token match advances i by
                    // NumberOfMatchTokens - 1, so the loop's own increment lands on the token
                    // after the match.
                    for (int i = 0; i < toks.Length; i++)
                    {
                        // Lookahead flags are recomputed for every i, including after a
                        // multi-token skip. next and nextNext stay empty strings past the end of
                        // the array, so tests on them see "".
                        bool hasPrev = (i > 0);
                        bool hasNext = (i < toks.Length - 1);
                        bool hasNextNext = (i < toks.Length - 2);

                        string cur = toks[i];
                        string next = "";
                        string nextNext = "";

                        if (hasNext)
                        {
                            next = toks[i + 1];
                        }
                        if (hasNextNext)
                        {
                            nextNext = toks[i + 2];
                        }

                        // A lone hyphen, left over from the hyphen spacing, is turned into null so
                        // the check below skips it entirely. A dash attached to a word, such as
                        // "-A", passes through.
                        if (!String.IsNullOrEmpty(cur))
                        {
                            if (cur.Length == 1)
                            {
                                if (cur == "-")
                                {
                                    cur = null;
                                }
                            }
                        }

                        if (!String.IsNullOrEmpty(cur))
                        {

                            bool doneWithCur = false;

                            // Only the first token is tried as a unit designator or a number. A
                            // unit designator in first place is dropped: doneWithCur is set, but
                            // nothing is added to any list.
                            if (!hasPrev)
                            {
                                if (SecondaryAddressUnitDesignatorUtils.SYN_UNIT_SET.Contains(cur))
                                {
                                    doneWithCur = true;
                                }
                                else
                                    if (NumberUtils.IsNumberAndNumericAbbreviationSuffix(cur))
                                    {
                                        // A number with an ordinal ending is rebuilt from its
                                        // integer number part and its suffix, so a number part of
                                        // 3 followed by "RD" yields "3RD" whatever zeros the input
                                        // had.
                                        int num = NumberUtils.GetNumberPartOfNumericAbbreviation(cur);
                                        string suffix2 = NumberUtils.getNumericAbbreviationSuffix(cur);
                                        string citem = num.ToString()+suffix2;
                                        nameTokens.Add(citem);
                                        doneWithCur = true;
                                    }
                                    else
                                        if (NumberUtils.IsNumberWords(cur))
                                        {
                                            // A spelled-out number is replaced by the
                                            // numeric-abbreviation form that NumberUtils produces
                                            // for it.
                                            string citem = NumberUtils.WordsToNumericAbbreviation(cur);
                                            nameTokens.Add(citem);
                                            doneWithCur = true;
                                        }

                                // This test is not part of the else-if chain above, so it runs for
                                // every first token. A leading integer becomes an ordinal name
                                // word: "007" is parsed as 7 and given the suffix NumberUtils
                                // returns for 7. A non-integer number goes into the name as
                                // written.
                                if (NumberUtils.isNumber(cur))
                                {
                                    if (NumberUtils.IsInt(cur))
                                    {
                                        int num = Convert.ToInt32(cur);
                                        string citem = num.ToString() + NumberUtils.getNumericAbbreviationSuffixForNumber(num);
                                        nameTokens.Add(citem);

                                    }
                                    else
                                    {
                                        nameTokens.Add(cur);
                                    }
                                    doneWithCur = true;
                                }

                            }

                            // The later stages run only when the first-token rules did not claim
                            // the token.
                            if (!doneWithCur)
                            {

                                // Pre-type matching is tried until doneWithPreType is set. The
                                // longest match supplies both an official abbreviation, which is
                                // stored when the words are a pre-type, and an official full name,
                                // which is stored when they turn out to be part of the street
                                // name.
                                if (!doneWithPreType && preTypeMatcher.HasMatchStartingAt(i, toks))
                                {
                                    MultiTokenMatchedComponent preMatch = (MultiTokenMatchedComponent)preTypeMatcher.GetLongestMatchWithName(i, toks);

                                    // With name words already collected, a pre-type word can no
                                    // longer lead the street, so it ends up in the name, the
                                    // suffix or the post-directional instead.
                                    if (nameTokens.Count > 0)
                                    {
                                        // A pre-type word that is also a street suffix stays in
                                        // the name when another suffix starts right after it.
                                        // Otherwise it becomes the suffix abbreviation, and the
                                        // remaining tokens switch to post-suffix handling.
                                        if (StreetSuffixUtils.isStreetSuffix(cur))
                                        {
                                            if (hasNext)
                                            {
                                                if (StreetSuffixUtils.HasStreetSuffix(i + 1, toks))
                                                {
                                                    nameTokens.Add(cur);

                                                }
                                                else
                                                {
                                                    string citem = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur);
                                                    suffixTokens.Add(citem);
                                                    doneWithStreetSuffix = true;

                                                }
                                            }
                                            else
                                            {
                                                string citem = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur);
                                                suffixTokens.Add(citem);
                                                doneWithStreetSuffix = true;
                                            }


                                            doneWithCur = true;

                                        }
                                        else
                                            if (StateUtils.isState(cur))
                                            {
                                                // A pre-type word that also reads as a state. If it
                                                // is a directional, it becomes the post-directional.
                                                // If an article starts here, the article's full name
                                                // is used and its extra tokens are skipped.
                                                // Otherwise the word is kept raw when it names the
                                                // known state, and replaced by the pre-type's full
                                                // name when it does not.
                                                if (DirectionalUtils.isDirectional(cur))
                                                {
                                                    postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(cur));
                                                    doneWithCur = true;
                                                }
                                                else
                                                    if (preArticleMatcher.HasMatchStartingAt(i, toks))
                                                    {
                                                        MultiTokenMatchedComponent article = (MultiTokenMatchedComponent)preArticleMatcher.GetLongestMatchWithName(i, toks);
                                                        nameTokens.Add(article.OfficialFullName);

                                                        if (article.NumberOfMatchTokens > 1)
                                                        {
                                                            i += (article.NumberOfMatchTokens - 1);
                                                        }

                                                        doneWithCur = true;
                                                    }
                                                    else
                                                    {

                                                        string state1 = StateUtils.getStateOfficialAbbreviation(cur);
                                                        string state2 = StateUtils.getStateOfficialAbbreviation(knownState);

                                                        // States are compared by their official
                                                        // abbreviations, ignoring case, so a spelled-out
                                                        // form and an abbreviated form of the same state
                                                        // count as equal.
                                                        if (String.Compare(state1, state2, true) == 0)
                                                        {
                                                            nameTokens.Add(cur);
                                                            doneWithCur = true;
                                                        }
                                                        else
                                                        {
                                                            nameTokens.Add(preMatch.OfficialFullName);
                                                            if (preMatch.NumberOfMatchTokens > 1)
                                                            {
                                                                i += (preMatch.NumberOfMatchTokens - 1);
                                                            }

                                                            doneWithCur = true;
                                                        }
                                                    }
                                            }
                                            else
                                            {

                                                // Any other pre-type after name words is expanded to
                                                // its full name, and its extra tokens are skipped.
                                                nameTokens.Add(preMatch.OfficialFullName);
                                                if (preMatch.NumberOfMatchTokens > 1)
                                                {
                                                    i += (preMatch.NumberOfMatchTokens - 1);
                                                }
                                                doneWithCur = true;
                                            }

                                    }
                                    else
                                    {
                                        // No tokens found yet


                                        if (StateUtils.isState(cur))
                                        {

                                            // No name words yet, and the pre-type word reads as a
                                            // state. When it names the known state, it is taken as
                                            // the pre-type abbreviation; doneWithPreType stays
                                            // false on this path, so a later token can still match
                                            // a pre-type.
                                            string state1 = StateUtils.getStateOfficialAbbreviation(cur);
                                            string state2 = StateUtils.getStateOfficialAbbreviation(knownState);

                                            if (String.Compare(state1, state2, true) == 0)
                                            {
                                                preTypeTokens.Add(preMatch.OfficialAbbreviation);

                                                if (preMatch.NumberOfMatchTokens > 1)
                                                {
                                                    i += (preMatch.NumberOfMatchTokens - 1);
                                                }

                                                doneWithCur = true;
                                            }
                                            else
                                            {
                                                // A state-like word for a different state becomes a
                                                // name word in pre-type full form, unless an article
                                                // also starts here or the word is a directional. In
                                                // those cases doneWithCur stays false, and the
                                                // article stage or the later stages handle it.
                                                if (!preArticleMatcher.HasMatchStartingAt(i, toks) && !DirectionalUtils.isDirectional(cur))
                                                {
                                                    nameTokens.Add(preMatch.OfficialFullName);
                                                    doneWithCur = true;
                                                }
                                            }


                                        }
                                        else if (hasNext)
                                        {

                                            // Looks at the token just past the whole match.
                                            // Example: a two-token match at i = 0 in a four-token
                                            // list checks toks[2]. If that token is a suffix, the
                                            // matched words are the street name: the full name for
                                            // a multi-token match, the raw word otherwise. If not,
                                            // they form the pre-type and pre-type matching stops.
                                            if ((i + preMatch.NumberOfMatchTokens) < toks.Length)
                                            {
                                                string nextAfterMatch = toks[i + preMatch.NumberOfMatchTokens];

                                                if (StreetSuffixUtils.isStreetSuffix(nextAfterMatch))
                                                {
                                                    if (preMatch.NumberOfMatchTokens > 1)
                                                    {
                                                        nameTokens.Add(preMatch.OfficialFullName);
                                                        i += (preMatch.NumberOfMatchTokens - 1);
                                                    }
                                                    else
                                                    {
                                                        nameTokens.Add(cur);
                                                    }
                                                    doneWithCur = true;
                                                }
                                                else
                                                {

                                                    preTypeTokens.Add(preMatch.OfficialAbbreviation);

                                                    if (preMatch.NumberOfMatchTokens > 1)
                                                    {
                                                        i += (preMatch.NumberOfMatchTokens - 1);
                                                    }
                                                    doneWithCur = true;
                                                    doneWithPreType = true;
                                                }
                                            }
                                            else
                                            {
                                                // The match runs to the last token, so nothing
                                                // follows that could be a name; the matched words
                                                // become the name in full form.
                                                nameTokens.Add(preMatch.OfficialFullName);
                                                doneWithCur = true;

                                                if (preMatch.NumberOfMatchTokens > 1)
                                                {
                                                    i += (preMatch.NumberOfMatchTokens - 1);
                                                }

                                            }


                                        }
                                        else
                                        {
                                            // A pre-type that is also the final token is the whole
                                            // street, so it goes to the name.
                                            nameTokens.Add(preMatch.OfficialFullName);
                                            doneWithCur = true;

                                            if (preMatch.NumberOfMatchTokens > 1)
                                            {
                                                i += (preMatch.NumberOfMatchTokens - 1);
                                            }

                                        }
                                    }


                                }
                                // Pre-article stage, reached when the pre-type stage did not claim
                                // the token.
                                if (!doneWithCur && !doneWithPreQualifier && preArticleMatcher.HasMatchStartingAt(i, toks))
                                { //Look for Pre Articles


                                    MultiTokenMatchedComponent preMatch = (MultiTokenMatchedComponent)preArticleMatcher.GetLongestMatchWithName(i, toks);

                                    // After name words, an article at this position cannot lead
                                    // the street. A suffix word becomes the suffix abbreviation,
                                    // and an empty abbreviation raises the exception below. A
                                    // state word stays raw, and anything else is added as the
                                    // article's full name.
                                    if (nameTokens.Count > 0)
                                    {
                                        if (StreetSuffixUtils.isStreetSuffix(cur))
                                        {
                                            string rep = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur);
                                            if (!String.IsNullOrEmpty(rep))
                                            {
                                                suffixTokens.Add(rep);
                                                doneWithStreetSuffix = true;
                                            }
                                            else
                                            {
                                                // Thrown inside the try, so callers see it wrapped
                                                // with the ParseStreetAddress prefix.
                                                throw new Exception("StreetSuffix officialAbbrv is null for: " + cur);
                                            }
                                        }
                                        else
                                            if (StateUtils.isState(cur))
                                            {
                                                nameTokens.Add(cur);
                                            }
                                            else
                                            {
                                                nameTokens.Add(preMatch.OfficialFullName);
                                            }

                                        doneWithCur = true;
                                    }
                                    else
                                    {
                                        // No tokens found 

                                        if (StateUtils.isState(cur))
                                        {

                                            // Leading position, article-like state: when it names
                                            // the known state it is left unclaimed here and falls
                                            // through to the later stages; any other state is
                                            // stored as a pre-article with its extra tokens
                                            // skipped.
                                            string state1 = StateUtils.getStateOfficialAbbreviation(cur);
                                            string state2 = StateUtils.getStateOfficialAbbreviation(knownState);


                                            if (String.Compare(state1, state2, true) == 0)
                                            {   // it is the city, so leave it out of the near match chunk
                                            }
                                            else
                                            {
                                                preArticleTokens.Add(preMatch.OfficialFullName);
                                                if (preMatch.NumberOfMatchTokens > 1)
                                                {
                                                    i += (preMatch.NumberOfMatchTokens - 1);
                                                }

                                                doneWithCur = true;
                                            }


                                        }
                                        else if (hasNext)
                                        {
                                            // With more tokens to come, a leading article becomes
                                            // the pre-article.
                                            preArticleTokens.Add(preMatch.OfficialFullName);

                                            if (preMatch.NumberOfMatchTokens > 1)
                                            {
                                                i += (preMatch.NumberOfMatchTokens - 1);
                                            }

                                            doneWithCur = true;


                                        }
                                        else
                                        {
                                            // A leading article that is also the last token is
                                            // added to the name in full form.
                                            nameTokens.Add(preMatch.OfficialFullName);
                                        }

                                        // Every leading article, whichever branch above took it,
                                        // also stops pre-type matching for the rest of the line.
                                        doneWithPreType = true;
                                    }

                                }

                                // Remaining classification, in order of precedence: suffix,
                                // pre-qualifier, single-character token, common name substitution,
                                // directional, then plain name word. Each branch of this chain
                                // marks the token done.
                                if (!doneWithCur)
                                {

                                    //Look for a suffix
                                    if (StreetSuffixUtils.isStreetSuffix(cur))
                                    {
                                        // A suffix word. As the last token it becomes the suffix
                                        // when a name precedes it, and becomes the name itself
                                        // otherwise. Earlier in the line it becomes the suffix
                                        // only when a directional follows; otherwise its official
                                        // full name joins the street name.
                                        string offName = StreetSuffixUtils.getStreetSuffixOfficialName(cur);

                                        if (!hasNext)
                                        {
                                            if (nameTokens.Count == 0)
                                            {
                                                nameTokens.Add(cur);

                                            }
                                            else
                                            {

                                                suffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur));

                                            }
                                        }
                                        else
                                        {
                                            if (nameTokens.Count == 0)
                                            {
                                                // A leading "ST" followed by more words is read as
                                                // SAINT, so "ST JAMES PL" starts its name with
                                                // SAINT. Leading "LA" and "VIA" are kept exactly as
                                                // written instead of being expanded to a suffix
                                                // name.
                                                if (String.Compare(cur, "ST", true) == 0)
                                                    nameTokens.Add("SAINT");
                                                else if (String.Compare(cur, "LA", true) == 0)
                                                {
                                                    nameTokens.Add(cur);
                                                }
                                                else
                                                    if (String.Compare(cur, "VIA", true) == 0)
                                                    {
                                                        nameTokens.Add(cur);
                                                    }
                                                    else
                                                    {
                                                        nameTokens.Add(offName);
                                                    }

                                            }
                                            else
                                                if (DirectionalUtils.isDirectional(next))
                                                {
                                                    // Example: in "MAIN ST N", the ST token has MAIN
                                                    // before it and a directional after it, so it
                                                    // becomes the suffix abbreviation; the final N then
                                                    // becomes the post-directional in the
                                                    // single-character branch.
                                                    suffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur));
                                                }
                                                else
                                                    if (StreetSuffixUtils.isStreetSuffix(next))
                                                    {
                                                        nameTokens.Add(offName);
                                                    }
                                                    else
                                                    {
                                                        nameTokens.Add(offName);
                                                    }



                                        }
                                        doneWithCur = true;
                                    }
                                    else if (preQualifierMatcher.HasMatchStartingAt(i, toks))
                                    { //Look for Pre Qualifiers

                                        // Pre-qualifiers use GetLongestMatch rather than the
                                        // WithName variant. When name words already exist, the
                                        // match's full name simply joins the name.
                                        MultiTokenMatchedComponent preMatch = (MultiTokenMatchedComponent)preQualifierMatcher.GetLongestMatch(i, toks);

                                        if (nameTokens.Count > 0)
                                        {
                                            nameTokens.Add(preMatch.OfficialFullName);
                                            doneWithCur = true;
                                        }
                                        else if (hasNext)
                                        {

                                            // At the start of the line, a pre-qualifier followed
                                            // by a suffix stays a pre-qualifier only when a second
                                            // suffix comes right after. Example: tokens Q, S1, S2,
                                            // where both S tokens are suffixes, keep Q as the
                                            // pre-qualifier, while Q, S1, X put Q into the name.
                                            if (StreetSuffixUtils.isStreetSuffix(next))
                                            {

                                                if (hasNextNext)
                                                {
                                                    if (StreetSuffixUtils.isStreetSuffix(nextNext))
                                                    {
                                                        preQualifierTokens.Add(preMatch.OfficialFullName);

                                                        if (preMatch.NumberOfMatchTokens > 1)
                                                        {
                                                            i += (preMatch.NumberOfMatchTokens - 1);
                                                        }

                                                        doneWithCur = true;

                                                    }
                                                    else
                                                    {
                                                        nameTokens.Add(preMatch.OfficialFullName);
                                                        doneWithCur = true;
                                                    }
                                                }
                                                else
                                                {
                                                    nameTokens.Add(preMatch.OfficialFullName);
                                                    doneWithCur = true;
                                                }


                                            }
                                            else
                                            {
                                                // Followed by anything other than a suffix, or
                                                // standing as the last token, the match is the
                                                // pre-qualifier, and its extra tokens are skipped.
                                                preQualifierTokens.Add(preMatch.OfficialFullName);

                                                if (preMatch.NumberOfMatchTokens > 1)
                                                {
                                                    i += (preMatch.NumberOfMatchTokens - 1);
                                                }

                                                doneWithCur = true;
                                            }


                                        }
                                        else
                                        {
                                            preQualifierTokens.Add(preMatch.OfficialFullName);

                                            if (preMatch.NumberOfMatchTokens > 1)
                                            {
                                                i += (preMatch.NumberOfMatchTokens - 1);
                                            }

                                            doneWithCur = true;
                                        }

                                    }
                                    else if (cur.Length == 1)
                                    {
                                        // One-character tokens reaching this point become name
                                        // words, except a final directional letter after name
                                        // words, which becomes the post-directional. Because every
                                        // one-character token is caught here, the directional
                                        // branch further down only sees directionals of two or
                                        // more characters.
                                        if (!hasNext)
                                        {
                                            if (DirectionalUtils.isDirectional(cur))
                                            {
                                                if (nameTokens.Count == 0)
                                                {
                                                    // needed for cases where a streetname starts with an directional abbreviation 
                                                    // but the directional gets lumped in with the pretype
                                                    nameTokens.Add(cur);
                                                }
                                                else
                                                {
                                                    // The post-directional is recorded and suffix
                                                    // handling is marked settled; nothing follows, since
                                                    // this is the last token.
                                                    postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(cur));
                                                    doneWithStreetSuffix = true;
                                                }
                                            }
                                            else
                                            {
                                                nameTokens.Add(cur);
                                            }
                                        }
                                        else
                                        {
                                            if (StreetSuffixUtils.isStreetSuffix(next))
                                            {
                                                nameTokens.Add(cur);
                                            }
                                            else
                                            {
                                                nameTokens.Add(cur);
                                            }

                                        }


                                        doneWithCur = true;
                                    }
                                    else if (commonNameSubstitutionMatcher.HasMatchStartingAt(i, toks))
                                    {
                                        // A common name substitution replaces the matched words
                                        // with their official full name in the street name, and
                                        // its extra tokens are skipped.
                                        MultiTokenMatchedComponent match = (MultiTokenMatchedComponent)commonNameSubstitutionMatcher.GetLongestMatchWithName(i, toks);

                                        nameTokens.Add(match.OfficialFullName);
                                        if (match.NumberOfMatchTokens > 1)
                                        {
                                            i += (match.NumberOfMatchTokens - 1);
                                        }
                                        doneWithCur = true;
                                    }
                                    else if (DirectionalUtils.isDirectional(cur))
                                    {
                                        //Look for directions
                                        if (!hasNext)
                                        {
                                            // A multi-character directional that is the last token
                                            // becomes the post-directional when a name precedes
                                            // it, and the name otherwise. Earlier in the line it
                                            // stays in the name when another directional or a
                                            // suffix follows it, and becomes the post-directional
                                            // when anything else follows.
                                            if (nameTokens.Count == 0)
                                            {
                                                nameTokens.Add(cur);
                                            }
                                            else
                                            {
                                                postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(cur));
                                                doneWithStreetSuffix = true;
                                            }
                                        }
                                        else if (DirectionalUtils.isDirectional(next))
                                        {
                                            nameTokens.Add(cur);
                                        }
                                        else if (StreetSuffixUtils.HasStreetSuffix(i + 1, toks))
                                        {
                                            nameTokens.Add(cur);
                                        }
                                        else
                                        {
                                            postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(cur));
                                            doneWithStreetSuffix = true;
                                        }

                                        doneWithCur = true;
                                    }
                                    else
                                    {

                                        // Any word not classified above is a plain name word and
                                        // is kept as written.
                                        nameTokens.Add(cur);// Everything else in the name tokens
                                        doneWithCur = true;

                                    }

                                    // Fallback rules for a token still not marked done at this
                                    // point. Unit designators are checked first. Then comes either
                                    // suffix and directional handling, while no suffix has been
                                    // settled, or the post-suffix handling further down, once one
                                    // has.
                                    if (!doneWithCur)
                                    {
                                        if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(cur))
                                        {
                                            // A unit designator that is the last token is sorted
                                            // by what else it can be: a suffix first, then a
                                            // directional, and otherwise a name word.
                                            if (!hasNext)
                                            {
                                                if (StreetSuffixUtils.isStreetSuffix(cur))
                                                {

                                                    suffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur));

                                                }
                                                else if (DirectionalUtils.isDirectional(cur))
                                                {
                                                    postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(cur));
                                                }
                                                else
                                                {
                                                    nameTokens.Add(cur);
                                                }
                                                doneWithCur = true;

                                            }
                                            else if (String.Compare(cur, "NO", true) == 0)
                                            {
                                                // A "NO" designator becomes a post-directional,
                                                // through the directional abbreviation lookup, when
                                                // it ends the line, and a name word otherwise.
                                                if (!hasNext)
                                                {
                                                    postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(cur));
                                                    doneWithStreetSuffix = true;
                                                }
                                                else
                                                {
                                                    nameTokens.Add(cur);
                                                }
                                                doneWithCur = true;

                                            }
                                            else if (StreetSuffixUtils.HasStreetSuffix(i + 1, toks))
                                            {
                                                // Followed by a suffix, the designator word joins
                                                // the name as its official suffix name when one
                                                // exists, or raw otherwise.
                                                string offName = StreetSuffixUtils.getStreetSuffixOfficialName(cur);

                                                if (!String.IsNullOrEmpty(offName))
                                                {
                                                    nameTokens.Add(offName);
                                                }
                                                else
                                                {
                                                    nameTokens.Add(cur);
                                                }

                                                doneWithCur = true;

                                            }
                                            else if (SecondaryAddressUnitDesignatorUtils.HasSecondaryAddressUnitDesignator(i + 1, toks))
                                            {
                                                // Followed by another unit designator, the word is
                                                // taken as the street suffix, and suffix handling is
                                                // closed.
                                                suffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur));

                                                doneWithStreetSuffix = true;
                                                doneWithCur = true;
                                            }
                                            else if (doneWithStreetSuffix)
                                            {
                                                // After the suffix is settled, a designator whose
                                                // official abbreviation is UNIT is dropped without
                                                // being stored. Any other designator falls through
                                                // to the post-suffix handling below.
                                                string rep = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(cur);
                                                if (String.Compare(rep, "UNIT", true) == 0)
                                                {
                                                    doneWithCur = true; //this ignores those annoying UNIT #### (15 is in the sample) repeats
                                                }
                                            }
                                        }


                                        // Suffix and directional handling while no suffix has been
                                        // settled.
                                        if (!doneWithStreetSuffix && !doneWithCur)
                                        {
                                            //Look for a suffix
                                            if (StreetSuffixUtils.isStreetSuffix(cur))
                                            {
                                                // With name words before it and more tokens after
                                                // it, a suffix word is judged by the suffix that
                                                // starts at the next position.
                                                if (nameTokens.Count != 0)
                                                {
                                                    if (hasNext)
                                                    {
                                                        if (StreetSuffixUtils.HasStreetSuffix(i + 1, toks))
                                                        {
                                                            // The next suffix's abbreviation is also tested as a
                                                            // unit designator. GetStreetSuffixIndex gives the
                                                            // position of that suffix; with 6 tokens, an index
                                                            // of 5 means it ends the line.
                                                            string prevSA = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(i + 1, toks);

                                                            if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(prevSA))
                                                            {
                                                                int index = StreetSuffixUtils.GetStreetSuffixIndex(i + 1, toks);
                                                                // A following TRL that ends the line, or that is
                                                                // itself followed by a unit designator, leaves the
                                                                // current word in the name. A TRL with other words
                                                                // after it makes the current word the suffix.
                                                                if (String.Compare(prevSA, "TRL", true) == 0)
                                                                {
                                                                    if (index == toks.Length - 1)
                                                                    {
                                                                        // If this is only 1 then use the value.  If there are more than one then fall to the next else.
                                                                        nameTokens.Add(cur);
                                                                    }
                                                                    else
                                                                    {
                                                                        bool nextIsSA = SecondaryAddressUnitDesignatorUtils.HasSecondaryAddressUnitDesignator(index + 1, toks);
                                                                        if (nextIsSA)
                                                                        {
                                                                            nameTokens.Add(cur);
                                                                        }
                                                                        else
                                                                        {
                                                                            suffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur));
                                                                            doneWithStreetSuffix = true;
                                                                        }
                                                                    }

                                                                }
                                                                else
                                                                    if (index < toks.Length - 1)
                                                                    {
                                                                        // For other following suffixes that are also
                                                                        // designators, the current word is the suffix unless
                                                                        // that following word is the last token.
                                                                        suffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur));
                                                                        doneWithStreetSuffix = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        nameTokens.Add(cur);
                                                                    }
                                                            }
                                                            else
                                                            {

                                                                // When the following suffix is not also a unit
                                                                // designator, the current word joins the name in its
                                                                // official full form.
                                                                string offName2 = StreetSuffixUtils.getStreetSuffixOfficialName(cur);
                                                                nameTokens.Add(offName2);
                                                            }
                                                        }
                                                        else
                                                        {

                                                            // No suffix follows, so the word becomes the suffix.
                                                            // The exceptions are words whose abbreviation equals
                                                            // that of "green" or "passage"; these stay in the
                                                            // name in abbreviated form.
                                                            string offName = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur);
                                                            string offNameGreen = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("green");
                                                            string offNamePassage = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("passage");
                                                            if (String.Compare(offName, offNameGreen, true) == 0)
                                                            {
                                                                nameTokens.Add(offName);
                                                                doneWithCur = true;
                                                            }
                                                            else
                                                                if (String.Compare(offName, offNamePassage, true) == 0)
                                                                {
                                                                    nameTokens.Add(offName);
                                                                    doneWithCur = true;
                                                                }
                                                                else
                                                                {

                                                                    suffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur));
                                                                    doneWithStreetSuffix = true;
                                                                }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Same green and passage rule for a suffix word that
                                                        // ends the line.
                                                        string offName = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur);
                                                        string offNameGreen = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("green");
                                                        string offNamePassage = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("passage");
                                                        if (String.Compare(offName, offNameGreen, true) == 0)
                                                        {
                                                            nameTokens.Add(offName);
                                                            doneWithCur = true;
                                                        }
                                                        else
                                                            if (String.Compare(offName, offNamePassage, true) == 0)
                                                            {
                                                                nameTokens.Add(offName);
                                                                doneWithCur = true;
                                                            }
                                                            else
                                                            {

                                                                suffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur));
                                                                doneWithStreetSuffix = true;
                                                            }

                                                    }
                                                }
                                                else
                                                {
                                                    // With no name words yet, the suffix word starts the
                                                    // name, using the same SAINT, LA and VIA rules as
                                                    // the main suffix branch.
                                                    string offName = StreetSuffixUtils.getStreetSuffixOfficialName(cur);
                                                    if (String.Compare(cur, "ST", true) == 0)
                                                        nameTokens.Add("SAINT");
                                                    else if (String.Compare(cur, "LA", true) == 0)
                                                    {
                                                        nameTokens.Add(cur);
                                                    }
                                                    else
                                                        if (String.Compare(cur, "VIA", true) == 0)
                                                        {
                                                            nameTokens.Add(cur);
                                                        }
                                                        else
                                                        {
                                                            nameTokens.Add(offName);
                                                        }
                                                }

                                                doneWithCur = true;
                                            }
                                            else if (DirectionalUtils.isDirectional(cur))
                                            {
                                                // Directional while no suffix is settled. As the
                                                // last token it becomes the post-directional, unless
                                                // there are no name words or the last name word is
                                                // itself a suffix word; in either of those cases it
                                                // stays in the name.
                                                if (!hasNext)
                                                {
                                                    if (nameTokens.Count == 0)
                                                    {
                                                        // needed for cases where a streetname starts with an directional abbreviation 
                                                        // but the directional gets lumped in with the pretype
                                                        nameTokens.Add(cur);
                                                    }
                                                    else
                                                    {
                                                        string type = (string)nameTokens[nameTokens.Count - 1];
                                                        if (StreetSuffixUtils.isStreetSuffix(type))
                                                        {
                                                            nameTokens.Add(cur);
                                                        }
                                                        else
                                                        {
                                                            postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(cur));

                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Not the last token and no name words yet: the
                                                    // directional is kept as a name word only when a
                                                    // suffix follows. When none follows, the token is
                                                    // marked done without being stored anywhere.
                                                    if (nameTokens.Count == 0)
                                                    {
                                                        if (StreetSuffixUtils.isStreetSuffix(next))
                                                        {
                                                            if (preTypeMatcher.HasMatchStartingAt(i + 1, toks))
                                                            {
                                                                if (hasNextNext)
                                                                {
                                                                    if (DirectionalUtils.isDirectional(nextNext))
                                                                    {
                                                                        nameTokens.Add(cur);
                                                                    }
                                                                    else
                                                                    {
                                                                        nameTokens.Add(cur);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    nameTokens.Add(cur);
                                                                }

                                                            }
                                                            else
                                                            {
                                                                nameTokens.Add(cur);

                                                            }


                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With name words, a directional right after a
                                                        // directional name word is the post-directional.
                                                        // After a pre-type match starting one token back, it
                                                        // stays in the name. Otherwise the outcome depends
                                                        // on the suffix that starts at the next token.
                                                        string prev = (string)nameTokens[nameTokens.Count - 1];
                                                        if (!String.IsNullOrEmpty(prev) && DirectionalUtils.isDirectional(prev))
                                                        {
                                                            postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(cur));
                                                            doneWithStreetSuffix = true;
                                                        }
                                                        else
                                                            if (preTypeMatcher.HasMatchStartingAt(i - 1, toks))
                                                            {
                                                                // stays in the name as a required part
                                                                nameTokens.Add(cur);
                                                            }
                                                            else
                                                            {
                                                                if (StreetSuffixUtils.HasStreetSuffix(i + 1, toks))
                                                                {
                                                                    string suf = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(i + 1, toks);
                                                                    // Only a following TRL with more tokens after it
                                                                    // turns this directional into the post-directional;
                                                                    // a TRL at the end, or any other suffix, keeps it in
                                                                    // the name. Example: with 5 tokens, a TRL at index 3
                                                                    // is below 4, so the directional becomes the
                                                                    // post-directional.
                                                                    if (String.Compare(suf, "TRL", true) == 0)
                                                                    {
                                                                        int index = StreetSuffixUtils.GetStreetSuffixIndex(i + 1, toks);
                                                                        if (index < toks.Length - 1)
                                                                        {
                                                                            //if there is not another TRL after this and more to the string.
                                                                            postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(cur));
                                                                            doneWithStreetSuffix = true;
                                                                        }
                                                                        else
                                                                        {
                                                                            // If this is the ending TRL then also keep it in the name
                                                                            nameTokens.Add(cur);
                                                                        }

                                                                    }
                                                                    else
                                                                    {
                                                                        //Keep it in the name
                                                                        nameTokens.Add(cur);
                                                                    }


                                                                }
                                                                else
                                                                {

                                                                    // No suffix follows, so the directional is the
                                                                    // post-directional, and suffix handling is marked
                                                                    // settled.
                                                                    postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(cur));
                                                                    doneWithStreetSuffix = true;
                                                                }

                                                            }
                                                    }
                                                }

                                                doneWithCur = true;
                                            }
                                            else
                                            {
                                                // Other words while no suffix is settled. The first
                                                // name word may be a common name substitution, whose
                                                // extra tokens are then skipped.
                                                if (nameTokens.Count == 0)
                                                {
                                                    if (commonNameSubstitutionMatcher.HasMatchStartingAt(i, toks))
                                                    {
                                                        MultiTokenMatchedComponent match = (MultiTokenMatchedComponent)commonNameSubstitutionMatcher.GetLongestMatchWithName(i, toks);

                                                        nameTokens.Add(match.OfficialFullName);
                                                        if (match.NumberOfMatchTokens > 1)
                                                        {
                                                            i += (match.NumberOfMatchTokens - 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        nameTokens.Add(cur);
                                                    }
                                                }
                                                else if (StreetSuffixUtils.isStreetSuffix(cur))
                                                {
                                                    // Starts a fresh suffix list holding only this
                                                    // word's abbreviation, discarding any earlier suffix
                                                    // entries.
                                                    suffixTokens = new ArrayList();
                                                    suffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur));

                                                    doneWithStreetSuffix = true;

                                                }
                                                else if (DirectionalUtils.isDirectional(cur))
                                                {
                                                    postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(cur));
                                                    doneWithStreetSuffix = true;
                                                }
                                                else if (postQualifierMatcher.HasMatchStartingAt(i, toks))
                                                {

                                                    // Post-qualifiers are stored by their official
                                                    // abbreviation, and their extra tokens are skipped.
                                                    MultiTokenMatchedComponent postMatch = (MultiTokenMatchedComponent)postQualifierMatcher.GetLongestMatchWithName(i, toks);
                                                    postQualifierTokens.Add(postMatch.OfficialAbbreviation);

                                                    if (postMatch.NumberOfMatchTokens > 1)
                                                    {
                                                        i += (postMatch.NumberOfMatchTokens - 1);
                                                    }
                                                    doneWithCur = true;

                                                }
                                                else
                                                    if (i == toks.Length - 1)
                                                    {
                                                        // A remaining word becomes a name word. A leading
                                                        // dash is removed when the word has more than just
                                                        // the dash; the last-token branch and the other
                                                        // branch apply the same rule.
                                                        if (!cur.StartsWith("-"))
                                                        {
                                                            nameTokens.Add(cur);
                                                        }
                                                        else
                                                        {
                                                            if (cur.Length > 1)
                                                            {
                                                                string itemWithoutLeadingDash = cur.Substring(1);
                                                                nameTokens.Add(itemWithoutLeadingDash.Trim());
                                                            }
                                                            else
                                                            {
                                                                nameTokens.Add(cur);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (!cur.StartsWith("-"))
                                                        {
                                                            nameTokens.Add(cur);
                                                        }
                                                        else
                                                        {
                                                            if (cur.Length > 1)
                                                            {
                                                                string itemWithoutLeadingDash = cur.Substring(1);
                                                                nameTokens.Add(itemWithoutLeadingDash.Trim());
                                                            }
                                                            else
                                                            {
                                                                nameTokens.Add(cur);
                                                            }
                                                        }
                                                    }


                                            }
                                        }
                                        else if (!doneWithCur)
                                        {
                                            //Found the last suffix, so add in all future tokens as name tokens

                                            if (StreetSuffixUtils.isStreetSuffix(cur))
                                            {

                                                // A second suffix word demotes the first. The
                                                // earlier suffix abbreviation is turned back into
                                                // its official name and added to the name, and the
                                                // suffix list is rebuilt holding only the new word's
                                                // abbreviation.
                                                if (suffixTokens.Count > 0)
                                                {
                                                    string offName = StreetSuffixUtils.getStreetSuffixOfficialName((string)suffixTokens[0]);
                                                    nameTokens.Add(offName);
                                                    suffixTokens = new ArrayList();
                                                    suffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur));
                                                }
                                                else
                                                {
                                                    string offName = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur);

                                                    // A first suffix reaching this point becomes the
                                                    // suffix, except a TRL word with tokens after it,
                                                    // which is kept raw in the name.
                                                    if (String.Compare(offName, "TRL", true) == 0)
                                                    {
                                                        if (hasNext)
                                                        {
                                                            nameTokens.Add(cur);
                                                        }
                                                        else
                                                        {
                                                            suffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        suffixTokens.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(cur));
                                                    }

                                                }
                                                doneWithStreetSuffix = true;

                                            }
                                            else if (DirectionalUtils.isDirectional(cur))
                                            {
                                                // A second directional demotes the first in the same
                                                // way. The stored post-directional is looked up, its
                                                // PrimaryName joins the name, and the new word is
                                                // stored raw, without abbreviation.
                                                if (postDirectionalTokens.Count > 0)
                                                {
                                                    string offName = (string)postDirectionalTokens[0];
                                                    string offAbbrName = DirectionalUtils.getDirectionalFromstringOrNull(offName).PrimaryName;

                                                    nameTokens.Add(offAbbrName);
                                                    postDirectionalTokens = new ArrayList();
                                                    postDirectionalTokens.Add(cur);

                                                }
                                                else
                                                {
                                                    postDirectionalTokens.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(cur));

                                                }

                                                doneWithCur = true;
                                            }
                                            else if (!doneWithCur)
                                            {
                                                // Any other word after the suffix joins the name,
                                                // with one leading dash removed.
                                                if (cur.StartsWith("-"))
                                                {
                                                    cur = cur.Substring(1);
                                                }
                                                nameTokens.Add(cur);
                                            }



                                        }

                                    }


                                }
                            }
                        }

                    }

                    // Assembly: each component list is joined with single spaces, skipping null or
                    // empty entries, and trimmed. The name list has its own joining rules below.
                    for (int i = 0; i < preTypeTokens.Count; i++)
                    {
                        string preTypeToken = (string)preTypeTokens[i];
                        if (!String.IsNullOrEmpty(preTypeToken))
                        {
                            if (!String.IsNullOrEmpty(preType))
                            {
                                preType += " ";
                            }
                            preType += preTypeToken;
                        }
                    }

                    preType = preType.Trim();

                    for (int i = 0; i < preQualifierTokens.Count; i++)
                    {
                        string preQualifierToken = (string)preQualifierTokens[i];
                        if (!String.IsNullOrEmpty(preQualifierToken))
                        {
                            if (!String.IsNullOrEmpty(preQualifier))
                            {
                                preQualifier += " ";
                            }
                            preQualifier += preQualifierToken;
                        }
                    }

                    preQualifier = preQualifier.Trim();

                    for (int i = 0; i < preArticleTokens.Count; i++)
                    {
                        string preArticleToken = (string)preArticleTokens[i];
                        if (!String.IsNullOrEmpty(preArticleToken))
                        {
                            if (!String.IsNullOrEmpty(preArticle))
                            {
                                preArticle += " ";
                            }
                            preArticle += preArticleToken;
                        }
                    }

                    preArticle = preArticle.Trim();

                    // The name tokens are joined into the street name, which is built in
                    // streetName. After a one-character first piece, the next token
                    // is joined without a space, so "N" followed by "MAIN" gives "NMAIN". Leading
                    // dashes are dropped when joining.
                    for (int i = 0; i < nameTokens.Count; i++)
                    {
                        string nameToken = (string)nameTokens[i];

                        if (!String.IsNullOrEmpty(nameToken))
                        {
                            string toAdd = "";
                            if (!String.IsNullOrEmpty(streetName))
                            {
                                if (nameToken.StartsWith("-"))
                                {
                                    if (streetName.Length == 1)
                                    {
                                        toAdd = nameToken.Substring(1).Trim();
                                    }
                                    else
                                    {
                                        toAdd = " " + nameToken.Substring(1).Trim();
                                    }
                                }
                                else
                                    if (streetName.Length == 1)
                                    {
                                        toAdd = nameToken.Trim();
                                    }
                                    else if (NumberUtils.IsNumberWords(streetName))
                                    {
                                        if (NumberUtils.IsNumberWords(nameToken))
                                        {
                                            toAdd = nameToken.Trim();
                                        }
                                        else
                                        {
                                            toAdd = " " + nameToken.Trim();
                                        }
                                    }
                                    else
                                    {
                                        toAdd = " " + nameToken.Trim();
                                    }
                            }
                            else
                            {
                                if (nameToken.StartsWith("-"))
                                {
                                    toAdd = nameToken.Substring(1).Trim();
                                }
                                else
                                    toAdd = nameToken;
                            }

                            streetName += toAdd;

                        }
                    }

                    streetName = streetName.Trim();

                    for (int i = 0; i < suffixTokens.Count; i++)
                    {
                        string suffixToken = (string)suffixTokens[i];
                        if (!String.IsNullOrEmpty(suffixToken))
                        {
                            if (!String.IsNullOrEmpty(suffix))
                            {
                                suffix += " ";
                            }
                            suffix += suffixToken;
                        }
                    }

                    suffix = suffix.Trim();

                    for (int i = 0; i < postDirectionalTokens.Count; i++)
                    {
                        string postDirectionalToken = (string)postDirectionalTokens[i];
                        if (!String.IsNullOrEmpty(postDirectionalToken))
                        {
                            if (!String.IsNullOrEmpty(postDirectional))
                            {
                                postDirectional += " ";
                            }
                            postDirectional += postDirectionalToken;
                        }
                    }

                    postDirectional = postDirectional.Trim();

                    for (int i = 0; i < postQualifierTokens.Count; i++)
                    {
                        string postQualifierToken = (string)postQualifierTokens[i];
                        if (!String.IsNullOrEmpty(postQualifierToken))
                        {
                            if (!String.IsNullOrEmpty(postQualifier))
                            {
                                postQualifier += " ";
                            }
                            postQualifier += postQualifierToken;
                        }
                    }

                    postQualifier = postQualifier.Trim();


                    // Street components are written only here, after the whole scan; the route and
                    // post-office-box fields were already set by the earlier stages.
                    add.PreType = preType;
                    add.PreQualifier = preQualifier;
                    add.PreArticle = preArticle;
                    add.StreetName = streetName;
                    add.Suffix = suffix;
                    add.PostDirectional = postDirectional;
                    add.PostQualifier = postQualifier;
                }

            }
            catch (Exception e)
            {
                // The wrapper keeps the original exception as InnerException. TimeTaken is not
                // written on this path.
                throw new Exception("Exception in ParseStreetAddress: " + e.Message, e);
            }

            DateTime dtb = DateTime.Now;
            // Elapsed wall-clock time between the two DateTime.Now readings, so a system clock
            // change during the call shows up in the value.
            add.TimeTaken = dtb.Subtract(dta);
        }

        
    }
}
