/*
 * Breaks a free-form street line into house number, fractional part, pre-directional, street name,
 * suffix, post-directional, unit type and unit number, tidies city, ZIP and state, and returns
 * everything in a new StreetAddress. The street line is cleaned, upper-cased and split on spaces.
 * Highway contract route, star route, rural route and post office box matchers then each get a
 * chance to claim a span of tokens, and an accepted span is cut out before the next matcher runs.
 * The leftover tokens go through one left-to-right pass in which boolean flags track which part is
 * being filled and each token is appended to one of eight ArrayList accumulators. Those lists are
 * then joined into strings and copied onto the result, and city, ZIP and state are handled on
 * their own.
 */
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

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations
{
	/// <summary>
	/// Concrete parser on top of AbstractTokenBasedAddressParser with no instance fields of its
	/// own: every list, flag and matcher that NormalizeAddress uses is local to a single call, so
	/// one instance can be reused across calls.
	/// </summary>
	public class TokenBasedAddressParser_V_02_30 : AbstractTokenBasedAddressParser	
	{

		/// <summary>
		/// The only per-instance setting is the Version value inherited from the base class, fixed
		/// at 2.3 for this parser.
		/// </summary>
		public TokenBasedAddressParser_V_02_30()
		{
			Version = 2.3;
		}

		/// <summary>
		/// Any of the four inputs may be null or empty. An empty street line skips the parsing
		/// entirely, and an empty city, ZIP or state leaves that result field as the StreetAddress
		/// constructor set it. The method either returns the new object or throws the wrapped
		/// exception built in the catch at the end.
		/// </summary>
		public override StreetAddress NormalizeAddress(string streetAddress, string city, string state, string zip)
		{
			// Declared before the try so it can be returned after it. Fields that none of the
			// steps below reach keep their constructor values; NonParsedOriginalStreetAddress is
			// dereferenced on the next line, so it must be non-null after construction.
			StreetAddress normalizedAddress = new StreetAddress();

			// Every step runs inside this try, including the cleanup of the street line and the
			// city, ZIP and state handling, so any failure reaches the single catch at the end.
			try
			{
                // The raw input is recorded before any cleaning, and it is recorded even when it
                // is null or empty.
                normalizedAddress.NonParsedOriginalStreetAddress.NonParsedStreetAddress = streetAddress;

                // All street-line parsing is under this guard. With null or empty input, none of
                // the street fields (Number, StreetName, Suffix and so on) are assigned here, and
                // only city, ZIP and state are processed.
                if (!string.IsNullOrEmpty(streetAddress))
                {
                    // Built once per call from the state value. The token loop uses it to find
                    // name pre-qualifiers that start at a given index and may span several tokens.
                    NamePreQualifierMatcher namePreQualifierMatcher = new NamePreQualifierMatcher(true, state);

                    // These hold the final joined strings for each part and are filled only after
                    // the token loop. A part that found nothing stays empty, and that empty string
                    // is still copied onto the result.
                    string number = "";
                    string numberFractional = "";
                    string preDirectional = "";
                    string streetname = "";
                    string postDirectional = "";
                    // lastWord collects the joined street suffix and ends up in the Suffix field.
                    string lastWord = "";
                    string suiteType = "";
                    string suiteNumber = "";

                    // There is one accumulator per address part, and the token loop only appends
                    // to them. A few branches swap a value out by replacing pSuffix or
                    // pPostDirectional with a fresh list.
                    ArrayList pnumber = new ArrayList();
                    ArrayList pNumberFractional = new ArrayList();
                    ArrayList pPreDirectional = new ArrayList();
                    ArrayList pStreetname = new ArrayList();
                    ArrayList pSuffix = new ArrayList();
                    ArrayList pPostDirectional = new ArrayList();
                    ArrayList pSuiteType = new ArrayList();
                    ArrayList pSuiteNumber = new ArrayList();

                    // beginningOfStreetnamecomplete turns true when the house-number section is
                    // over and never returns to false. streetnameComplete turns true once the
                    // first street-name token has been handled, after which tokens are read as
                    // suffix, directional or unit material.
                    bool beginningOfStreetnamecomplete = false;
                    bool streetnameComplete = false;
                    // suiteComplete is cleared at the top of every pass and set when a branch has
                    // fully used up the current token. suiteTypeComplete persists across passes
                    // and blocks a second unit type. It is set only alongside
                    // streetSuffixOrDirectionalOrSuiteFinished or after it, so it implies that
                    // flag.
                    bool suiteComplete = false;
                    bool suiteTypeComplete = false;
                    // This flag turns true once a suffix, a post-directional or a unit type has
                    // been taken. It moves the loop into the last branch, where further words
                    // become a replacement suffix, a directional, or unit type and number.
                    bool streetSuffixOrDirectionalOrSuiteFinished = false;

                    //replace with spaces
                    streetAddress = streetAddress.Replace(",", " ");
                    // Commas and asterisks become spaces, so they split tokens instead of sticking
                    // to them.
                    streetAddress = streetAddress.Replace("*", " ");

                    // A hyphen gets a space before it but not after it, so "12-B" becomes the
                    // tokens "12" and "-B". The leading hyphen later marks a token as a
                    // continuation: a fractional part, a piece of a unit number, or a name part
                    // glued to the word before it.
                    streetAddress = streetAddress.Replace("-", " -");

                    // Periods and double quotes disappear. "#" is padded on both sides so it
                    // stands as its own token; for example, "APT#4" becomes "APT # 4".
                    streetAddress = streetAddress.Replace(".", " ");
                    streetAddress = streetAddress.Replace("\"", " ");
                    streetAddress = streetAddress.Replace("#", " # ");

                    // The replacements above can leave runs of spaces. Each Replace pass shortens
                    // every run, so the loop repeats until none remain. Traced example: "123 N.
                    // Main St., Apt #4" becomes "123 N  Main St   Apt  # 4" after the replacements
                    // and "123 N Main St Apt # 4" after the loop.
                    if (streetAddress.Contains("  "))
                    {
                        while (streetAddress.Contains("  "))
                        {
                            streetAddress = streetAddress.Replace("  ", " ");
                        }
                    }
                    // Trimming and upper-casing happen after the space collapse and before the
                    // ordinal fixes, so those fixes only need to match upper-case text.
                    streetAddress = streetAddress.Trim();
                    streetAddress = streetAddress.ToUpper();

                    //2ND, 1ST, etc
                    if (streetAddress.Contains("1 ST "))
                    {
                        // This rejoins an ordinal that a space split apart. Replace rejoins every
                        // occurrence, e.g. "21 ST AVE" becomes "21ST AVE". The pattern needs a
                        // trailing space, so a split ordinal at the very end of the line is left
                        // as two tokens.
                        streetAddress = streetAddress.Replace("1 ST ", "1ST ");
                    }

                    if (streetAddress.Contains("3 RD "))
                    {
                        streetAddress = streetAddress.Replace("3 RD ", "3RD ");
                    }

                    if (streetAddress.Contains("2 ND "))
                    {
                        streetAddress = streetAddress.Replace("2 ND ", "2ND ");
                    }

                    // Unlike the three fixed ordinals, " TH " is rejoined only when the character
                    // before its first occurrence is a digit: "5 TH AVE" becomes "5TH AVE". Once
                    // that first occurrence qualifies, Replace rejoins every occurrence. The
                    // IndexOf >= 1 test keeps the one-character look-back inside the string.
                    if (streetAddress.Contains(" TH ")&& streetAddress.IndexOf(" TH ")>=1)
                    {
                        char cBeforeTH = streetAddress[streetAddress.IndexOf(" TH ") - 1];
                        if (char.IsDigit(cBeforeTH))
                        {
                            streetAddress = streetAddress.Replace(" TH ", "TH ");
                        }
                    }
                    // Because of the collapse and the trim, the split yields no empty tokens, with
                    // one exception: a line made only of separator characters becomes a single
                    // empty token, which the token loop skips.
                    string[] arrStreetAddress = streetAddress.Split(' ');

                    //HIGHWAY CONTRACT ROUTE ------------------
                    string[] tempArrStreetAddress1 = arrStreetAddress;
                    // Each special-route block starts from the current token array and builds new
                    // arrays rather than changing it. Only an accepted match is written back to
                    // arrStreetAddress, so a rejected match leaves its words for the next matcher
                    // and for the token loop.
                    HighwayContractRoute highwayContractRoute = HighwayContractRouteMatcher.GetHighwayContractRouteWithNumber(tempArrStreetAddress1);

                    // A non-null result means the matcher claimed a span. Route data is also
                    // written into the post office box fields: the route's official abbreviation,
                    // plus its number when it has one, goes into PostOfficeBoxType.
                    if (highwayContractRoute != null)
                    {
                        normalizedAddress.HasHighwayContractRoute = true;
                        normalizedAddress.HighwayContractRouteType = highwayContractRoute.OfficialAbbreviation;
                        normalizedAddress.HighwayContractRouteNumber = highwayContractRoute.HighwayContractRouteNumber;

                        normalizedAddress.PostOfficeBoxType = normalizedAddress.HighwayContractRouteType;

                        if (highwayContractRoute.HasHighwayContractRouteNumber == true)
                        {
                            // The Trim removes the trailing space that an empty route number would
                            // otherwise leave after the concatenation.
                            normalizedAddress.PostOfficeBoxType = normalizedAddress.PostOfficeBoxType + " " + normalizedAddress.HighwayContractRouteNumber;
                            normalizedAddress.PostOfficeBoxType = normalizedAddress.PostOfficeBoxType.Trim();
                        }

                        // This cuts the matched span out of the tokens. For the new array to be
                        // filled exactly, NumberOfTokens must equal the width of
                        // SourceStartPosition..SourceEndPosition. Example: a match at positions 0
                        // to 1 (2 tokens) in a 5-token array leaves a 3-element array holding the
                        // old positions 2, 3 and 4, in order.
                        string[] tempArrStreetAddress = new string[tempArrStreetAddress1.Length - highwayContractRoute.NumberOfTokens];
                        int j = 0;

                        for (int i = 0; i < tempArrStreetAddress1.Length; i++)
                        {
                            // Only positions outside the inclusive match range are copied, and
                            // their original order is kept.
                            if (i < highwayContractRoute.SourceStartPosition || i > highwayContractRoute.SourceEndPosition)
                            {
                                tempArrStreetAddress[j] = tempArrStreetAddress1[i];
                                j++;
                            }
                        }
                        tempArrStreetAddress1 = tempArrStreetAddress;

                        //set highway contract route box number
                        HighwayContractRouteBox highwayContractRouteBox = HighwayContractRouteBoxMatcher.GetHighwayContractRouteBoxWithNumber(tempArrStreetAddress1);

                        // The box matcher runs on the tokens left after the route span has been
                        // removed, so its positions refer to that shorter array. Its type, plus
                        // its number when present, goes into PostOfficeBoxNumber rather than
                        // PostOfficeBoxType, and this value is not trimmed.
                        if (highwayContractRouteBox != null)
                        {
                            normalizedAddress.HasHighwayContractRouteBox = true;
                            normalizedAddress.HighwayContractRouteBoxType = highwayContractRouteBox.OfficialAbbreviation;
                            normalizedAddress.HighwayContractRouteBoxNumber = highwayContractRouteBox.HighwayContractRouteBoxNumber;
                            normalizedAddress.PostOfficeBoxNumber = normalizedAddress.HighwayContractRouteBoxType;

                            if (highwayContractRouteBox.HasHighwayContractRouteBoxNumber == true)
                            {
                                normalizedAddress.PostOfficeBoxNumber = normalizedAddress.PostOfficeBoxNumber + " " + normalizedAddress.HighwayContractRouteBoxNumber;
                            }
                            // This is the same cut as for the route, applied to the already
                            // shortened array.
                            string[] tempArrStreetAddress2 = new string[tempArrStreetAddress1.Length - highwayContractRouteBox.NumberOfTokens];
                            int l = 0;

                            for (int i = 0; i < tempArrStreetAddress1.Length; i++)
                            {
                                if (i < highwayContractRouteBox.SourceStartPosition || i > highwayContractRouteBox.SourceEndPosition)
                                {
                                    tempArrStreetAddress2[l] = tempArrStreetAddress1[i];
                                    l++;
                                }
                            }
                            tempArrStreetAddress1 = tempArrStreetAddress2;
                        }
                        // The shortened tokens are kept only when the result object reports a
                        // route number or a route box number. Otherwise the route fields and
                        // PostOfficeBoxType are blanked, and arrStreetAddress stays as it was
                        // before this block.
                        if (normalizedAddress.HasHighwayContractRouteNumber == true || normalizedAddress.HasHighwayContractRouteBoxNumber == true)
                        {
                            arrStreetAddress = tempArrStreetAddress1;
                        }
                        else
                        {
                            normalizedAddress.HasHighwayContractRoute = false;
                            normalizedAddress.HasHighwayContractRouteBox = false;
                            normalizedAddress.HighwayContractRouteType = "";
                            normalizedAddress.HighwayContractRouteNumber = "";
                            normalizedAddress.HighwayContractRouteBoxType = "";
                            normalizedAddress.HighwayContractRouteBoxNumber = "";
                            normalizedAddress.PostOfficeBoxType = "";
                            normalizedAddress.PostOfficeBoxType = "";
                        }
                    }

                    //STAR ROUTE ------------------
                    string[] tempArrStreetAddress3 = arrStreetAddress;
                    // Same pattern as the highway contract route, run on whatever tokens that step
                    // left behind, with one extra acceptance rule shown further down.
                    StarRoute starRoute = StarRouteMatcher.GetStarRouteWithNumber(tempArrStreetAddress3);

                    if (starRoute != null)
                    {
                        normalizedAddress.HasStarRoute = true;
                        normalizedAddress.StarRouteType = starRoute.OfficialAbbreviation;
                        normalizedAddress.StarRouteNumber = starRoute.StarRouteNumber;

                        // This overwrites any PostOfficeBoxType written by an accepted highway
                        // contract route.
                        normalizedAddress.PostOfficeBoxType = normalizedAddress.StarRouteType;

                        if (starRoute.HasStarRouteNumber == true)
                        {
                            normalizedAddress.PostOfficeBoxType = normalizedAddress.PostOfficeBoxType + " " + normalizedAddress.StarRouteNumber;
                            normalizedAddress.PostOfficeBoxType = normalizedAddress.PostOfficeBoxType.Trim();
                        }

                        // The star route span is cut out exactly as the highway contract route
                        // span was, with the same requirement that NumberOfTokens match the range
                        // width.
                        string[] tempArrStreetAddress = new string[tempArrStreetAddress3.Length - starRoute.NumberOfTokens];
                        int j = 0;

                        for (int i = 0; i < tempArrStreetAddress3.Length; i++)
                        {
                            if (i < starRoute.SourceStartPosition || i > starRoute.SourceEndPosition)
                            {
                                tempArrStreetAddress[j] = tempArrStreetAddress3[i];
                                j++;
                            }
                        }
                        tempArrStreetAddress3 = tempArrStreetAddress;

                        //set star route box number
                        StarRouteBox starRouteBox = StarRouteBoxMatcher.GetStarRouteBoxWithNumber(tempArrStreetAddress3);

                        // The star route box is looked for only in the tokens left after the star
                        // route span has been removed, and its text goes into PostOfficeBoxNumber.
                        if (starRouteBox != null)
                        {
                            normalizedAddress.HasStarRouteBox = true;
                            normalizedAddress.StarRouteBoxType = starRouteBox.OfficialAbbreviation;
                            normalizedAddress.StarRouteBoxNumber = starRouteBox.StarRouteBoxNumber;
                            normalizedAddress.PostOfficeBoxNumber = normalizedAddress.StarRouteBoxType;

                            if (starRouteBox.HasStarRouteBoxNumber == true)
                            {
                                normalizedAddress.PostOfficeBoxNumber = normalizedAddress.PostOfficeBoxNumber + " " + normalizedAddress.StarRouteBoxNumber;
                            }
                            string[] tempArrStreetAddress2 = new string[tempArrStreetAddress3.Length - starRouteBox.NumberOfTokens];
                            int l = 0;

                            for (int i = 0; i < tempArrStreetAddress3.Length; i++)
                            {
                                if (i < starRouteBox.SourceStartPosition || i > starRouteBox.SourceEndPosition)
                                {
                                    tempArrStreetAddress2[l] = tempArrStreetAddress3[i];
                                    l++;
                                }
                            }
                            tempArrStreetAddress3 = tempArrStreetAddress2;
                        }
                        // Unlike the highway contract route, a star route is accepted only when
                        // its span begins at the first token. A star route pattern found further
                        // along is reset here, and its words remain in arrStreetAddress.
                        if ((normalizedAddress.HasStarRouteNumber == true || normalizedAddress.HasStarRouteBoxNumber == true) && starRoute.SourceStartPosition == 0)
                        {
                            arrStreetAddress = tempArrStreetAddress3;
                        }
                        else
                        {
                            // Rejection blanks the star route fields and PostOfficeBoxType, and
                            // arrStreetAddress keeps the array from before this block.
                            normalizedAddress.HasStarRoute = false;
                            normalizedAddress.HasStarRouteBox = false;
                            normalizedAddress.StarRouteType = "";
                            normalizedAddress.StarRouteNumber = "";
                            normalizedAddress.StarRouteBoxType = "";
                            normalizedAddress.StarRouteBoxNumber = "";
                            normalizedAddress.PostOfficeBoxType = "";
                            normalizedAddress.PostOfficeBoxType = "";
                        }
                    }

                    //RURAL ROUTE ------------------
                    string[] tempArrStreetAddress4 = arrStreetAddress;
                    // This third route check has the same shape as the star route check, including
                    // the rule that the span must begin at position 0. It sees the tokens left
                    // after both earlier checks.
                    RuralRoute ruralRoute = RuralRouteMatcher.GetRuralRouteWithNumber(tempArrStreetAddress4);

                    if (ruralRoute != null)
                    {
                        normalizedAddress.HasRuralRoute = true;
                        normalizedAddress.RuralRouteType = ruralRoute.OfficialAbbreviation;
                        normalizedAddress.RuralRouteNumber = ruralRoute.RuralRouteNumber;

                        // This overwrites any PostOfficeBoxType left by an accepted highway
                        // contract route or star route.
                        normalizedAddress.PostOfficeBoxType = normalizedAddress.RuralRouteType;

                        if (ruralRoute.HasRuralRouteNumber == true)
                        {
                            normalizedAddress.PostOfficeBoxType = normalizedAddress.PostOfficeBoxType + " " + normalizedAddress.RuralRouteNumber;
                            normalizedAddress.PostOfficeBoxType = normalizedAddress.PostOfficeBoxType.Trim();
                        }

                        // The rural route span is removed using the inclusive start and end
                        // positions, exactly as in the two blocks above.
                        string[] tempArrStreetAddress = new string[tempArrStreetAddress4.Length - ruralRoute.NumberOfTokens];
                        int j = 0;

                        for (int i = 0; i < tempArrStreetAddress4.Length; i++)
                        {
                            if (i < ruralRoute.SourceStartPosition || i > ruralRoute.SourceEndPosition)
                            {
                                tempArrStreetAddress[j] = tempArrStreetAddress4[i];
                                j++;
                            }
                        }
                        tempArrStreetAddress4 = tempArrStreetAddress;

                        //set rural route box number
                        RuralRouteBox ruralRouteBox = RuralRouteBoxMatcher.GetRuralRouteBoxWithNumber(tempArrStreetAddress4);

                        // The rural route box is searched for in the shortened array and written
                        // into PostOfficeBoxNumber.
                        if (ruralRouteBox != null)
                        {
                            normalizedAddress.HasRuralRouteBox = true;
                            normalizedAddress.RuralRouteBoxType = ruralRouteBox.OfficialAbbreviation;
                            normalizedAddress.RuralRouteBoxNumber = ruralRouteBox.RuralRouteBoxNumber;
                            normalizedAddress.PostOfficeBoxNumber = normalizedAddress.RuralRouteBoxType;

                            if (ruralRouteBox.HasRuralRouteBoxNumber == true)
                            {
                                normalizedAddress.PostOfficeBoxNumber = normalizedAddress.PostOfficeBoxNumber + " " + normalizedAddress.RuralRouteBoxNumber;
                            }
                            string[] tempArrStreetAddress2 = new string[tempArrStreetAddress4.Length - ruralRouteBox.NumberOfTokens];
                            int l = 0;

                            for (int i = 0; i < tempArrStreetAddress4.Length; i++)
                            {
                                if (i < ruralRouteBox.SourceStartPosition || i > ruralRouteBox.SourceEndPosition)
                                {
                                    tempArrStreetAddress2[l] = tempArrStreetAddress4[i];
                                    l++;
                                }
                            }
                            tempArrStreetAddress4 = tempArrStreetAddress2;
                        }
                        // The cut-down tokens are accepted only with a route or box number and a
                        // span starting at position 0; otherwise the rural route fields are
                        // blanked.
                        if ((normalizedAddress.HasRuralRouteNumber == true || normalizedAddress.HasRuralRouteBoxNumber == true) && ruralRoute.SourceStartPosition == 0)
                        {
                            arrStreetAddress = tempArrStreetAddress4;
                        }
                        else
                        {
                            normalizedAddress.HasRuralRoute = false;
                            normalizedAddress.HasRuralRouteBox = false;
                            normalizedAddress.RuralRouteType = "";
                            normalizedAddress.RuralRouteNumber = "";
                            normalizedAddress.RuralRouteBoxType = "";
                            normalizedAddress.RuralRouteBoxNumber = "";
                            normalizedAddress.PostOfficeBoxType = "";
                            normalizedAddress.PostOfficeBoxType = "";
                        }
                    }

                    //P.O. BOX ------------------
                    PostOfficeBox postOfficeBox = PostOfficeBoxMatcher.GetPostOfficeBoxWithNumber(arrStreetAddress);

                    // The post office box match has no acceptance test. Whenever the matcher
                    // returns a box, its span is removed, and its type and number replace any
                    // PostOfficeBoxType and PostOfficeBoxNumber written by the route checks.
                    if (postOfficeBox != null)
                    {
                        normalizedAddress.HasPostOfficeBox = true;
                        normalizedAddress.PostOfficeBoxType = postOfficeBox.OfficialAbbreviation;
                        normalizedAddress.PostOfficeBoxNumber = postOfficeBox.PostOfficeBoxNumber;

                        // The box span is cut out directly from arrStreetAddress, so the token
                        // loop below never sees the box words.
                        string[] tempArrStreetAddress = new string[arrStreetAddress.Length - postOfficeBox.NumberOfTokens];
                        int j = 0;

                        for (int i = 0; i < arrStreetAddress.Length; i++)
                        {
                            if (i < postOfficeBox.SourceStartPosition || i > postOfficeBox.SourceEndPosition)
                            {
                                tempArrStreetAddress[j] = arrStreetAddress[i];
                                j++;
                            }
                        }
                        arrStreetAddress = tempArrStreetAddress;
                    }

                    //remaining token matching
                    for (int i = 0; i < arrStreetAddress.Length; i++)
                    {
                        // Each pass looks at the current token, one token before it and two after
                        // it; neighbours outside the array read as empty strings. With 7 tokens
                        // and i = 5, hasPrevious and isNotLast are true but isNotNearLast is
                        // false, so post2Word stays empty.
                        bool hasPrevious = i > 0;
                        bool isNotLast = i < arrStreetAddress.Length - 1;
                        bool isNotNearLast = i < arrStreetAddress.Length - 2;

                        // currentWord is a local variable, so stripping a hyphen from it later
                        // does not change the array that other passes read their neighbours from.
                        string currentWord = arrStreetAddress[i];

                        string previousWord = "";

                        string nextWord = "";

                        string post2Word = "";

                        if (hasPrevious)
                        {
                            previousWord = arrStreetAddress[i - 1];
                        }

                        if (isNotLast)
                        {
                            nextWord = arrStreetAddress[i + 1];
                        }

                        if (isNotNearLast)
                        {
                            post2Word = arrStreetAddress[i + 2];
                        }

                        // Null or empty tokens are skipped without touching any flag.
                        if (string.IsNullOrEmpty(currentWord))
                        {
                            continue;
                        }
                        else
                        {


                            // Cleared for every token. From here on, suiteComplete means "this
                            // token has been used up" as much as "unit finished", and every later
                            // branch checks it before claiming the token.
                            suiteComplete = false;

                            // House-number section. It runs until a token cannot be read as part
                            // of the number. That token sets beginningOfStreetnamecomplete without
                            // setting suiteComplete, so it falls through, in the same pass, to the
                            // street-name logic below.
                            if (!beginningOfStreetnamecomplete)
                            {
                                // For the first token, unit words, directionals and ordinal
                                // numbers are recognised before the house-number rules. An ordinal
                                // like "5TH" goes straight into the street name and closes the
                                // name.
                                if (!hasPrevious)
                                {
                                    // A first token found in SYN_UNIT_SET is used up without being
                                    // stored in any list.
                                    if (SecondaryAddressUnitDesignatorUtils.SYN_UNIT_SET.Contains(currentWord))
                                    {
                                        suiteComplete = true;
                                    }
                                    else if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(currentWord))
                                    {
                                        // This is stored as written, not as an official
                                        // abbreviation. With exactly one unit type and no unit
                                        // number yet, the next token is taken as the unit number
                                        // by the branch below.
                                        pSuiteType.Add(currentWord);
                                        suiteComplete = true;
                                    }
                                    else if (DirectionalUtils.isDirectional(currentWord))
                                    {
                                        // A leading directional is stored as written here.
                                        // Directionals found later go through
                                        // getDirectionalOfficialAbbreviation instead.
                                        pPreDirectional.Add(currentWord);
                                        suiteComplete = true;
                                    }
                                    else if (Common.Utils.Numbers.NumberUtils.IsNumberAndNumericAbbreviationSuffix(currentWord))
                                    {
                                        pStreetname.Add(currentWord);
                                        suiteComplete = true;
                                        beginningOfStreetnamecomplete = true;
                                        streetnameComplete = true;
                                    }
                                }


                                // This runs for every number-section token not already used up,
                                // including the first token when none of the first-token tests
                                // matched.
                                if (!suiteComplete)
                                {
                                    // Words in SYN_UNIT_SET are used up here without being stored,
                                    // except "NO", which is compared case-insensitively. Before
                                    // any house number, "NO" is dropped. After a number, it is
                                    // turned into a pre-directional through the directional
                                    // lookup, and the number section ends.
                                    if (SecondaryAddressUnitDesignatorUtils.SYN_UNIT_SET.Contains(currentWord))
                                    {
                                        if (string.Compare(currentWord, "NO", true) == 0)
                                        {
                                            if (pnumber.Count == 0)
                                            {
                                                suiteComplete = true;
                                            }
                                            else
                                            {
                                                // Whatever getDirectionalOfficialAbbreviation
                                                // returns for this word is stored; null or empty
                                                // entries disappear at the join.
                                                pPreDirectional.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentWord));
                                                beginningOfStreetnamecomplete = true;
                                                suiteComplete = true;
                                            }
                                        }
                                        else
                                        {
                                            suiteComplete = true;
                                        }
                                    }
                                    else if ((pSuiteType.Count == 1) && (pSuiteNumber.Count == 0))
                                    {
                                        // Right after a first-token unit type, the next token
                                        // becomes the unit number whatever its form, and the
                                        // number section stays open.
                                        pSuiteNumber.Add(currentWord);
                                    }
                                    else if (currentWord.StartsWith("-"))
                                    {
                                        // A hyphen-led token in the number section carries on the
                                        // house number. For example, after "12" has been taken as
                                        // the number, "-B" adds "B" to NumberFractional, provided
                                        // no unit type is waiting for its number.
                                        currentWord = currentWord.Substring(1);
                                        pNumberFractional.Add(currentWord);
                                    }
                                    else if (pnumber.Count == 0)
                                    {
                                        // The first unhyphenated token becomes the house number
                                        // when it is a number or a fraction. A mixed token that
                                        // begins with a digit is split into number and remainder.
                                        // A mixed token that begins with anything else is kept
                                        // whole as the fractional part. Any other token ends the
                                        // section.
                                        if (Common.Utils.Numbers.NumberUtils.isNumber(currentWord))
                                        {
                                            pnumber.Add(currentWord);
                                        }
                                        else if (Common.Utils.Numbers.NumberUtils.isFraction(currentWord))
                                        {
                                            pnumber.Add(currentWord);
                                        }
                                        else if (Common.Utils.Numbers.NumberUtils.ContainsNumeral(currentWord))
                                        {
                                            if (char.IsDigit(currentWord[0]))
                                            {
                                                // Splits a digit-led mixed token. The int from
                                                // GetLeadingNumerals, turned back into a string,
                                                // becomes the number. The string from
                                                // GetTrailingAfterFirstNonNumerals becomes the
                                                // fractional part after the loop below strips its
                                                // leading characters.
                                                int iLeadingNumeral = Common.Utils.Numbers.NumberUtils.GetLeadingNumerals(currentWord);
                                                string sTrailingNumberal = Common.Utils.Numbers.NumberUtils.GetTrailingAfterFirstNonNumerals(currentWord);
                                                pnumber.Add(iLeadingNumeral.ToString());
                                                if (!string.IsNullOrEmpty(sTrailingNumberal))
                                                {
                                                    // Drops leading characters that are neither letters
                                                    // nor digits, one at a time, until a letter or digit
                                                    // comes first or the string is empty; "/B" becomes
                                                    // "B" and "--" becomes "".
                                                    while (sTrailingNumberal.Length > 0)
                                                    {
                                                        if (char.IsLetterOrDigit(sTrailingNumberal[0]))
                                                        {
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            //remove it
                                                            sTrailingNumberal = sTrailingNumberal.Substring(1);
                                                        }
                                                    }
                                                }
                                                // The remainder is stored even when empty, and the
                                                // join skips it. The section stays open, so a
                                                // following fraction can still be added to the
                                                // fractional part.
                                                pNumberFractional.Add(sTrailingNumberal);
                                            }
                                            else
                                            {
                                                // A token that contains digits but does not start
                                                // with one is used up as the fractional part and
                                                // ends the section. With no number taken, Number
                                                // stays empty.
                                                pNumberFractional.Add(currentWord);
                                                beginningOfStreetnamecomplete = true;
                                                suiteComplete = true;
                                            }
                                        }
                                        else
                                        {
                                            // A first non-numeric token ends the number section
                                            // without being used up, so the street-name logic
                                            // reads it in this same pass, and Number stays empty.
                                            beginningOfStreetnamecomplete = true;
                                        }
                                    }
                                    else if (Common.Utils.Numbers.NumberUtils.isFraction(currentWord, false))
                                    {
                                        // After the number, a token that isFraction accepts with
                                        // its second argument false is added to the fractional
                                        // part and the section stays open.
                                        pNumberFractional.Add(currentWord);
                                    }
                                    else
                                    {
                                        // Any other token after the number ends the section and
                                        // falls through, unused, to the street-name logic in the
                                        // same pass.
                                        beginningOfStreetnamecomplete = true;
                                    }
                                }
                            }

                            // Street-name section. It handles the token that ended the number
                            // section and every later token that no branch has used up.
                            if (beginningOfStreetnamecomplete && !suiteComplete)
                            {
                                //STREET NAME
                                if (namePreQualifierMatcher.HasMatchStartingAt(i, arrStreetAddress))
                                {
                                    // The longest pre-qualifier match is fetched before the code
                                    // checks whether one can still be applied. It is applied only
                                    // while pStreetname is empty. Otherwise the token is handled
                                    // as a suffix or as a plain name word, and the match is
                                    // ignored.
                                    NamePreQualifier namePreQualifier = (NamePreQualifier)namePreQualifierMatcher.GetLongestMatchWithName(i, arrStreetAddress);
                                    if (pStreetname.Count > 0)
                                    {
                                        if (StreetSuffixUtils.isStreetSuffix(currentWord))
                                        {
                                            string offName = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentWord);
                                            if (!string.IsNullOrEmpty(offName))
                                            {
                                                pSuffix.Add(offName);
                                                streetSuffixOrDirectionalOrSuiteFinished = true;
                                            }
                                            else
                                            {
                                                // A suffix with no official abbreviation is treated
                                                // as an error. The outer catch wraps it again, so
                                                // callers see this text behind the "Exception in
                                                // normalizeAddress: " prefix.
                                                throw new Exception("StreetSuffix officialAbbrv is null for: " + currentWord);
                                            }
                                        }
                                        else
                                        {
                                            pStreetname.Add(currentWord);
                                        }
                                    }
                                    else
                                    {
                                        // The pre-qualifier is written as its official
                                        // abbreviation, followed by its Name when it has one. The
                                        // index then jumps past its tokens: with
                                        // NumberOfTokensIncludingName 3 at i = 2, i becomes 4 here
                                        // and the for-loop step moves it to 5.
                                        pStreetname.Add(namePreQualifier.OfficialAbbreviation);
                                        if (!string.IsNullOrEmpty(namePreQualifier.Name))
                                        {
                                            pStreetname.Add(namePreQualifier.Name);
                                        }
                                        //skip its subtokens
                                        i += namePreQualifier.NumberOfTokensIncludingName - 1;

                                        streetnameComplete = true;
                                    }
                                }
                                else if (!streetnameComplete && !suiteComplete)
                                {
                                    //STREET-NAME NORMAL
                                    if (DirectionalUtils.isDirectional(currentWord))
                                    {
                                        // First street-name word. A directional here is either a
                                        // pre-directional or the street name itself, decided by
                                        // looking at the next one or two tokens.
                                        if (isNotLast)
                                        {
                                            if (isNotNearLast)
                                            {
                                                // With two or more tokens after it, the directional
                                                // becomes the street name only when the next token
                                                // is a suffix and the one after it is a unit
                                                // designator that is not a suffix. Every other
                                                // combination makes it a pre-directional.
                                                if ((StreetSuffixUtils.isStreetSuffix(nextWord)) && (StreetSuffixUtils.isStreetSuffix(post2Word)))
                                                {
                                                    pPreDirectional.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentWord));
                                                    beginningOfStreetnamecomplete = true;
                                                }
                                                else if ((StreetSuffixUtils.isStreetSuffix(nextWord)) && (!SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(post2Word)))
                                                {
                                                    pPreDirectional.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentWord));
                                                    beginningOfStreetnamecomplete = true;
                                                }
                                                else if (StreetSuffixUtils.isStreetSuffix(nextWord))
                                                {
                                                    pStreetname.Add(currentWord);
                                                    beginningOfStreetnamecomplete = true;
                                                }
                                                else
                                                {
                                                    pPreDirectional.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentWord));
                                                    beginningOfStreetnamecomplete = true;
                                                }
                                            }
                                            else
                                            {
                                                // With exactly one token after it, the directional
                                                // is the name when that token is a suffix and a
                                                // pre-directional otherwise. A directional that is
                                                // the last token is taken as a pre-directional by
                                                // the branch below.
                                                if (StreetSuffixUtils.isStreetSuffix(nextWord))
                                                {
                                                    pStreetname.Add(currentWord);
                                                    beginningOfStreetnamecomplete = true;
                                                }
                                                else
                                                {
                                                    pPreDirectional.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentWord));
                                                    beginningOfStreetnamecomplete = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            //is last...
                                            pPreDirectional.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentWord));
                                            beginningOfStreetnamecomplete = true;
                                        }
                                    }
                                    else if (StreetSuffixUtils.isStreetSuffix(currentWord))
                                    {
                                        // A suffix word in the first name position goes into the
                                        // name in its official-name form, not into pSuffix.
                                        string sso = StreetSuffixUtils.getStreetSuffixOfficialName(currentWord);
                                        pStreetname.Add(sso);
                                        beginningOfStreetnamecomplete = true;
                                    }
                                    else
                                    {
                                        pStreetname.Add(currentWord);
                                        beginningOfStreetnamecomplete = true;
                                    }
                                    // This flag is set even when the token became a
                                    // pre-directional and pStreetname is still empty. The
                                    // following branches check pStreetname.Count and put the next
                                    // word into the name in that case.
                                    streetnameComplete = true;
                                }
                                else
                                {
                                    //after the streetname is complete
                                    //STREET SUFFIX OR UNITTYPE OR UNITNUMBER OR DIRECTIONAL
                                    if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(currentWord))
                                    {
                                        // A unit designator becomes the unit type only after a
                                        // suffix, directional or unit has been finished and no
                                        // unit type exists yet; otherwise it falls through to the
                                        // checks below. "NO", compared case-insensitively, is read
                                        // as a post-directional instead when it is the last token
                                        // or is followed by another unit designator.
                                        if (string.Compare(currentWord, "NO", true) == 0)
                                        {
                                            if (!isNotLast)
                                            {
                                                pPostDirectional.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentWord));
                                                streetSuffixOrDirectionalOrSuiteFinished = true;
                                                suiteComplete = true;
                                            }
                                            else if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(nextWord))
                                            {
                                                pPostDirectional.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentWord));
                                                streetSuffixOrDirectionalOrSuiteFinished = true;
                                                suiteComplete = true;
                                            }
                                            else
                                            {
                                                if (streetSuffixOrDirectionalOrSuiteFinished)
                                                {
                                                    if (!suiteTypeComplete)
                                                    {
                                                        pSuiteType.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentWord));
                                                        beginningOfStreetnamecomplete = true;
                                                        streetnameComplete = true;
                                                        streetSuffixOrDirectionalOrSuiteFinished = true;
                                                        suiteTypeComplete = true;
                                                        suiteComplete = true;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // This is the ordinary rule for unit designators other
                                            // than "NO". Taking one closes the token by setting
                                            // suiteComplete together with the unit-type flags.
                                            if (streetSuffixOrDirectionalOrSuiteFinished)
                                            {
                                                if (!suiteTypeComplete)
                                                {
                                                    pSuiteType.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentWord));
                                                    beginningOfStreetnamecomplete = true;
                                                    streetnameComplete = true;
                                                    streetSuffixOrDirectionalOrSuiteFinished = true;
                                                    suiteTypeComplete = true;
                                                    suiteComplete = true;
                                                }
                                            }
                                        }
                                    }

                                    // This branch covers words seen before any suffix,
                                    // post-directional or unit has been finished, that is, words
                                    // still inside the street name.
                                    if (!streetSuffixOrDirectionalOrSuiteFinished && !suiteComplete)
                                    {
                                        // With name words already taken, a suffix word ends the
                                        // name. The exception is when the next position starts
                                        // another suffix whose official abbreviation is not a unit
                                        // designator: then the current word joins the name in
                                        // official-name form, and the next word is weighed on the
                                        // next pass. With no name words yet, a suffix word becomes
                                        // name material.
                                        if (StreetSuffixUtils.isStreetSuffix(currentWord))
                                        {
                                            if (pStreetname.Count != 0)
                                            {
                                                if (isNotLast)
                                                {
                                                    // HasStreetSuffix and the index-based
                                                    // getStreetSuffixOfficialAbbreviation look ahead
                                                    // from position i + 1 in the token array, not just
                                                    // at nextWord.
                                                    if (StreetSuffixUtils.HasStreetSuffix(i + 1, arrStreetAddress))
                                                    {
                                                        string doOffName = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(i + 1, arrStreetAddress);
                                                        if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(doOffName))
                                                        {
                                                            pSuffix.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentWord));
                                                            streetSuffixOrDirectionalOrSuiteFinished = true;
                                                        }
                                                        else
                                                        {
                                                            pStreetname.Add(StreetSuffixUtils.getStreetSuffixOfficialName(currentWord));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        pSuffix.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentWord));
                                                        streetSuffixOrDirectionalOrSuiteFinished = true;
                                                    }
                                                }
                                                else
                                                {
                                                    pSuffix.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentWord));
                                                    streetSuffixOrDirectionalOrSuiteFinished = true;
                                                }
                                            }
                                            else
                                            {
                                                pStreetname.Add(StreetSuffixUtils.getStreetSuffixOfficialName(currentWord));
                                            }
                                            streetnameComplete = true;
                                            beginningOfStreetnamecomplete = true;
                                        }
                                        else if (DirectionalUtils.isDirectional(currentWord))
                                        {
                                            // A directional with an empty name becomes the name,
                                            // which covers a street named after a compass word
                                            // that follows a pre-directional.
                                            if (pStreetname.Count == 0)
                                            {
                                                pStreetname.Add(currentWord);
                                            }
                                            else
                                            {
                                                // A directional right after a directional name word
                                                // becomes the post-directional. It stays in the name
                                                // if the previous token was a suffix or a suffix
                                                // follows it. Otherwise it is a post-directional.
                                                string prevToken = (string)pStreetname[pStreetname.Count - 1];
                                                if (!string.IsNullOrEmpty(prevToken) && DirectionalUtils.isDirectional(prevToken))
                                                {
                                                    pPostDirectional.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentWord));
                                                    streetSuffixOrDirectionalOrSuiteFinished = true;
                                                }
                                                else if (StreetSuffixUtils.isStreetSuffix(previousWord))
                                                {
                                                    pStreetname.Add(currentWord);
                                                }
                                                else if (StreetSuffixUtils.HasStreetSuffix(i + 1, arrStreetAddress))
                                                {
                                                    pStreetname.Add(currentWord);
                                                }
                                                else
                                                {
                                                    pPostDirectional.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentWord));
                                                    streetSuffixOrDirectionalOrSuiteFinished = true;
                                                }
                                            }
                                            streetnameComplete = true;
                                            beginningOfStreetnamecomplete = true;
                                        }
                                        else if (pStreetname.Count == 0)
                                        {
                                            // Any other word with an empty name starts the name.
                                            pStreetname.Add(currentWord);
                                        }
                                        else if (StreetSuffixUtils.isStreetSuffix(currentWord))
                                        {
                                            pSuffix = new ArrayList();
                                            pSuffix.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentWord));
                                            streetSuffixOrDirectionalOrSuiteFinished = true;
                                            streetnameComplete = true;
                                            beginningOfStreetnamecomplete = true;
                                        }
                                        else if (DirectionalUtils.isDirectional(currentWord))
                                        {
                                            pPostDirectional.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentWord));
                                            streetSuffixOrDirectionalOrSuiteFinished = true;
                                            streetnameComplete = true;
                                            beginningOfStreetnamecomplete = true;
                                        }
                                        else if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(currentWord))
                                        {
                                            // A unit designator while the name is still open
                                            // starts the unit directly and closes the name. It
                                            // needs no suiteTypeComplete check, because that flag
                                            // cannot be true while
                                            // streetSuffixOrDirectionalOrSuiteFinished is false.
                                            pSuiteType.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentWord));
                                            streetSuffixOrDirectionalOrSuiteFinished = true;
                                            suiteTypeComplete = true;
                                            streetnameComplete = true;
                                            beginningOfStreetnamecomplete = true;
                                        }
                                        else if (i == arrStreetAddress.Length - 1)
                                        {
                                            //on the last word
                                            if (pStreetname.Count == 0)
                                            {
                                                // A final word that is not a suffix, directional or
                                                // unit designator becomes the name when there is no
                                                // name yet.
                                                pStreetname.Add(currentWord);
                                            }
                                            else
                                            {
                                                // Here hasStreetName true means the final word is
                                                // taken as a unit number. That happens when the word
                                                // is numeric, contains a numeral, or is shorter than
                                                // 3 characters. For example, a final "B" (length 1)
                                                // after name words gives SuiteNumber "B" with the
                                                // "#" unit-type abbreviation.
                                                bool hasStreetName = false;
                                                if (Common.Utils.Numbers.NumberUtils.isAnyTypeOfNumber(currentWord) || Common.Utils.Numbers.NumberUtils.ContainsNumeral(currentWord))
                                                {
                                                    //if its a number, its a suitenumber.
                                                    hasStreetName = true;
                                                }
                                                else if (currentWord.Length < 3)
                                                {
                                                    hasStreetName = true;
                                                }

                                                //make sure the streetname isnt just the streetsuffix
                                                if (hasPrevious)
                                                {
                                                    // If the last name word is a suffix spelled exactly
                                                    // like its official name (case-insensitive),
                                                    // hasStreetName is forced false, and the short or
                                                    // numeric word joins the name instead of becoming a
                                                    // unit number.
                                                    if (pStreetname.Count > 0)
                                                    {
                                                        string one = ((string)pStreetname[pStreetname.Count - 1]);
                                                        if (!string.IsNullOrEmpty(one))
                                                        {
                                                            if (StreetSuffixUtils.isStreetSuffix(one))
                                                            {
                                                                string oneOfficialName = StreetSuffixUtils.getStreetSuffixOfficialName(one);
                                                                if (string.Compare(one, oneOfficialName, true) == 0)
                                                                {
                                                                    // its just a street suffix
                                                                    hasStreetName = false;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                if (hasStreetName)
                                                {
                                                    pSuiteNumber.Add(currentWord);
                                                    if (pSuiteType.Count == 0)
                                                    {
                                                        // A unit number found without a unit type gets the
                                                        // official abbreviation that the lookup returns for
                                                        // "#".
                                                        string ssaoss = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation("#");
                                                        pSuiteType.Add(ssaoss);
                                                    }
                                                }
                                                else
                                                {
                                                    pStreetname.Add(currentWord);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A word that is not the last one and matches none of
                                            // the tests above simply extends the street name.
                                            pStreetname.Add(currentWord);
                                        }
                                    }
                                    else if (!suiteComplete)
                                    {
                                        //STREETSUFFIX OR SUITECOMPLETE
                                        if (StreetSuffixUtils.isStreetSuffix(currentWord))
                                        {
                                            // A second suffix demotes the first: the stored suffix
                                            // goes into the name in official-name form, and the
                                            // new word becomes the suffix. When several suffix
                                            // words follow each other, only the last one ends up
                                            // in Suffix.
                                            if (pSuffix.Count > 0)
                                            {
                                                string officialSuffix = StreetSuffixUtils.getStreetSuffixOfficialName((string)pSuffix[0]);
                                                pStreetname.Add(officialSuffix);
                                                pSuffix = new ArrayList();
                                                pSuffix.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentWord));
                                            }
                                            else
                                            {
                                                pSuffix.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(currentWord));
                                            }
                                            streetSuffixOrDirectionalOrSuiteFinished = true;
                                            beginningOfStreetnamecomplete = true;
                                            streetnameComplete = true;
                                        }
                                        else if (DirectionalUtils.isDirectional(currentWord))
                                        {
                                            // After a unit type, a directional is taken as the
                                            // unit number, with any leading hyphen removed. If the
                                            // word is also a unit designator, it is added only
                                            // when its official abbreviation differs,
                                            // case-insensitively, from the last unit type, so a
                                            // word that repeats the unit type is dropped.
                                            if (suiteTypeComplete)
                                            {
                                                if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(currentWord))
                                                {
                                                    if (pSuiteType.Count > 0)
                                                    {
                                                        string ostnas = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentWord);
                                                        string pSuite = (string)pSuiteType[pSuiteType.Count - 1];
                                                        if (string.Compare(pSuite, ostnas, true) != 0)
                                                        {
                                                            if (currentWord.StartsWith("-"))
                                                            {
                                                                currentWord = currentWord.Substring(1);
                                                            }
                                                            pSuiteNumber.Add(currentWord);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (currentWord.StartsWith("-"))
                                                        {
                                                            currentWord = currentWord.Substring(1);
                                                        }
                                                        pSuiteNumber.Add(currentWord);
                                                    }
                                                }
                                                else
                                                {
                                                    if (currentWord.StartsWith("-"))
                                                    {
                                                        currentWord = currentWord.Substring(1);
                                                    }
                                                    pSuiteNumber.Add(currentWord);
                                                }


                                            }
                                            else if (pPostDirectional.Count > 0)
                                            {
                                                // A second directional moves the first
                                                // post-directional's primary name into the street
                                                // name. The new word, stored as written rather than
                                                // abbreviated, becomes the post-directional.
                                                string s2 = (string)pPostDirectional[0];
                                                string s2f = DirectionalUtils.getDirectionalFromstringOrNull(s2).PrimaryName;
                                                pStreetname.Add(s2f);
                                                pPostDirectional = new ArrayList();
                                                pPostDirectional.Add(currentWord);

                                            }
                                            else
                                            {
                                                // The first directional after a suffix is stored as
                                                // its official abbreviation.
                                                pPostDirectional.Add(DirectionalUtils.getDirectionalOfficialAbbreviation(currentWord));
                                            }
                                            beginningOfStreetnamecomplete = true;
                                            streetnameComplete = true;
                                        }
                                        else if (!suiteComplete)
                                        {
                                            // Any other word here is unit material. The first unit
                                            // designator becomes the unit type, and later ones are
                                            // ignored. Other words become unit numbers with any
                                            // leading hyphen removed.
                                            if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(currentWord))
                                            {
                                                if (!suiteTypeComplete)
                                                {
                                                    pSuiteType.Add(SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(currentWord));
                                                    suiteTypeComplete = true;
                                                }
                                            }
                                            else
                                            {
                                                if (currentWord.StartsWith("-"))
                                                {
                                                    currentWord = currentWord.Substring(1);
                                                }
                                                pSuiteNumber.Add(currentWord);
                                                // A unit number with no unit type gets the "#"
                                                // abbreviation, so after a suffix, a plain trailing
                                                // word yields both SuiteType and SuiteNumber.
                                                if (pSuiteType.Count == 0)
                                                {
                                                    string sssot = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation("#");
                                                    pSuiteType.Add(sssot);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // pnumber receives an entry only while it is empty, so it holds at most one
                    // entry, and Number is that entry or an empty string.
                    for (int i = 0; i < pnumber.Count; i++)
                    {
                        string token = (string)pnumber[i];
                        number = number + token + " ";
                    }

                    number = number.Trim();

                    // The fractional, pre-directional, suffix, post-directional and unit-type
                    // parts are joined the same way, with single spaces and null or empty entries
                    // skipped. For example, pNumberFractional ["", "B"] gives "B".
                    for (int i = 0; i < pNumberFractional.Count; i++)
                    {
                        string token = (string)pNumberFractional[i];
                        if (!string.IsNullOrEmpty(token))
                        {
                            numberFractional = numberFractional + token + " ";
                        }
                    }
                    numberFractional = numberFractional.Trim();

                    for (int i = 0; i < pPreDirectional.Count; i++)
                    {
                        string token = (string)pPreDirectional[i];
                        if (!string.IsNullOrEmpty(token))
                        {
                            preDirectional = preDirectional + token + " ";
                        }
                    }
                    preDirectional = preDirectional.Trim();

                    // Street-name words get one space between them, except before a word starting
                    // with "-", which is glued to the word before it: ["MAIN", "-A"] gives
                    // "MAIN-A". An empty word adds nothing, and the final Trim removes any leading
                    // space this leaves.
                    for (int i = 0; i < pStreetname.Count; i++)
                    {
                        string token = (string)pStreetname[i];
                        if (!string.IsNullOrEmpty(token))
                        {
                            if (i > 0)
                            {
                                if (!token.StartsWith("-"))
                                {
                                    streetname += " ";
                                }
                            }
                        }
                        streetname += token;
                    }
                    streetname = streetname.Trim();

                    for (int i = 0; i < pSuffix.Count; i++)
                    {
                        string token = (string)pSuffix[i];
                        if (!string.IsNullOrEmpty(token))
                        {
                            lastWord = lastWord + token + " ";
                        }
                    }
                    lastWord = lastWord.Trim();

                    for (int i = 0; i < pPostDirectional.Count; i++)
                    {
                        string token = (string)pPostDirectional[i];
                        if (!string.IsNullOrEmpty(token))
                        {
                            postDirectional = postDirectional + token + " ";
                        }
                    }
                    postDirectional = postDirectional.Trim();

                    for (int i = 0; i < pSuiteType.Count; i++)
                    {
                        string token = (string)pSuiteType[i];
                        if (!string.IsNullOrEmpty(token))
                        {
                            suiteType = suiteType + token + " ";
                        }
                    }
                    suiteType = suiteType.Trim();

                    // Unit numbers follow the same gluing rule, and a hyphen is also stripped from
                    // the first part: ["4", "-B"] gives "4-B" and ["-4"] gives "4".
                    for (int i = 0; i < pSuiteNumber.Count; i++)
                    {
                        string token = (string)pSuiteNumber[i];
                        if (!string.IsNullOrEmpty(token))
                        {
                            if (i == 0)
                            {
                                if (token.StartsWith("-"))
                                {
                                    token = token.Substring(1);
                                }
                            }
                            else
                            {
                                if (!token.StartsWith("-"))
                                {
                                    suiteNumber += " ";
                                }
                            }
                        }
                        suiteNumber += token;
                    }

                    suiteNumber = suiteNumber.Trim();

                    // Every part is assigned, even when empty, so a part that found nothing ends
                    // up as an empty string rather than the constructor value.
                    normalizedAddress.Number = number;
                    normalizedAddress.NumberFractional = numberFractional;
                    normalizedAddress.PreDirectional = preDirectional;
                    normalizedAddress.StreetName = streetname;
                    normalizedAddress.Suffix = lastWord;
                    normalizedAddress.PostDirectional = postDirectional;
                    normalizedAddress.SuiteType = suiteType;
                    normalizedAddress.SuiteNumber = suiteNumber;

                }//endif not null match

                // City is only trimmed. It is neither validated nor upper-cased.
                if (!string.IsNullOrEmpty(city))
                {
                    normalizedAddress.City = city.Trim();
                }

                // ZIP handling works on character counts after trimming. Five characters or fewer
                // are kept as they are. Longer input keeps its first five characters unchecked,
                // and only the digits of the remainder are collected. Example: "12345-6789" gives
                // ZIP "12345", and the remainder "-6789" yields "6789" in ZIPPlus4.
                if (!string.IsNullOrEmpty(zip))
                {
                    zip = zip.Trim();

                    if (zip.Length <= 5)
                    {
                        normalizedAddress.ZIP = zip.Trim();
                    }
                    else
                    {
                        normalizedAddress.ZIP = zip.Substring(0, 5);

                        string plus = "";
                        string check = zip.Substring(5, zip.Length - 5);
                        if (check.Length > 0)
                        {
                            for (int i = 0; i < check.Length; i++)
                            {
                                if (char.IsDigit(check[i]))
                                {
                                    plus = plus + check[i];
                                }
                            }

                            // The digit count picks the field: 2, 3 or 4 digits go to the matching
                            // field, and 5 or more all go to ZIPPlus5. A single extra digit sets
                            // no field.
                            if (plus.Length > 0)
                            {
                                if (plus.Length == 2)
                                {
                                    normalizedAddress.ZIPPlus2 = plus;
                                }
                                else if (plus.Length == 3)
                                {
                                    normalizedAddress.ZIPPlus3 = plus;
                                }
                                else if (plus.Length == 4)
                                {
                                    normalizedAddress.ZIPPlus4 = plus;
                                }
                                else if (plus.Length >= 5)
                                {
                                    normalizedAddress.ZIPPlus5 = plus;
                                }
                            }
                        }
                    }
                }

                if (!string.IsNullOrEmpty(state))
                {
                    // The state is replaced by its official abbreviation only when StateUtils
                    // recognises it. An unrecognised state leaves State as constructed; the raw
                    // input is not copied over.
                    if (StateUtils.isState(state))
                    {
                        State stateObj = StateUtils.getStateFromstringOrNull(state);
                        normalizedAddress.State = stateObj.OfficialAbbreviation;
                        if (!string.IsNullOrEmpty(normalizedAddress.State))
                        {
                            normalizedAddress.State = normalizedAddress.State.Trim();
                        }
                    }
                }

			}//end try

			catch(Exception e)
			{
				// Every failure, including the suffix error thrown in the loop, surfaces as a
				// plain Exception with this prefix and the original as InnerException. Callers
				// only learn the original exception type by inspecting InnerException.
				throw new Exception("Exception in normalizeAddress: " + e.Message, e);
			}
			// This is reached only when nothing threw, and it returns the object with whatever
			// fields the steps above set.
			return normalizedAddress;
		}


	}
}
