using System;
using System.Collections;
using VALREREL.ZenneLor.Common.Core.TokenMatchers;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes
{
    #region StarRouteMatcher
    /// <summary>
    /// Finds star route wording ("STAR ROUTE", "STAR RT", ...) in space-separated, upper-case
    /// address tokens and the route number that follows it, the way RuralRouteMatcher does for
    /// rural routes.
    /// </summary>
    public class StarRouteMatcher
    {
        public static string[] OFFICIAL_ABBRV = new string[] { "STAR", "ROUTE" };

        /// <summary>
        /// One-token spellings are the run-together forms only; a lone "STAR" may be a street name.
        /// </summary>
        public static string[][] UNIGRAM_SYNONYMS = new string[][] {
            new string[]{ "STARRT"},
            new string[]{ "STARRTE"},
            new string[]{ "STARROUTE"}
        };

        public static string[][] BIGRAM_SYNONYMS = new string[][]{
            new string[]{ "STAR", "R"},
            new string[]{ "STAR", "RT"},
            new string[]{ "STAR", "RTE"},
            new string[]{ "STAR", "ROUTE"} };

        public static string[][] TRIGRAM_SYNONYMS = new string[][]{};

        /// <summary>
        /// Tokens between the route wording and its number that are passed over, as in "STAR RT NO
        /// 5".
        /// </summary>
        public static ArrayList PRE_NUMBER_SKIP_WORDS = new ArrayList { "#", "NUMBER", "NMB", "NMBR", "NO" };

        /// <summary>
        /// A box word ends the number search, so "STAR RT BOX 12" yields no route number.
        /// </summary>
        public static ArrayList BOX_STOP_WORDS = new ArrayList { "BX", "BOX" };

        /// <summary>
        /// Order matters only for ties: a later set replaces the current best only when its matched
        /// text is strictly longer.
        /// </summary>
        public static ArrayList nGramSynonymSets = new ArrayList { UNIGRAM_SYNONYMS, BIGRAM_SYNONYMS, TRIGRAM_SYNONYMS };

        /// <summary>
        /// The longest star route wording with the number after it, or null when there is none.
        /// The number is the first token after the wording that is not a skip word; a box word met
        /// first leaves the route without a number.
        /// </summary>
        public static StarRoute GetStarRouteWithNumber(string[] tokens)
        {
            StarRoute ret = null;

            try
            {
                ret = GetLongestStarRoute(tokens);

                if (ret != null)
                {
                    // First token after the wording; for "STAR RT NO 7" the match starts at 0 with
                    // 2 tokens, so the search starts at 2.
                    int matchEnd = ret.SourceStartPosition + ret.NumberOfTokens;

                    for (int i = matchEnd; i < tokens.Length; i++)
                    {
                        if (BOX_STOP_WORDS.Contains(tokens[i]))
                        {
                            break;
                        }

                        if (!PRE_NUMBER_SKIP_WORDS.Contains(tokens[i]))
                        {
                            ret.HasStarRouteNumber = true;
                            ret.StarRouteNumber = tokens[i];
                            ret.SourceEndPosition = i;
                            // The match is widened to cover the number: "STAR RT NO 7" ends at 3,
                            // giving 4 tokens.
                            ret.NumberOfTokens = ret.SourceEndPosition - ret.SourceStartPosition + 1;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception occurred in StarRouteMatcher: " + e.Message, e);
            }

            return ret;
        }

        /// <summary>
        /// The star route wording whose matched text is longest, or null; an empty token array
        /// gives null.
        /// </summary>
        private static StarRoute GetLongestStarRoute(string[] tokens)
        {
            StarRoute longest = null;

            try
            {
                if (tokens.Length > 0)
                {
                    int longestLength = 0;
                    string officialAbbreviation = String.Join(" ", OFFICIAL_ABBRV);

                    for (int i = 0; i < nGramSynonymSets.Count; i++)
                    {
                        string[][] synonymSet = (string[][])nGramSynonymSets[i];

                        foreach (string[] tokensToMatch in synonymSet)
                        {
                            int matchStart = NGramTokenMatcher.GetStartingMatchIndex(tokens, tokensToMatch);

                            if (matchStart >= 0)
                            {
                                StarRoute m = new StarRoute(String.Join(" ", tokensToMatch), officialAbbreviation);
                                m.NumberOfTokens = tokensToMatch.Length;
                                m.SourceStartPosition = matchStart;
                                m.SourceEndPosition = matchStart + tokensToMatch.Length - 1;
                                m.Tokens = new string[tokensToMatch.Length];
                                Array.Copy(tokens, matchStart, m.Tokens, 0, tokensToMatch.Length);

                                if (m.StringLength > longestLength)
                                {
                                    longestLength = m.StringLength;
                                    longest = m;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception occurred in StarRouteMatcher: " + e.Message, e);
            }

            return longest;
        }
    }
    #endregion
}
