/*
 * Finds a rural route box marker in address text and, on request, the box number after it. The
 * string overloads split on single spaces and hand off to the token-array overloads. Every search
 * ends in GetLongestRuralRouteBox, which tries each synonym in the tables registered by the static
 * constructor and keeps the match with the greatest StringLength. GetRuralRouteBoxWithNumber then
 * widens that match over the first following token that is not a skip word. The tables are public
 * static fields shared by all callers, and failures are rethrown wrapped.
 */
using System;
using System.Collections;
using System.Text;

using VALREREL.ZenneLor.Common.Core.TokenMatchers;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes
{
    public class RuralRouteBoxMatcher
    {
        /// <summary>
        /// These entries are joined with spaces to form the abbreviation given to every match,
        /// whichever synonym was found; with this one entry that is BOX.
        /// </summary>
        public static string[] OFFICIAL_ABBRV = {  "BOX" };
        /// <summary>
        /// Each inner array is one synonym as a token sequence, and its length sets how many input
        /// tokens a match spans.
        /// </summary>
        public static string[][] UNIGRAM_SYNONYMS = { new string[] { "BOX" }, new string[] { "BX" } };
        /// <summary>
        /// This table is empty, as is the trigram table, so only single-token synonyms can match
        /// until entries are added.
        /// </summary>
        public static string[][] BIGRAM_SYNONYMS = {  };
        public static string[][] TRIGRAM_SYNONYMS = {  };

        /// <summary>
        /// ArrayList.Contains compares with Equals, so skip words match only exactly and
        /// case-sensitively; a lowercase "no" would be taken as the number.
        /// </summary>
        public static ArrayList PRE_NUMBER_SKIP_WORDS = new ArrayList() { "#", "NUMBER", "NMB", "NMBR", "NO" };

        /// <summary>
        /// Filled once by the static constructor in uni, bi, tri order; each entry must be a
        /// string[][] for the cast in the search loop.
        /// </summary>
        public static ArrayList nGramSynonymSets = new ArrayList();

        static RuralRouteBoxMatcher()
        {
            nGramSynonymSets.Add(UNIGRAM_SYNONYMS);
            nGramSynonymSets.Add(BIGRAM_SYNONYMS);
            nGramSynonymSets.Add(TRIGRAM_SYNONYMS);
        }

        // Text
        public static bool HasRuralRouteBox(string s)
        {
            bool ret = false;
            // Null or empty text yields false without tokenizing.
            if (!string.IsNullOrEmpty(s))
            {
                // Splitting on single spaces keeps empty tokens for repeated spaces, which the
                // box number search passes over, so "BOX  12" gives 12.
                string[] tokens = s.Split(' ');
                ret = HasRuralRouteBox(tokens);
            }
            return ret;
        }
        public static bool HasRuralRouteBox(string[] tokens)
        {
            bool ret = false;

            RuralRouteBox prrb = GetLongestRuralRouteBox(tokens);
            if (prrb != null)
            {
                ret = true;
            }
          

            return ret;
        }

        public static RuralRouteBox GetRuralRouteBox(string s)
        {
            RuralRouteBox prrb = null;

            if (!string.IsNullOrEmpty(s))
            {
                string[] tokens = s.Split(' ');
                prrb = GetRuralRouteBox(tokens);
            }
           
            return prrb;
        }

        public static RuralRouteBox GetRuralRouteBox(string[] tokens)
        {
            return GetLongestRuralRouteBox(tokens);
        }

        public static RuralRouteBox GetRuralRouteBoxWithNumber(string s)
        {
            RuralRouteBox prrb = null;

            if (!string.IsNullOrEmpty(s))
            {
                string[] tokens = s.Split(' ');
                prrb = GetRuralRouteBoxWithNumber(tokens);
            }

            return prrb;
        }

        public static RuralRouteBox GetRuralRouteBoxWithNumber(string[] tokens)
        {
            RuralRouteBox prrb = null;

            try
            {
                prrb = GetLongestRuralRouteBox(tokens);


                if (prrb != null)
                {
                    // Example: for tokens PO, BOX, #, 12 with BOX found at position 1, nextIndex
                    // is 2. The # is skipped and 12 becomes the number. SourceEndPosition becomes
                    // 3 and NumberOfTokens becomes 3 - 1 + 1 = 3, so the span covers the skip word
                    // too.
                    int nextIndex = prrb.SourceStartPosition + prrb.NumberOfTokens;
                    // When the marker is the last token, no number is set and the match is
                    // returned as it is.
                    if (nextIndex < tokens.Length)
                    {
                        for (int i = nextIndex; i < tokens.Length; i++)
                        {
                            // The first non-empty token not in the skip list is taken as the number
                            // whatever it contains; if only skip words follow, the match is returned
                            // without a number.
                            if (!string.IsNullOrEmpty(tokens[i]) && !PRE_NUMBER_SKIP_WORDS.Contains(tokens[i]))
                            {
                                prrb.HasRuralRouteBoxNumber = true;
                                prrb.RuralRouteBoxNumber = tokens[i];
                                prrb.SourceEndPosition = i;
                                prrb.NumberOfTokens = prrb.SourceEndPosition - prrb.SourceStartPosition + 1;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception occurred in RuralRouteBoxMatcher: " + e.Message, e);
            }

            return prrb;
        }

        public static RuralRouteBox GetLongestRuralRouteBox(string s)
        {
            RuralRouteBox prrb = null;

            try
            {
                if (!string.IsNullOrEmpty(s))
                {
                    string[] tokens = s.Split(' ');
                    prrb = GetLongestRuralRouteBox(tokens);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception occurred in RuralRouteBoxMatcher: " + e.Message, e);
            }
            return prrb;
        }
        public static RuralRouteBox GetLongestRuralRouteBox(string[] tokens)
        {
            RuralRouteBox prrb = null;


            try
            {
                // An empty array yields null.
                if (tokens.Length > 0)
                {
                    int longestMatchLength = 0;

                    // loop over synonym set from uni to tri gram
                    for (int i = 0; i < nGramSynonymSets.Count; i++)
                    {
                        // loop over a given uni/bi/tri - gram
                        foreach (string[] set in (string[][])nGramSynonymSets[i])
                        {
                            // The matcher returns a single start index, so each synonym gives at
                            // most one match per input; a negative index means no match.
                            int position = NGramTokenMatcher.GetStartingMatchIndex(tokens, set);
                            if (position >= 0)
                            {

                                // The match name is built from the synonym's tokens, not from the
                                // input, so the input's own spelling is kept only in Tokens.
                                StringBuilder sb = new StringBuilder();
                                int y;
                                for (y = 0; y < set.Length; y++)
                                {
                                    if (y > 0)
                                    {
                                        sb.Append(" ");
                                    }
                                    sb.Append(set[y]);
                                }


                                StringBuilder sbAbbr = new StringBuilder();
                                int z;
                                for (z = 0; z < OFFICIAL_ABBRV.Length; z++)
                                {
                                    if(z >0)
                                    {
                                        sbAbbr.Append(" ");
                                    }
                                    sbAbbr.Append(OFFICIAL_ABBRV[z]);
                                }


                                RuralRouteBox match = new RuralRouteBox(sb.ToString(), sbAbbr.ToString());
                                match.NumberOfTokens = set.Length;
                                match.SourceStartPosition = position;
                                match.SourceEndPosition = position + set.Length - 1;
                                match.Tokens = new string[set.Length];
                                // This expects the returned position to leave room for set.Length
                                // tokens; otherwise Array.Copy throws, and the exception is
                                // wrapped below.
                                Array.Copy(tokens, position, match.Tokens, 0, set.Length);

                                // Because the comparison is strictly greater, the first match
                                // found wins a tie, with tables searched uni to tri and synonyms
                                // in table order. A match whose StringLength is 0 is never kept.
                                if (match.StringLength > longestMatchLength)
                                {
                                    longestMatchLength = match.StringLength;
                                    prrb = match;
                                }
                            }
                        }
                    }


                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception occurred in RuralRouteBoxMatcher: " + e.Message, e);
            }

            return prrb;
        }
    }
}
