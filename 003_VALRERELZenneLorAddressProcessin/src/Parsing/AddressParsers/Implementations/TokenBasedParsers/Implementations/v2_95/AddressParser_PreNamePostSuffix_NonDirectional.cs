/*
 * Splits one free-form delivery line into pre type, pre article, pre qualifier, street name,
 * trailing suffix and post qualifier text, and records any highway contract route, star route,
 * rural route or post office box it finds on a StreetAddress. Parse passes StreetAddress instances
 * to ParseStreetAddress, which normalises punctuation, spacing, case and split ordinals, then
 * splits the line on spaces. Route and box stages run in a fixed order, and each one removes its
 * tokens from the shared array only when it accepts its match, so later stages see only what
 * remains. One left-to-right loop then sorts the remaining tokens into component lists, which are
 * joined and written back together with the elapsed time.
 */
using System;
using System.Collections;
using System.Linq;

using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Utils.Numbers;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.CommonNameSubstitutions;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreArticles;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreQualifiers;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.Common.Core.Addresses.Interfaces;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Addresses.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers.Implementations.v2_95
{
    /// <summary>
    /// Declares no fields. Every value a parse needs, including the matchers, lives in locals of
    /// ParseStreetAddress, so separate calls on one instance do not share component lists, flags or
    /// matcher objects.
    /// </summary>
    public class AddressParser_PreNamePostSuffix_NonDirectional : AbstractAddressParser_v2_95
    {


        /// <summary>
        /// Adds nothing to the base constructor. The matchers depend on the known state of each
        /// call, so they are built inside ParseStreetAddress rather than here.
        /// </summary>
        public AddressParser_PreNamePostSuffix_NonDirectional()
            : base()
        {

        }

        /// <summary>
        /// Only StreetAddress instances are parsed. For any other IStreetAddressBase
        /// implementation, and for null (the is test is false for null), the method returns without
        /// touching the object and without throwing.
        /// </summary>
        public override void Parse(IStreetAddressBase add, string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            if (add is StreetAddress)
            {
                this.ParseStreetAddress((StreetAddress)add, inputString, knownInformation, options);
            }
        }

        /// <summary>
        /// Fills add from inputString. add must not be null, because the first assignment
        /// dereferences it; that error would be wrapped by the catch below. A null or empty
        /// inputString leaves only the raw copy and TimeTaken set. knownInformation may be null, in
        /// which case the state used by the matchers and the state comparisons is empty. Component
        /// fields are overwritten on every non-empty input, while route and box fields are only
        /// written when a matcher reports something.
        /// </summary>
        public void ParseStreetAddress(StreetAddress add, string inputString, IStreetAddressBase knownInformation, object[] options)
        {
            // Start of the timing window. It is read again after the try block, so TimeTaken
            // covers normalisation, route removal, token sorting and the final joins.
            DateTime s2 = DateTime.Now;

            // Any exception raised inside is rethrown with a fixed prefix. This includes errors
            // from the matchers, from the utility classes and from the explicit suffix check. In
            // that case TimeTaken is not assigned, because the timing lines come after the catch.
            try
            {
                // Stores the caller's text exactly as given, before any rewriting. Everything
                // below works on the local copy of inputString, so this field keeps the unmodified
                // line on the address.
                add.NonParsedOriginalStreetAddress.NonParsedStreetAddress = inputString;

                if (!string.IsNullOrEmpty(inputString))
                {
                    // The known state is used in two places: it is passed to the five matcher
                    // constructors, and it is compared with state tokens in the loop. When no
                    // known information is given it stays an empty string.
                    string state = "";
                    if (knownInformation != null)
                    {
                        state = knownInformation.State;
                    }

                    // All five matchers are built for this call from the state exactly as read
                    // from knownInformation. This happens before state is whitespace-cleaned and
                    // stripped of quotes further down, whereas the later StateUtils comparisons
                    // use the cleaned value.
                    PreQualifierMatcher pre_qualifier_matcher = new PreQualifierMatcher(true, state);
                    PostQualifierMatcher post_qualifier_matcher = new PostQualifierMatcher(true, state);
                    PreTypeMatcher pre_type_matcher = new PreTypeMatcher(true, state);
                    PreArticleMatcher pre_article_matcher = new PreArticleMatcher(true, state);
                    CommonNameSubstitutionMatcher common_name_substitution_matcher = new CommonNameSubstitutionMatcher(true, state);

                    // Final text for each component. Each string is built only at the end, from
                    // the matching list below, by joining the non-empty entries.
                    string pre_type = "";
                    string pre_article = "";
                    string pre_qualifier = "";
                    string street_name = "";
                    string post_qualifier = "";
                    string trailing_suffix = "";

                    // The loop appends classified tokens, or their official forms, to these lists
                    // in input order. The join loops at the end cast each ArrayList entry back to
                    // a string.
                    ArrayList pre_type_components = new ArrayList();
                    ArrayList pre_qualifier_components = new ArrayList();
                    ArrayList pre_article_components = new ArrayList();
                    ArrayList street_name_components = new ArrayList();
                    ArrayList trailing_suffix_components = new ArrayList();
                    ArrayList post_qualifier_components = new ArrayList();

                    // reached_pre_type stops further pre type matching once it is set.
                    // reached_trailing_suffix records that a trailing suffix has been taken, and
                    // the first-token and pre type branches read it.
                    bool reached_pre_type = false;
                    bool reached_pre_article = false;
                    bool reached_trailing_suffix = false;

                    // Both strings go through the shared whitespace helper first. The punctuation
                    // replacements below then work on the helper's output.
                    inputString = StringUtils.CleanWhitespaces(inputString);
                    state = StringUtils.CleanWhitespaces(state);

                    // just get rid of these right away
                    if (!string.IsNullOrEmpty(inputString))
                    {
                        // Punctuation becomes a space so that it separates tokens. For example,
                        // "12 N. MAIN ST, APT 5" turns into "12 N  MAIN ST  APT 5"; the doubled
                        // spaces this creates are collapsed further down.
                        inputString = inputString.Replace(",", " ");
                        inputString = inputString.Replace("_", " ");
                        inputString = inputString.Replace("*", " ");
                        // A hyphen keeps its character but gains a leading space, so "12-B"
                        // becomes the tokens "12" and "-B". A hyphen that stands alone becomes a
                        // "-" token, which the loop drops. A leading hyphen on a street-name part
                        // is stripped again when the name is joined.
                        inputString = inputString.Replace("-", " -");
                        inputString = inputString.Replace(".", " ");
                        inputString = inputString.Replace(";", " ");
                        inputString = inputString.Replace(":", " ");
                        inputString = inputString.Replace("\"", " ");
                        // the data could contain apostrophes
                        inputString = inputString.Replace("'", "");
                        inputString = inputString.Replace("\"", "");
                    }

                    // The state gets a lighter clean-up than the input: apostrophes and double
                    // quotes are removed and underscores become spaces. A value such as "NEW_YORK"
                    // therefore reads "NEW YORK" before the state comparisons.
                    if (!string.IsNullOrEmpty(state))
                    {
                        state = state.Replace("'", "");
                        state = state.Replace("_", " ");
                        state = state.Replace("\"", "");
                    }


                    // Each Replace pass only halves a run of spaces; four spaces become two, then
                    // one. The loop therefore repeats until no double space is left. Without it,
                    // Split would produce empty tokens between words.
                    if (inputString.Contains("  "))
                    {
                        while (inputString.Contains("  "))
                        {
                            inputString = inputString.Replace("  ", " ");
                        }
                    }


                    // Trim removes spaces the punctuation rules left at either end, as when a line
                    // starts with a comma. This keeps the first token from being empty, so the
                    // first-token checks see the real first word.
                    inputString = inputString.Trim();

                    // The ordinal fixes below use case-sensitive Contains and Replace with
                    // upper-case patterns, so upper-casing must happen before them. The later
                    // "ST", "LA" and "NO" comparisons ignore case anyway.
                    inputString = inputString.ToUpper();


                    // Joins a split "1 ST" back into one ordinal token; for example, "W 1 ST AVE"
                    // becomes "W 1ST AVE". The pattern needs a space on both sides. "21 ST" has a
                    // digit before the 1, and "1 ST" at the start or end of the line lacks a
                    // space, so both are left apart.
                    if (inputString.Contains(" 1 ST "))
                    {

                        inputString = inputString.Replace(" 1 ST ", " 1ST ");
                    }
                    // Unlike the 1ST rule, this pattern has no leading space, so any token ending
                    // in 3 is joined; for example, "23 RD ST" becomes "23RD ST". A trailing space
                    // is still required, so "23 RD" at the end of the line stays split.
                    if (inputString.Contains("3 RD "))
                    {

                        inputString = inputString.Replace("3 RD ", "3RD ");
                    }
                    // Same rule for 2ND: "42 ND AVE" becomes "42ND AVE". No leading space is
                    // needed, and the pair stays split when ND is the last word.
                    if (inputString.Contains("2 ND "))
                    {

                        inputString = inputString.Replace("2 ND ", "2ND ");
                    }
                    // TH is joined only when a digit comes before it; for example, "5 TH AVE"
                    // becomes "5TH AVE". Only the character before the first occurrence is tested,
                    // but Replace then joins every occurrence in the line.
                    if (inputString.Contains(" TH "))
                    {
                        // The digit test reads the character at IndexOf - 1. It is therefore
                        // attempted only when the match starts after the first character, so that
                        // index cannot be -1.
                        if (inputString.IndexOf(" TH ") >= 1)
                        {

                            // The character just before the space that opens " TH ", e.g. the "5"
                            // in "5 TH".
                            Char c = inputString[inputString.IndexOf(" TH ") - 1];
                            if (Char.IsDigit(c))
                            {
                                inputString = inputString.Replace(" TH ", "TH ");
                            }
                        }
                    }

                    // Splitting on single spaces is exact here because runs of spaces were
                    // collapsed and the ends trimmed. If the line held nothing but punctuation,
                    // the string is now empty and Split returns one empty token, which the loop
                    // skips.
                    string[] tokens = inputString.Split(' ');

                    // Assigning the array copies only the reference. The route stage builds new
                    // arrays instead of editing this one, so tokens keeps the full list until the
                    // stage accepts its result.
                    string[] tokensX = tokens;
                    //
                    // Get rid of the HighwayContractRoutes from the pool first!
                    //
                    HighwayContractRoute hwyCtrRoute = HighwayContractRouteMatcher.GetHighwayContractRouteWithNumber(tokensX);
                    // A null result means no highway contract route was reported. In that case
                    // this whole stage is skipped, and add and tokens are left as they were.
                    if (hwyCtrRoute != null)
                    {
                        // The route is first recorded on add unconditionally. The acceptance test
                        // further down may reset all of these fields again.
                        add.HasHighwayContractRoute = true;
                        add.HighwayContractRouteType = hwyCtrRoute.OfficialAbbreviation;
                        add.HighwayContractRouteNumber = hwyCtrRoute.HighwayContractRouteNumber;
                        // The route is also exposed as the box type. PostOfficeBoxType becomes the
                        // route abbreviation; when the route carries a number, a space and the
                        // number are appended and the result trimmed.
                        add.PostOfficeBoxType = add.HighwayContractRouteType;

                        if (hwyCtrRoute.HasHighwayContractRouteNumber)
                        {
                            add.PostOfficeBoxType += " " + add.HighwayContractRouteNumber;
                            add.PostOfficeBoxType = add.PostOfficeBoxType.Trim();
                        }

                        // Removal relies on NumberOfTokens equalling SourceEndPosition -
                        // SourceStartPosition + 1. For example, five tokens with a match from 1 to
                        // 2 and NumberOfTokens 2 give a three-slot array holding the old tokens 0,
                        // 3 and 4. A count that disagrees with the range would leave null slots or
                        // run past the end of the array.
                        string[] newTokens = new string[tokensX.Length - hwyCtrRoute.NumberOfTokens];

                        int n = 0;

                        for (int i = 0; i < tokensX.Length; i++)
                        {

                            // Keeps every token outside the inclusive range reported by the match,
                            // in their original order; n counts the filled slots.
                            if ((i < hwyCtrRoute.SourceStartPosition) || (i > hwyCtrRoute.SourceEndPosition))
                            {

                                newTokens[n] = tokensX[i];
                                n++;
                            }
                        }

                        // Only the stage's working copy shrinks here. tokens itself is replaced
                        // further down, and only if the route or its box reports a number.
                        tokensX = newTokens;


                        // The box search runs on the array that no longer holds the route tokens,
                        // so those words cannot be matched a second time as part of a box.
                        HighwayContractRouteBox hwyCtrRouteBox =
                            HighwayContractRouteBoxMatcher.GetHighwayContractRouteBoxWithNumber(tokensX);
                        if (hwyCtrRouteBox != null)
                        {
                            add.HasHighwayContractRouteBox = true;
                            add.HighwayContractRouteBoxType = hwyCtrRouteBox.OfficialAbbreviation;
                            add.HighwayContractRouteBoxNumber = hwyCtrRouteBox.HighwayContractRouteBoxNumber;
                            // The box type and number go into PostOfficeBoxNumber, not
                            // PostOfficeBoxType, because PostOfficeBoxType already holds the
                            // route. The value is the box abbreviation, plus a space and the
                            // number when the box has one.
                            add.PostOfficeBoxNumber = add.HighwayContractRouteBoxType;
                            if (hwyCtrRouteBox.HasHighwayContractRouteBoxNumber)
                            {
                                add.PostOfficeBoxNumber += " " + add.HighwayContractRouteBoxNumber;
                            }
                            // Same inclusive-range removal as for the route, applied to the
                            // already reduced array. The size rule described for the route applies
                            // here too.
                            string[] newTokens2 = new string[tokensX.Length - hwyCtrRouteBox.NumberOfTokens];
                            int n2 = 0;
                            for (int i = 0; i < tokensX.Length; i++)
                            {
                                if ((i < hwyCtrRouteBox.SourceStartPosition) ||
                                    (i > hwyCtrRouteBox.SourceEndPosition))
                                {
                                    newTokens2[n2] = tokensX[i];
                                    n2++;
                                }
                            }

                            tokensX = newTokens2;
                        }


                        // The reduced tokens are adopted only when the route or the box reports a
                        // number. Otherwise every highway contract field set above is reset, and
                        // tokens keeps the route words for the loop to classify.
                        if (add.HasHighwayContractRouteNumber || add.HasHighwayContractRouteBoxNumber)
                        {
                            tokens = tokensX;
                            add.HasHighwayContractRoute = true;
                        }
                        else
                        {
                            // The reset also empties PostOfficeBoxNumber and PostOfficeBoxType,
                            // whatever they held before this stage.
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


                    //
                    // Get rid of the StarRoutes from the pool first!
                    //
                    string[] tokensX2 = tokens;
                    // Star routes are searched for in the tokens left by the highway contract
                    // stage. The words of an accepted highway contract route are no longer in
                    // tokens and cannot match here.
                    StarRoute starRoute = StarRouteMatcher.GetStarRouteWithNumber(tokensX2);
                    if (starRoute != null)
                    {
                        add.HasStarRoute = true;
                        add.StarRouteType = starRoute.OfficialAbbreviation;
                        add.StarRouteNumber = starRoute.StarRouteNumber;
                        // As with highway contract routes, the star route doubles as
                        // PostOfficeBoxType. The rural and post office box stages that follow can
                        // overwrite these box fields again.
                        add.PostOfficeBoxType = add.StarRouteType;

                        if (starRoute.HasStarRouteNumber)
                        {
                            add.PostOfficeBoxType += " " + add.StarRouteNumber;
                            add.PostOfficeBoxType = add.PostOfficeBoxType.Trim();
                        }

                        // Same inclusive-range removal as in the highway contract stage, with the
                        // same size rule.
                        string[] newTokens = new string[tokensX2.Length - starRoute.NumberOfTokens];

                        int n = 0;

                        for (int i = 0; i < tokensX2.Length; i++)
                        {

                            if ((i < starRoute.SourceStartPosition) || (i > starRoute.SourceEndPosition))
                            {

                                newTokens[n] = tokensX2[i];
                                n++;
                            }
                        }

                        tokensX2 = newTokens;


                        // The star route box is searched for in the array without the route
                        // tokens. Its type and number are written to PostOfficeBoxNumber.
                        StarRouteBox starRouteBox =
                            StarRouteBoxMatcher.GetStarRouteBoxWithNumber(tokensX2);
                        if (starRouteBox != null)
                        {
                            add.HasStarRouteBox = true;
                            add.StarRouteBoxType = starRouteBox.OfficialAbbreviation;
                            add.StarRouteBoxNumber = starRouteBox.StarRouteBoxNumber;
                            add.PostOfficeBoxNumber = add.StarRouteBoxType;
                            if (starRouteBox.HasStarRouteBoxNumber)
                            {
                                add.PostOfficeBoxNumber += " " + add.StarRouteBoxNumber;
                            }
                            string[] newTokens2 = new string[tokensX2.Length - starRouteBox.NumberOfTokens];
                            int n2 = 0;
                            for (int i = 0; i < tokensX2.Length; i++)
                            {
                                if ((i < starRouteBox.SourceStartPosition) ||
                                    (i > starRouteBox.SourceEndPosition))
                                {
                                    newTokens2[n2] = tokensX2[i];
                                    n2++;
                                }
                            }

                            tokensX2 = newTokens2;
                        }


                        // A star route is kept only if the route or its box reports a number and
                        // the route was found at the very first token. A numbered route starting
                        // elsewhere, e.g. at index 2, is reset, and its words stay in tokens.
                        if ((add.HasStarRouteNumber) || (add.HasStarRouteBoxNumber))
                        {
                            if (starRoute.SourceStartPosition == 0)
                            {
                                // Adopting the reduced array is what removes the star route and
                                // box words from the street line.
                                tokens = tokensX2;
                                add.HasStarRoute = true;
                            }
                            else
                            {
                                // Same reset as the no-number case below. In both cases the PO box
                                // fields are cleared too, including values an earlier stage wrote.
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

                    //
                    // Get rid of the ruralroute from the pool next!
                    //
                    string[] tokensX3 = tokens;
                    // Rural routes are searched for in the tokens the two earlier stages left.
                    RuralRoute ruralRoute = RuralRouteMatcher.GetRuralRouteWithNumber(tokensX3);
                    if (ruralRoute != null)
                    {
                        // A route whose number is the string "66" is not recorded. None of its
                        // fields are set and its tokens are not removed inside this branch.
                        if (ruralRoute.RuralRouteNumber != "66")
                        {
                            add.HasRuralRoute = true;
                            add.RuralRouteType = ruralRoute.OfficialAbbreviation;
                            add.RuralRouteNumber = ruralRoute.RuralRouteNumber;
                            add.PostOfficeBoxType = add.RuralRouteType;
                            if (ruralRoute.HasRuralRouteNumber)
                            {
                                add.PostOfficeBoxType += " " + add.RuralRouteNumber;
                                add.PostOfficeBoxType = add.PostOfficeBoxType.Trim();
                            }

                            // Same inclusive-range removal and size rule as for the other routes.
                            string[] newTokens = new string[tokensX3.Length - ruralRoute.NumberOfTokens];

                            int n = 0;

                            for (int i = 0; i < tokensX3.Length; i++)
                            {

                                if ((i < ruralRoute.SourceStartPosition) || (i > ruralRoute.SourceEndPosition))
                                {

                                    newTokens[n] = tokensX3[i];
                                    n++;
                                }
                            }

                            tokensX3 = newTokens;


                            // The rural box search only runs for a route whose number is not "66".
                            // It works on the array without the route tokens.
                            RuralRouteBox ruralRouteBox =
                                RuralRouteBoxMatcher.GetRuralRouteBoxWithNumber(tokensX3);
                            if (ruralRouteBox != null)
                            {
                                // Box details go to the RuralRouteBox fields. PostOfficeBoxNumber
                                // receives the box abbreviation followed by its number.
                                add.HasRuralRouteBox = true;
                                add.RuralRouteBoxType = ruralRouteBox.OfficialAbbreviation;
                                add.RuralRouteBoxNumber = ruralRouteBox.RuralRouteBoxNumber;
                                add.PostOfficeBoxNumber = add.RuralRouteBoxType;
                                if (ruralRouteBox.HasRuralRouteBoxNumber)
                                {
                                    add.PostOfficeBoxNumber += " " + add.RuralRouteBoxNumber;
                                }
                                string[] newTokens2 = new string[tokensX3.Length - ruralRouteBox.NumberOfTokens];
                                int n2 = 0;
                                for (int i = 0; i < tokensX3.Length; i++)
                                {
                                    if ((i < ruralRouteBox.SourceStartPosition) ||
                                        (i > ruralRouteBox.SourceEndPosition))
                                    {
                                        newTokens2[n2] = tokensX3[i];
                                        n2++;
                                    }
                                }

                                tokensX3 = newTokens2;
                            }
                        }

                        // Acceptance follows the star route rule: the route or its box must report
                        // a number, and the route must start at token 0. Only then does tokens
                        // lose the route and box words.
                        if ((add.HasRuralRouteNumber) || (add.HasRuralRouteBoxNumber))
                        {
                            if (ruralRoute.SourceStartPosition == 0)
                            {
                                tokens = tokensX3;
                                add.HasRuralRoute = true;
                            }
                            else
                            {
                                // A numbered rural route that does not start the line is
                                // discarded, together with the PO box fields.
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
                        else
                        {
                            // No number on either the route or the box: every rural route field
                            // and both PO box fields are cleared.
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


                    //
                    // Get rid of the PostOfficeBox next!
                    //
                    PostOfficeBox postOfficeBox = PostOfficeBoxMatcher.GetPostOfficeBoxWithNumber(tokens);
                    // The post office box matcher runs last, on the tokens left after all route
                    // stages. A box that a route stage already removed cannot be matched again.
                    if (postOfficeBox != null)
                    {
                        // Type and number are written before the acceptance test below. If the
                        // test fails, they are cleared again.
                        add.PostOfficeBoxType = postOfficeBox.OfficialAbbreviation;
                        add.PostOfficeBoxNumber = postOfficeBox.PostOfficeBoxNumber;
                        // Built with the same inclusive-range removal. It is only adopted when the
                        // number test passes.
                        string[] newTokens = new string[tokens.Length - postOfficeBox.NumberOfTokens];

                        int n = 0;

                        for (int i = 0; i < tokens.Length; i++)
                        {

                            if ((i < postOfficeBox.SourceStartPosition) || (i > postOfficeBox.SourceEndPosition))
                            {

                                newTokens[n] = tokens[i];
                                n++;
                            }
                        }

                        // A box is accepted only when add reports a box number and NumberUtils
                        // treats the number just copied from the match as some kind of number.
                        // Only then are the box words removed from tokens.
                        if ((add.HasPostOfficeBoxNumber) && (NumberUtils.isAnyTypeOfNumber(add.PostOfficeBoxNumber)))
                        {
                            tokens = newTokens;
                            add.HasPostOfficeBox = true;

                        }
                        else
                        {
                            // A rejected box clears both box fields, including any value a route
                            // stage put there. Its words remain in tokens for the loop to
                            // classify.
                            add.HasPostOfficeBox = false;
                            add.PostOfficeBoxNumber = "";
                            add.PostOfficeBoxType = "";

                        }
                    }


                    //
                    // Get the single matches.  These need to be found differently, or else they'll get confusedby other multitokenmatchers
                    //



                    // Inefficient yet maintainable way to grab out the pre address stuff. (e.g. 3895, 100, farmers, etc).

                    for (int x = 0; x < tokens.Length; x++)
                    {
                        //
                        // Set up and do multi token finders
                        //
                        bool hasPrevious = x > 0;
                        // hasNext and hasNNext tell whether tokens x + 1 and x + 2 exist; with 4
                        // tokens, for example, x = 2 has a next token but no next-but-one. They
                        // use x as it stands at the top of the iteration, before any skip below
                        // moves it.
                        bool hasNext = x < tokens.Length - 1;
                        bool hasNNext = x < tokens.Length - 2;


                        // The current token. It may be replaced with null below, but the array
                        // itself is never changed by the loop.
                        string token = tokens[x];

                        // At the ends of the array the neighbour tokens default to empty strings
                        // rather than null. The code that reads nextToken or nNextToken first
                        // checks hasNext or hasNNext.
                        string nextToken = "";
                        string nNextToken = "";
                        string prevToken = "";
                        if (hasPrevious)
                        {
                            prevToken = tokens[x - 1];
                        }
                        if (hasNext)
                        {
                            nextToken = tokens[x + 1];
                        }
                        if (hasNNext)
                        {
                            nNextToken = tokens[x + 2];
                        }

                        // A bare hyphen left by the hyphen rule becomes null. The emptiness check
                        // below then skips it, so it reaches no component list.
                        if ((!string.IsNullOrEmpty(token)) && (token.Length == 1) && (token == "-"))
                        {
                            token = null;
                        }

                        // Empty tokens are skipped without touching any list or flag. This
                        // includes the single empty token produced by an all-punctuation line.
                        if (!string.IsNullOrEmpty(token))
                        {
                            // Most classifiers below test foundMatch first, so the first one that
                            // claims the token decides where it goes.
                            bool foundMatch = false;

                            //
                            // If the token is a common pre-address unit number or pre address unit indicator (such as NO or #) determine what to do
                            //
                            if (!hasPrevious)
                            {
                                // A unit word in first position is claimed but added to no list,
                                // so it is dropped from the result.
                                if (SecondaryAddressUnitDesignatorUtils.SYN_UNIT_SET.Contains(token))
                                {
                                    foundMatch = true;
                                }
                                else if (NumberUtils.IsNumberAndNumericAbbreviationSuffix(token))
                                {
                                    // A first token that is already a number with an ordinal
                                    // ending is rebuilt from its numeric part and its ending. The
                                    // numeric part passes through an int, so its text is whatever
                                    // int.ToString gives for the value returned.
                                    int iToken = NumberUtils.GetNumberPartOfNumericAbbreviation(token);
                                    string lToken = NumberUtils.getNumericAbbreviationSuffix(token);
                                    string strTok = iToken.ToString() + lToken;
                                    street_name_components.Add(strTok);
                                    foundMatch = true;
                                    
                                }
                                else if (NumberUtils.IsNumberWords(token))
                                {
                                    // Number words in first position are replaced by the numeric
                                    // abbreviation NumberUtils derives from them, and that
                                    // abbreviation starts the street name.
                                    string strToken = NumberUtils.WordsToNumericAbbreviation(token);
                                    street_name_components.Add(strToken);
                                    foundMatch = true;
                                }


                                // This test is outside the else-if chain above, so it runs for
                                // every first token, whatever was decided there. A number starts
                                // the street name; integers get an ordinal ending and other
                                // numbers are kept as typed.
                                if (NumberUtils.isNumber(token))
                                {
                                    if (NumberUtils.IsInt(token))
                                    {

                                        // Convert.ToInt32 parses the token text, so a form such as
                                        // "007" is rendered from the value 7. The ending
                                        // NumberUtils picks for that value is then appended.
                                        int iToken = Convert.ToInt32(token);
                                        string stringTok = iToken.ToString() + NumberUtils.getNumericAbbreviationSuffixForNumber(iToken);
                                        street_name_components.Add(stringTok);
                                    }
                                    else
                                    {
                                        // A number that is not an int keeps its original text with
                                        // no ending added.
                                        street_name_components.Add(token);
                                    }

                                    foundMatch = true;
                                }
                            }

                            // Tokens not claimed by the first-token checks pass through three
                            // stages in order: the pre type block, the pre article block and the
                            // general classifier.
                            if (!foundMatch)
                            {
                                // Pre types are tried only while reached_pre_type is false. That
                                // flag is set when a pre type is taken before a non-suffix word,
                                // or when the pre article block handles a token while the street
                                // name is still empty.
                                if ((!foundMatch) && (!reached_pre_type) && (pre_type_matcher.HasMatchStartingAt(x, tokens)))
                                {
                                    // The cast assumes the matcher returns a
                                    // MultiTokenMatchedComponent. Its NumberOfMatchTokens drives
                                    // the skip of x in the branches below.
                                    MultiTokenMatchedComponent lMatchedToken = (MultiTokenMatchedComponent)pre_type_matcher.GetLongestMatchWithName(x, tokens);
                                    // Once the street name has started, the token is placed
                                    // according to what it is: a suffix word, a state, or anything
                                    // else.
                                    if (street_name_components.Count > 0)
                                    {
                                        // A suffix word that has another suffix right after it
                                        // stays in the name as typed. Otherwise it becomes the
                                        // trailing suffix in its official abbreviation, and
                                        // reached_trailing_suffix is set.
                                        if (StreetSuffixUtils.isStreetSuffix(token))
                                        {
                                            if (hasNext)
                                            {
                                                if (StreetSuffixUtils.HasStreetSuffix(x + 1, tokens))
                                                {
                                                    street_name_components.Add(token);
                                                }
                                                else
                                                {
                                                    string streetSfx = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token);
                                                    trailing_suffix_components.Add(streetSfx);
                                                    reached_trailing_suffix = true;

                                                }
                                            }
                                            else
                                            {
                                                // Last token: nothing can follow it, so a suffix
                                                // word here is the trailing suffix.
                                                string streetSfx = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token);
                                                trailing_suffix_components.Add(streetSfx);
                                                reached_trailing_suffix = true;

                                            }

                                            foundMatch = true;

                                        }
                                        else if (StateUtils.isState(token))
                                        {
                                            // A state name that can also start a pre article is
                                            // added to the name in the article's official full
                                            // name, and x skips the article's extra tokens.
                                            if (pre_article_matcher.HasMatchStartingAt(x, tokens))
                                            {
                                                MultiTokenMatchedComponent articleMatchedToken = (MultiTokenMatchedComponent)pre_article_matcher.GetLongestMatchWithName(x, tokens);
                                                street_name_components.Add(articleMatchedToken.OfficialFullName);
                                                if (articleMatchedToken.NumberOfMatchTokens > 1)
                                                {
                                                    // x + NumberOfMatchTokens - 1 lands on the last
                                                    // matched token, and the loop's x++ then moves past
                                                    // it. For example, a 3-token match at x = 2 leaves x
                                                    // at 4, and the next iteration starts at 5.
                                                    x = x + articleMatchedToken.NumberOfMatchTokens - 1;
                                                }
                                                foundMatch = true;
                                            }
                                            else
                                            {
                                                // Otherwise the token's state abbreviation is
                                                // compared, ignoring case, with that of the known
                                                // state. A match keeps the raw token in the name; a
                                                // mismatch adds the pre type's official full name
                                                // and skips its extra tokens.
                                                string state1 = StateUtils.getStateOfficialAbbreviation(token);
                                                string state2 = StateUtils.getStateOfficialAbbreviation(state);
                                                if (string.Compare(state1, state2, true) == 0)
                                                {
                                                    street_name_components.Add(token);
                                                    foundMatch = true;
                                                }
                                                else
                                                {
                                                    street_name_components.Add(lMatchedToken.OfficialFullName);
                                                    if (lMatchedToken.NumberOfMatchTokens > 1)
                                                    {
                                                        x = x + lMatchedToken.NumberOfMatchTokens - 1;
                                                    }
                                                    foundMatch = true;
                                                }
                                            }

                                        }
                                        else
                                        {
                                            // Any other pre type word after the name has begun is
                                            // kept in the name in its official full name. x then
                                            // skips the rest of a multi-token match; for example,
                                            // a 2-token match at x = 3 sets x to 4, and the loop
                                            // moves on to 5.
                                            street_name_components.Add(lMatchedToken.OfficialFullName);
                                            if (lMatchedToken.NumberOfMatchTokens > 1)
                                            {
                                                x = x + lMatchedToken.NumberOfMatchTokens - 1;
                                            }
                                            foundMatch = true;

                                        }
                                    }
                                    else
                                    {

                                        // No name yet. A token that is also a state becomes a pre
                                        // type only if it is the known state. A different state
                                        // joins the name unless it could start a pre article or is
                                        // a directional; in those cases nothing claims it here,
                                        // and the later blocks decide.
                                        if (StateUtils.isState(token))
                                        {
                                            string state1 = StateUtils.getStateOfficialAbbreviation(token);
                                            string state2 = StateUtils.getStateOfficialAbbreviation(state);
                                            if (string.Compare(state1, state2, true) == 0)
                                            {
                                                // The known state is stored as a pre type
                                                // abbreviation. reached_pre_type is not set here, so
                                                // another pre type can still follow.
                                                pre_type_components.Add(lMatchedToken.OfficialAbbreviation);
                                                if (lMatchedToken.NumberOfMatchTokens > 1)
                                                {
                                                    x = x + lMatchedToken.NumberOfMatchTokens - 1;
                                                }
                                                foundMatch = true;
                                            }
                                            else if ((!pre_article_matcher.HasMatchStartingAt(x, tokens)) && (!DirectionalUtils.isDirectional(token)))
                                            {
                                                // x is not advanced here, so the other tokens of a
                                                // multi-token match are classified one by one on
                                                // later iterations.
                                                street_name_components.Add(lMatchedToken.OfficialFullName);
                                                foundMatch = true;
                                            }
                                        }

                                        else
                                        {
                                            // For a non-state pre type with no name yet, the token
                                            // right after the whole match decides. A suffix there
                                            // makes the match part of the name; anything else
                                            // makes it a pre type.
                                            if (hasNext)
                                            {
                                                if (x + lMatchedToken.NumberOfMatchTokens < tokens.Length)
                                                {
                                                    // x + NumberOfMatchTokens indexes the first token
                                                    // after the match; a 2-token match at x = 0 looks at
                                                    // token 2. The bounds check above keeps this index
                                                    // inside the array.
                                                    string tokenAfterTokenMatch = tokens[x + lMatchedToken.NumberOfMatchTokens];
                                                    if (StreetSuffixUtils.isStreetSuffix((tokenAfterTokenMatch)))
                                                    {
                                                        // A single-token match keeps the raw token rather
                                                        // than the official full name. A multi-token match
                                                        // uses the official full name and skips its extra
                                                        // tokens.
                                                        if (lMatchedToken.NumberOfMatchTokens > 1)
                                                        {
                                                            street_name_components.Add(lMatchedToken.OfficialFullName);
                                                            x = x + lMatchedToken.NumberOfMatchTokens - 1;
                                                        }
                                                        else
                                                        {
                                                            street_name_components.Add(token);
                                                        }
                                                        foundMatch = true;
                                                    }
                                                    else
                                                    {
                                                        // The match becomes the pre type in its official
                                                        // abbreviation. Setting reached_pre_type then blocks
                                                        // any further pre type for the rest of the line.
                                                        pre_type_components.Add(lMatchedToken.OfficialAbbreviation);
                                                        if (lMatchedToken.NumberOfMatchTokens > 1)
                                                        {
                                                            x = x + lMatchedToken.NumberOfMatchTokens - 1;
                                                        }
                                                        foundMatch = true;


                                                        reached_pre_type = true;
                                                    }

                                                }
                                                else
                                                {
                                                    // The match runs to the end of the line, so no
                                                    // suffix can follow it. It is kept as the name in
                                                    // its official full name.
                                                    street_name_components.Add(lMatchedToken.OfficialFullName);
                                                    foundMatch = true;
                                                    if (lMatchedToken.NumberOfMatchTokens > 1)
                                                    {
                                                        x = x + lMatchedToken.NumberOfMatchTokens - 1;
                                                    }

                                                }

                                            }
                                            else
                                            {

                                                // A pre type match on the last token is also treated
                                                // as the name, in its official full name.
                                                street_name_components.Add(lMatchedToken.OfficialFullName);
                                                foundMatch = true;
                                                if (lMatchedToken.NumberOfMatchTokens > 1)
                                                {
                                                    x = x + lMatchedToken.NumberOfMatchTokens - 1;
                                                }

                                            }
                                        }
                                    }
                                }



                                // The pre article block only sees tokens the pre type block left
                                // unclaimed.
                                if ((!foundMatch) && (!reached_pre_article) && (pre_article_matcher.HasMatchStartingAt(x, tokens)))
                                {
                                    MultiTokenMatchedComponent preArticleMatchedToken = (MultiTokenMatchedComponent)pre_article_matcher.GetLongestMatchWithName(x, tokens);
                                    // With a name started, the token decides where it goes. A
                                    // suffix becomes the trailing suffix, a state stays raw in the
                                    // name, and anything else adds the article's official full
                                    // name. x is not advanced in this branch.
                                    if (street_name_components.Count > 0)
                                    {
                                        if (StreetSuffixUtils.isStreetSuffix(token))
                                        {
                                            string streetSfx = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token);
                                            if (!string.IsNullOrEmpty(streetSfx))
                                            {
                                                trailing_suffix_components.Add(streetSfx);
                                                reached_trailing_suffix = true;
                                            }
                                            else
                                            {
                                                // A suffix word without an official abbreviation
                                                // stops the parse. The catch at the end wraps this
                                                // message with its own prefix.
                                                throw new Exception("StreetSuffix officialAbbrv is null for: " + token);
                                            }
                                        }
                                        else if (StateUtils.isState(token))
                                        {
                                            street_name_components.Add(token);
                                        }
                                        else
                                        {
                                            street_name_components.Add(preArticleMatchedToken.OfficialFullName);
                                        }
                                        foundMatch = true;
                                    }
                                    else
                                    {

                                        // No name yet. A state token that differs from the known
                                        // state starts the pre article. One equal to the known
                                        // state is left unclaimed by this block.
                                        if (StateUtils.isState(token))
                                        {
                                            string state1 = StateUtils.getStateOfficialAbbreviation(token);
                                            string state2 = StateUtils.getStateOfficialAbbreviation(state);
                                            if (string.Compare(state1, state2, true) != 0)
                                            {
                                                pre_article_components.Add(preArticleMatchedToken.OfficialFullName);
                                                if (preArticleMatchedToken.NumberOfMatchTokens > 1)
                                                {
                                                    x = x + preArticleMatchedToken.NumberOfMatchTokens - 1;
                                                }
                                                foundMatch = true;
                                            }
                                        }
                                        else if (hasNext)
                                        {
                                            // A non-state article with a word after it starts the
                                            // pre article, and x skips the match's extra tokens.
                                            pre_article_components.Add(preArticleMatchedToken.OfficialFullName);
                                            if (preArticleMatchedToken.NumberOfMatchTokens > 1)
                                            {
                                                x = x + preArticleMatchedToken.NumberOfMatchTokens - 1;
                                            }
                                            foundMatch = true;
                                        }
                                        else
                                        {
                                            // An article that is the last token goes into the
                                            // street name instead of the pre article.
                                            street_name_components.Add(preArticleMatchedToken.OfficialFullName);
                                        }
                                        // Set whenever an article match is handled while the name
                                        // is empty, even if the token went unclaimed. From then on
                                        // no pre type is tried for later tokens.
                                        reached_pre_type = true;

                                    }
                                }



                                //
                                // End of single token find section
                                //

                                if (!foundMatch)
                                {
                                    // General classifier for tokens no earlier block claimed. A
                                    // suffix word that is the last token is the trailing suffix;
                                    // elsewhere it is read as part of the name.
                                    if (StreetSuffixUtils.isStreetSuffix(token))
                                    {
                                        string officialSuffixName = StreetSuffixUtils.getStreetSuffixOfficialName(token);
                                        if (!hasNext)
                                        {
                                            trailing_suffix_components.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token));
                                        }
                                        else
                                        {
                                            // Saint is parsed as a StreetSuffix... need to make sure it requires another nonsuffix before it is recognized
                                            if (string.Compare(token, "ST", true) == 0)
                                            {
                                                // ST before another word is spelled out, so "ST
                                                // JAMES" adds the name part "SAINT".
                                                street_name_components.Add("SAINT");
                                            }
                                            else if (string.Compare(token, "LA", true) == 0)
                                            {
                                                // LA and VIA are kept as written instead of being
                                                // expanded to a suffix's official name.
                                                street_name_components.Add(token);
                                            }
                                            else if (string.Compare(token, "VIA", true) == 0)
                                            {
                                                street_name_components.Add(token);
                                            }
                                            else
                                            {
                                                // Any other suffix word in mid-line is expanded to
                                                // its official full name inside the street name.
                                                street_name_components.Add(officialSuffixName);
                                            }
                                        }
                                        foundMatch = true;
                                    }
                                    else if (pre_qualifier_matcher.HasMatchStartingAt(x, tokens))
                                    {
                                        // Pre qualifiers are only considered for tokens that are
                                        // not suffix words. This matcher is read through
                                        // GetLongestMatch, not the WithName variant used for the
                                        // others.
                                        MultiTokenMatchedComponent preQualifierMatchedToken = (MultiTokenMatchedComponent)pre_qualifier_matcher.GetLongestMatch(x, tokens);


                                        // After the name has begun, a qualifier is just another
                                        // name word. It is added in its official full name,
                                        // without skipping x.
                                        if (street_name_components.Count > 0)
                                        {
                                            street_name_components.Add(preQualifierMatchedToken.OfficialFullName);
                                            foundMatch = true;
                                        }
                                        else if (hasNext)
                                        {
                                            // At the start of the line the words after the
                                            // qualifier decide. With Q S1 S2, where both S are
                                            // suffix words, Q becomes the pre qualifier. With Q S
                                            // at the end, or Q S X where X is not a suffix, Q goes
                                            // into the name.
                                            if (StreetSuffixUtils.isStreetSuffix(nextToken))
                                            {
                                                if (hasNNext)
                                                {
                                                    if (StreetSuffixUtils.isStreetSuffix(nNextToken))
                                                    {
                                                        pre_qualifier_components.Add(preQualifierMatchedToken.OfficialFullName);
                                                        if (preQualifierMatchedToken.NumberOfMatchTokens > 1)
                                                        {
                                                            x = x + preQualifierMatchedToken.NumberOfMatchTokens - 1;
                                                        }
                                                        foundMatch = true;
                                                    }
                                                    else
                                                    {
                                                        street_name_components.Add(preQualifierMatchedToken.OfficialFullName);
                                                        foundMatch = true;
                                                    }
                                                }
                                                else
                                                {
                                                    street_name_components.Add(preQualifierMatchedToken.OfficialFullName);
                                                    foundMatch = true;
                                                }
                                            }
                                            else
                                            {
                                                // A qualifier followed by a non-suffix word becomes
                                                // the pre qualifier, and x skips the match's extra
                                                // tokens.
                                                pre_qualifier_components.Add(preQualifierMatchedToken.OfficialFullName);
                                                if (preQualifierMatchedToken.NumberOfMatchTokens > 1)
                                                {
                                                    x = x + preQualifierMatchedToken.NumberOfMatchTokens - 1;
                                                }
                                                foundMatch = true;
                                            }
                                        }
                                        else
                                        {
                                            // A qualifier that is the last token with an empty
                                            // name also becomes the pre qualifier.
                                            pre_qualifier_components.Add(preQualifierMatchedToken.OfficialFullName);
                                            if (preQualifierMatchedToken.NumberOfMatchTokens > 1)
                                            {
                                                x = x + preQualifierMatchedToken.NumberOfMatchTokens - 1;
                                            }
                                            foundMatch = true;
                                        }
                                    }
                                    else if (token.Length == 1)
                                    {
                                        // Any one-character token goes into the name whatever
                                        // follows it. When it is the first part of the name, the
                                        // join later attaches the next part to it without a space.
                                        if (!hasNext)
                                        {
                                            street_name_components.Add(token);
                                        }
                                        else
                                        {
                                            if (StreetSuffixUtils.isStreetSuffix(nextToken))
                                            {
                                                street_name_components.Add(token);
                                            }
                                            else
                                            {
                                                street_name_components.Add(token);
                                            }
                                        }
                                        foundMatch = true;
                                    }
                                    else if (common_name_substitution_matcher.HasMatchStartingAt(x, tokens))
                                    {
                                        // A known substitution is stored in its official full
                                        // name, and x skips the extra tokens of a multi-token
                                        // match.
                                        MultiTokenMatchedComponent commonNameSubstitutionMatchedToken = (MultiTokenMatchedComponent)common_name_substitution_matcher.GetLongestMatchWithName(x, tokens);
                                        street_name_components.Add(commonNameSubstitutionMatchedToken.OfficialFullName);
                                        if (commonNameSubstitutionMatchedToken.NumberOfMatchTokens > 1)
                                        {
                                            x = x + commonNameSubstitutionMatchedToken.NumberOfMatchTokens - 1;

                                        }
                                        foundMatch = true;
                                    }
                                    else
                                    {
                                        // Anything else is taken into the street name as written,
                                        // with any hyphen prefix. The street name join strips a
                                        // leading hyphen.
                                        street_name_components.Add(token);
                                        foundMatch = true;
                                    }

                                    // The branch chain above always sets foundMatch, so as written
                                    // nothing below this point runs, the post-qualifier branch included.
                                    if (!foundMatch)
                                    {
                                        
                                        //
                                        // Lastly we check for Pre address unit numbers that are not just numbers and may not even be right after pre qualifier --- e.g. Kings Highway Suite 5 Route 9 or whatever
                                        //
                                        if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(token))
                                        {
                                            if (!hasNext)
                                            {
                                                if (StreetSuffixUtils.isStreetSuffix(token))
                                                {
                                                    trailing_suffix_components.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token));
                                                    foundMatch = true;
                                                }
                                                else
                                                {
                                                    street_name_components.Add(token);
                                                    foundMatch = true;
                                                }
                                            }
                                            else if (string.Compare(token, "NO", true) == 0)
                                            {
                                                if (reached_trailing_suffix)
                                                {
                                                    string oAbbrvToken = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(token);
                                                    if (string.Compare(oAbbrvToken, "UNIT", true) == 0)
                                                    {
                                                        foundMatch = true;
                                                    }
                                                }
                                            }
                                            else if (StreetSuffixUtils.HasStreetSuffix(x + 1, tokens))
                                            {
                                                string streetType = StreetSuffixUtils.getStreetSuffixOfficialName(token);
                                                if (!string.IsNullOrEmpty(streetType))
                                                {
                                                    street_name_components.Add(streetType);
                                                }
                                                else
                                                {
                                                    street_name_components.Add(token);
                                                }
                                                foundMatch = true;
                                            }
                                            //
                                            // If this is followed by a Unit Designator then we assume it is a trailing suffix 
                                            //
                                            else if (SecondaryAddressUnitDesignatorUtils.HasSecondaryAddressUnitDesignator(x + 1, tokens))
                                            {
                                                trailing_suffix_components.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token));
                                                reached_trailing_suffix = true;
                                                foundMatch = true;
                                            }
                                            else if (reached_trailing_suffix)
                                            {
                                                string oAbbrvToken = SecondaryAddressUnitDesignatorUtils.getSecondaryAddressUnitDesignatorOfficialAbbreviation(token);
                                                if (string.Compare(oAbbrvToken, "UNIT", true) == 0)
                                                {
                                                    foundMatch = true;
                                                }
                                            }
                                        }

                                        if ((!foundMatch) && (!reached_trailing_suffix))
                                        {
                                            if (StreetSuffixUtils.isStreetSuffix(token))
                                            {
                                                if (street_name_components.Count != 0)
                                                {
                                                    if (hasNext)
                                                    {
                                                        if (StreetSuffixUtils.HasStreetSuffix(x + 1, tokens))
                                                        {
                                                            string nextSuffix = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(x + 1, tokens);
                                                            if (SecondaryAddressUnitDesignatorUtils.isSecondaryAddressUnitDesignator(nextSuffix))
                                                            {
                                                                int suffixIndex = StreetSuffixUtils.GetStreetSuffixIndex(x + 1, tokens);
                                                                if (string.Compare(nextSuffix, "TRL", true) == 0)
                                                                {
                                                                    if (suffixIndex == tokens.Length - 1)
                                                                    {
                                                                        street_name_components.Add(token);
                                                                    }
                                                                    else
                                                                    {
                                                                        bool hasUnitAfterSuffix = SecondaryAddressUnitDesignatorUtils.HasSecondaryAddressUnitDesignator(suffixIndex + 1, tokens);
                                                                        if (hasUnitAfterSuffix)
                                                                        {
                                                                            street_name_components.Add(token);
                                                                        }
                                                                        else
                                                                        {
                                                                            trailing_suffix_components.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token));
                                                                            reached_trailing_suffix = true;
                                                                        }
                                                                    }
                                                                }
                                                                else if (suffixIndex < tokens.Length - 1)
                                                                {
                                                                    trailing_suffix_components.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token));
                                                                    reached_trailing_suffix = true;
                                                                }
                                                                else
                                                                {
                                                                    street_name_components.Add(token);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                street_name_components.Add(StreetSuffixUtils.getStreetSuffixOfficialName(token));
                                                            }
                                                        }
                                                        else
                                                        {
                                                            string streetSfx = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token);
                                                            if (string.Compare(streetSfx, StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("green"), true) == 0)
                                                            {
                                                                street_name_components.Add(streetSfx);
                                                                foundMatch = true;
                                                            }
                                                            else if (string.Compare(streetSfx, StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("passage"), true) == 0)
                                                            {
                                                                street_name_components.Add(streetSfx);
                                                                foundMatch = true;
                                                            }
                                                            else
                                                            {
                                                                trailing_suffix_components.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token));
                                                                reached_trailing_suffix = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        string streetSfx = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token);
                                                        if (string.Compare(streetSfx, StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("green"), true) == 0)
                                                        {
                                                            street_name_components.Add(streetSfx);
                                                            foundMatch = true;
                                                        }
                                                        else if (string.Compare(streetSfx, StreetSuffixUtils.getStreetSuffixOfficialAbbreviation("passage"), true) == 0)
                                                        {
                                                            street_name_components.Add(streetSfx);
                                                            foundMatch = true;
                                                        }
                                                        else
                                                        {
                                                            trailing_suffix_components.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token));
                                                            reached_trailing_suffix = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    string officialSuffixName = StreetSuffixUtils.getStreetSuffixOfficialName(token);
                                                    if (string.Compare(token, "ST", true) == 0)
                                                    {
                                                        street_name_components.Add("SAINT");
                                                    }
                                                    else if (string.Compare(token, "LA", true) == 0)
                                                    {
                                                        street_name_components.Add(token);
                                                    }
                                                    else if (string.Compare(token, "VIA", true) == 0)
                                                    {
                                                        street_name_components.Add(token);
                                                    }
                                                    else
                                                    {
                                                        street_name_components.Add(officialSuffixName);
                                                    }
                                                }
                                            }
                                            else if (DirectionalUtils.isDirectional(token))
                                            {
                                                if (!hasNext)
                                                {
                                                    if (street_name_components.Count == 0)
                                                    {
                                                        street_name_components.Add(token);
                                                    }
                                                    else
                                                    {
                                                        //
                                                        // if it is at the end, we want it in the street name also.
                                                        //
                                                        street_name_components.Add(token);
                                                    }
                                                }
                                                else if (street_name_components.Count == 0)
                                                {
                                                    if (StreetSuffixUtils.isStreetSuffix(nextToken))
                                                    {
                                                        if (pre_type_matcher.HasMatchStartingAt(x + 1, tokens))
                                                        {
                                                            if (hasNNext)
                                                            {
                                                                if (DirectionalUtils.isDirectional(nNextToken))
                                                                {
                                                                    street_name_components.Add(token);
                                                                }
                                                                else
                                                                {
                                                                    street_name_components.Add(token);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                street_name_components.Add(token);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            street_name_components.Add(token);
                                                        }

                                                    }
                                                }
                                                else
                                                {
                                                    string lastPreQual = (string)street_name_components[street_name_components.Count - 1];
                                                    if (pre_type_matcher.HasMatchStartingAt(x - 1, tokens))
                                                    {
                                                        street_name_components.Add(token);
                                                    }
                                                    else if (StreetSuffixUtils.HasStreetSuffix(x + 1, tokens))
                                                    {
                                                        string streetType = StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(x + 1, tokens);
                                                        if (string.Compare(streetType, "TRL", true) == 0)
                                                        {
                                                            street_name_components.Add(token);
                                                        }
                                                        else
                                                        {
                                                            street_name_components.Add(token);
                                                        }

                                                    }
                                                    else
                                                    {
                                                        street_name_components.Add(token);
                                                    }

                                                }
                                            }
                                            else if (street_name_components.Count == 0)
                                            {
                                                if (common_name_substitution_matcher.HasMatchStartingAt(x, tokens))
                                                {
                                                    MultiTokenMatchedComponent commonNameSubstitutionMatchedToken = (MultiTokenMatchedComponent)common_name_substitution_matcher.GetLongestMatchWithName(x, tokens);
                                                    street_name_components.Add(commonNameSubstitutionMatchedToken.OfficialFullName);
                                                    if (commonNameSubstitutionMatchedToken.NumberOfMatchTokens > 1)
                                                    {
                                                        x = x + commonNameSubstitutionMatchedToken.NumberOfMatchTokens - 1;

                                                    }

                                                }
                                                else
                                                {
                                                    street_name_components.Add(token);
                                                }
                                            }
                                            else if (StreetSuffixUtils.isStreetSuffix(token))
                                            {
                                                trailing_suffix_components = new ArrayList();
                                                trailing_suffix_components.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token));
                                                reached_trailing_suffix = true;
                                            }
                                            else if (post_qualifier_matcher.HasMatchStartingAt(x, tokens))
                                            {
                                                MultiTokenMatchedComponent postQualifierMatchedToken = (MultiTokenMatchedComponent)post_qualifier_matcher.GetLongestMatchWithName(x, tokens);
                                                post_qualifier_components.Add(postQualifierMatchedToken.OfficialAbbreviation);
                                                if (postQualifierMatchedToken.NumberOfMatchTokens > 1)
                                                {
                                                    x = x + postQualifierMatchedToken.NumberOfMatchTokens - 1;
                                                }
                                                foundMatch = true;
                                            }
                                            else
                                            {
                                                if (!token.StartsWith("-"))
                                                {
                                                    street_name_components.Add(token);
                                                }
                                                else
                                                {
                                                    if (token.Length > 1)
                                                    {
                                                        string newToken = token.Substring(1);
                                                        street_name_components.Add(newToken.Trim());
                                                    }
                                                    else
                                                    {
                                                        street_name_components.Add(token);
                                                    }
                                                }
                                            }
                                        }
                                        //
                                        // This portion covers the case where the token is actually a trailing suffix
                                        // 
                                        else if ((!foundMatch) && (StreetSuffixUtils.isStreetSuffix(token)))
                                        {
                                            if (trailing_suffix_components.Count > 0)
                                            {
                                                string officialSuffixName = StreetSuffixUtils.getStreetSuffixOfficialName((string)trailing_suffix_components[0]);
                                                street_name_components.Add(officialSuffixName);
                                                trailing_suffix_components = new ArrayList();
                                                trailing_suffix_components.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token));

                                            }
                                            else
                                            {
                                                trailing_suffix_components.Add(StreetSuffixUtils.getStreetSuffixOfficialAbbreviation(token));
                                            }
                                            reached_trailing_suffix = true;
                                        }
                                    }
                                }
                            }
                        }
                    }



                    //
                    // Now put all this back into the address object
                    //
                    for (int i = 0; i < pre_type_components.Count; i++)
                    {
                        // Pre type abbreviations are joined with single spaces in the order they
                        // were found, skipping null or empty entries. For example, entries A,
                        // empty and B give "A B".
                        string val = (string)pre_type_components[i];
                        if (!string.IsNullOrEmpty(val))
                        {
                            // A space goes before each entry except the first non-empty one, so no
                            // leading space appears even when earlier entries were empty.
                            if (!string.IsNullOrEmpty(pre_type))
                            {
                                pre_type += " ";
                            }
                            pre_type += val;
                        }
                    }
                    pre_type = pre_type.Trim();


                    // Pre articles, pre qualifiers, trailing suffixes and post qualifiers use the
                    // same plain join. Only the street name uses the special spacing rules below.
                    for (int i = 0; i < pre_article_components.Count; i++)
                    {
                        String val = (String)pre_article_components[i];
                        if (!string.IsNullOrEmpty(val))
                        {
                            if (!string.IsNullOrEmpty(pre_article))
                            {
                                pre_article += " ";
                            }
                            pre_article += val;
                        }
                    }
                    pre_article = pre_article.Trim();

                    for (int i = 0; i < pre_qualifier_components.Count; i++)
                    {
                        String val = (String)pre_qualifier_components[i];
                        if (!string.IsNullOrEmpty(val))
                        {
                            if (!string.IsNullOrEmpty(pre_qualifier))
                            {
                                pre_qualifier += " ";
                            }
                            pre_qualifier += val;
                        }
                    }
                    pre_qualifier = pre_qualifier.Trim();

                    // The street name join chooses spacing for each entry from what is already
                    // built. A leading hyphen is stripped, a one-character name so far is joined
                    // to the next part without a space, and number words that follow number words
                    // are also joined without one.
                    for (int i = 0; i < street_name_components.Count; i++)
                    {
                        String val = (String)street_name_components[i];
                        if (!string.IsNullOrEmpty(val))
                        {
                            string toAdd = "";
                            if (!string.IsNullOrEmpty(street_name))
                            {
                                // A hyphenated part such as "-B" after "12" gives "12 B". After a
                                // one-character name "A" it gives "AB".
                                if (val.StartsWith("-"))
                                {
                                    if (street_name.Length == 1)
                                    {
                                        toAdd = val.Substring(1).Trim();
                                    }
                                    else
                                    {
                                        toAdd = " " + val.Substring(1).Trim();
                                    }
                                }
                                else if (street_name.Length == 1)
                                {
                                    // A one-character name so far takes the next part without a
                                    // space, so "A" followed by "1" gives "A1".
                                    toAdd = val.Trim();
                                }
                                else if (NumberUtils.IsNumberWords(street_name))
                                {
                                    // When the name so far and the new part both pass
                                    // IsNumberWords, they are joined without a space. A part that
                                    // is not number words gets a space after number words.
                                    if (NumberUtils.IsNumberWords(val))
                                    {
                                        toAdd = val.Trim();
                                    }
                                    else
                                    {
                                        toAdd = " " + val.Trim();
                                    }
                                }
                                else
                                {
                                    // Default: a single space, then the trimmed part.
                                    toAdd = " " + val.Trim();
                                }
                            }
                            else if (val.StartsWith("-"))
                            {
                                // A leading hyphen on the very first part is dropped, so "-B"
                                // alone gives "B".
                                toAdd = val.Substring(1).Trim();
                            }
                            else
                            {
                                // The first plain part is taken untrimmed. The final Trim removes
                                // any outer spaces it had.
                                toAdd = val;
                            }
                            street_name += toAdd;
                        }
                    }
                    street_name = street_name.Trim();



                    // Trailing suffix abbreviations are joined with spaces. More than one entry
                    // can appear when suffix words were taken at several points in the loop.
                    for (int i = 0; i < trailing_suffix_components.Count; i++)
                    {
                        String val = (String)trailing_suffix_components[i];
                        if (!string.IsNullOrEmpty(val))
                        {
                            if (!string.IsNullOrEmpty(trailing_suffix))
                            {
                                trailing_suffix += " ";
                            }
                            trailing_suffix += val;
                        }
                    }
                    trailing_suffix = trailing_suffix.Trim();

                    // Post qualifier abbreviations are joined the same way.
                    for (int i = 0; i < post_qualifier_components.Count; i++)
                    {
                        String val = (String)post_qualifier_components[i];
                        if (!string.IsNullOrEmpty(val))
                        {
                            if (!string.IsNullOrEmpty(post_qualifier))
                            {
                                post_qualifier += " ";
                            }
                            post_qualifier += val;
                        }
                    }
                    post_qualifier = post_qualifier.Trim();

                    //
                    // Put it all back into the address object
                    //
                    add.PreType = pre_type;
                    // Together with PreType above, these assignments replace any earlier component
                    // values on add. Components for which nothing was found are set to empty
                    // strings.
                    add.PreQualifier = pre_qualifier;
                    add.PreArticle = pre_article;
                    add.StreetName = street_name;
                    add.Suffix = trailing_suffix;
                    add.PostQualifier = post_qualifier;

                }
            }
            catch (Exception e)
            {
                // Wraps any failure in one Exception with a fixed prefix and keeps the original as
                // InnerException. The timing lines below are skipped in that case.
                throw new Exception("Exception in ParseAddress: " + e.Message, e);
            }

            // End of the timing window. TimeTaken is the wall-clock span since s2, and it is set
            // even when inputString was null or empty.
            DateTime e2 = DateTime.Now;
            add.TimeTaken = e2.Subtract(s2);
        }
    }
}
