/*
 * Finds a highway contract route marker in a space-separated address line and, on request, the
 * route number that follows it. Every string entry point splits on single spaces and passes the
 * tokens to GetLongestHighwayContractRoute. That method tries each unigram, bigram and trigram
 * synonym through NGramTokenMatcher and keeps the match with the greatest StringLength.
 * GetHighwayContractRouteWithNumber then scans the tokens after that match, steps over skip words,
 * stops at box words, and widens the match's span to include the number. All tables are public
 * static fields, so a change made to them at runtime affects every caller.
 */
using System;
using System.Collections;
using System.Text;
using VALREREL.ZenneLor.Common.Core.TokenMatchers;
namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes
{
    public class HighwayContractRouteMatcher
    {
        /// <summary>
        /// These words are joined with spaces into "HIGHWAY CONTRACT ROUTE", the official form
        /// given to every match whichever synonym was found.
        /// </summary>
        public static string[] OFFICIAL_ABBRV = { "HIGHWAY", "CONTRACT", "ROUTE" };
        /// <summary>
        /// Single-token forms. Each inner array is one candidate token sequence handed to the
        /// n-gram matcher.
        /// </summary>
        public static string[][] UNIGRAM_SYNONYMS = new string[][]
            {
                new string[] {"HC"},
                new string[] {"HCR"},
                new string[] {"HCRT"},
                new string[] {"HCRTE"},
                new string[] {"HRC"}
            };
        /// <summary>
        /// Two-token forms, each tried as a separate candidate. A hit records both tokens as the
        /// span.
        /// </summary>
        public static string[][] BIGRAM_SYNONYMS = new string[][]
            {
                new string[] {"HC", "R"},
                new string[] {"HC", "RTE"},
                new string[] {"HC", "RT"},
                new string[] {"HC", "ROUTE"},
                new string[] {"HWC", "R"},
                new string[] {"HWC", "RTE"},
                new string[] {"HWC", "RT"},
                new string[] {"HWC", "ROUTE"},
                new string[] {"HWYC", "R"},
                new string[] {"HWYC", "RTE"},
                new string[] {"HWYC", "RT"},
                new string[] {"HWYC", "ROUTE"}
            };
        /// <summary>
        /// This set is empty, so the trigram pass never produces a match.
        /// </summary>
        public static string[][] TRIGRAM_SYNONYMS = new string[][]
            {
            };
        // these are words that are valid but should be stepped over when finding the highway contract number
        public static ArrayList PRE_NUMBER_SKIP_WORDS = new ArrayList
            {
                "#",
                "NUMBER",
                "NMB",
                "NMBR",
                "NO"
            };
        /// <summary>
        /// These tokens end the number search. ArrayList.Contains compares strings exactly, so a
        /// token such as "Box" or "BOX," would not stop it.
        /// </summary>
        public static ArrayList BOX_STOP_WORDS = new ArrayList
            {
                "BX",
                "BOX"
            };
        /// <summary>
        /// The order of the sets is the search order. A later match replaces an earlier one only
        /// when strictly longer, so a tie goes to whichever was found first.
        /// </summary>
        public static ArrayList nGramSynonymSets = new ArrayList
            {
                UNIGRAM_SYNONYMS,
                BIGRAM_SYNONYMS,
                TRIGRAM_SYNONYMS
            };
        #region static utility stuff
        public static bool HasHighwayContractRoute(string s)
        {
            bool ret = false;

            if (!String.IsNullOrEmpty(s))
            {
                // Splitting on single spaces means repeated spaces produce empty tokens. The
                // number search steps over those tokens.
                string[] tokens = s.Split(' ');
                ret = HasHighwayContractRoute(tokens);
            }

            return ret;
        }

        public static bool HasHighwayContractRoute(string[] tokens)
        {
            bool ret = false;

            HighwayContractRoute boxInfo = GetLongestHighwayContractRoute(tokens);

            if (boxInfo != null)
            {
                ret = true;
            }

            return ret;
        }
        public static HighwayContractRoute GetHighwayContractRoute(string s)
        {
            HighwayContractRoute ret = null;

            if (!String.IsNullOrEmpty(s))
            {
                string[] tokens = s.Split(' ');
                ret = GetHighwayContractRoute(tokens);
            }

            return ret;
        }

        public static HighwayContractRoute GetHighwayContractRoute(string[] tokens)
        {
            // Returns the longest-match result unchanged, with no search for a number.
            return GetLongestHighwayContractRoute(tokens);
        }

        public static HighwayContractRoute GetHighwayContractRouteWithNumber(string s)
        {
            HighwayContractRoute ret = null;

            if (!String.IsNullOrEmpty(s))
            {
                string[] tokens = s.Split(' ');
                ret = GetHighwayContractRouteWithNumber(tokens);
            }

            return ret;
        }

        public static HighwayContractRoute GetHighwayContractRouteWithNumber(string[] tokens)
        {
            HighwayContractRoute ret = null;

            try
            {

                ret = GetLongestHighwayContractRoute(tokens);

                if (ret != null)
                {
                    //search for it's number
                    int searchStart = ret.SourceStartPosition + ret.NumberOfTokens;
                    if (searchStart < tokens.Length)
                    {
                        // Example: if the match is "HC RT" at index 0 in HC RT NO 12 BOX 5, the
                        // search starts at 2. "NO" is skipped and "12" is taken, so
                        // SourceEndPosition becomes 3 and NumberOfTokens becomes 4.
                        for (int i = searchStart; i < tokens.Length; i++)
                        {
                            // there are a couple of words that signify that we've gone too far and should just skip the rest
                            if (BOX_STOP_WORDS.Contains(tokens[i]))
                            {
                                // A box word ends the search with no number set, even if a number
                                // comes after it.
                                break;
                            }
                            // Any non-empty token that is not a skip word is taken as the number,
                            // digits or not.
                            if (tokens[i] != String.Empty && !PRE_NUMBER_SKIP_WORDS.Contains(tokens[i]))
                            {
                                ret.HasHighwayContractRouteNumber = true;
                                ret.HighwayContractRouteNumber = tokens[i];
                                ret.SourceEndPosition = i;
                                ret.NumberOfTokens = (ret.SourceEndPosition - ret.SourceStartPosition) + 1;
                                break;
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Failures are rethrown with a class-specific prefix, and the original is kept as
                // the inner exception.
                throw new Exception("Exception occurred in HighwayContractRouteMatcher: " + e.Message, e);
            }

            return ret;
        }

        public static HighwayContractRoute GetLongestHighwayContractRoute(string s)
        {
            HighwayContractRoute ret = null;
            try
            {
                if (!String.IsNullOrEmpty(s))
                {
                    string[] tokens = s.Split(' ');
                    ret = GetLongestHighwayContractRoute(tokens);
                }

            }
            catch (Exception e)
            {
                throw new Exception("Exception occurred in HighwayContractRouteMatcher: " + e.Message, e);
            }

            return ret;
        }
        public static HighwayContractRoute GetLongestHighwayContractRoute(string[] tokens)
        {
            HighwayContractRoute ret = null;

            try
            {
                // A null array throws on Length and is rewrapped below. An empty array returns
                // null.
                if (tokens.Length > 0)
                {
                    //used to track the longest one since I'm using an array of synonoyms, without the following counter, the last synonmy found would win
                    int longestCounterLength = 0;
                    for (int synoymSetIndex = 0; synoymSetIndex < nGramSynonymSets.Count; synoymSetIndex++)
                    {
                        foreach (string[] currentSynonym in (string[][])nGramSynonymSets[synoymSetIndex])
                        {
                            // Only a non-negative result counts as a match, and it is used as the
                            // start position in tokens.
                            int foundStartIndex = NGramTokenMatcher.GetStartingMatchIndex(tokens, currentSynonym);

                            if (foundStartIndex >= 0)
                            {
                                #region matching code
                                // Rebuilds the synonym as one space-joined string, so
                                // {"HWYC","RT"} becomes "HWYC RT".
                                StringBuilder sbCurrentSynonym = new StringBuilder();
                                for (int i = 0; i < currentSynonym.Length; i++)
                                {
                                    if (i > 0)
                                    {
                                        sbCurrentSynonym.Append(" ");
                                    }
                                    sbCurrentSynonym.Append(currentSynonym[i]);
                                }

                                // The official form is rebuilt in the same way for every match
                                // found.
                                StringBuilder sbOfficialAbbrv = new StringBuilder();
                                for (int i = 0; i < OFFICIAL_ABBRV.Length; i++)
                                {
                                    if (i > 0)
                                    {
                                        sbOfficialAbbrv.Append(" ");
                                    }
                                    sbOfficialAbbrv.Append(OFFICIAL_ABBRV[i]);
                                }

                                HighwayContractRoute hRoute = new HighwayContractRoute(sbCurrentSynonym.ToString(), sbOfficialAbbrv.ToString());
                                hRoute.NumberOfTokens = currentSynonym.Length;
                                hRoute.SourceStartPosition = foundStartIndex;
                                // The end index is inclusive, so a bigram found at index 3 spans
                                // positions 3 to 4.
                                hRoute.SourceEndPosition = foundStartIndex + currentSynonym.Length - 1;

                                //let's also grab the original tokens
                                hRoute.Tokens = new string[currentSynonym.Length];
                                // Copies the input's own tokens at the match position rather than
                                // the entries from the synonym table.
                                Array.Copy(tokens, foundStartIndex, hRoute.Tokens, 0, currentSynonym.Length);
                                // The comparison is strictly greater, so a later match of equal
                                // length keeps the earlier one.
                                if (hRoute.StringLength > longestCounterLength)
                                {
                                    longestCounterLength = hRoute.StringLength;
                                    ret = hRoute;
                                }

                                #endregion

                            }

                        }
                    }

                }

            }
            catch (Exception e)
            {
                // Wraps any failure, including a null token array, with the class-specific prefix.
                throw new Exception("Exception occurred in HighwayContractRouteMatcher: " + e.Message, e);
            }

            return ret;
        }
        #endregion

    }
}
