namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes
{
    using System;
    using System.Text;
    using System.Collections;

    using VALREREL.ZenneLor.Common.Core.TokenMatchers;
    /// <summary>
    /// Finds star route box wording ("BOX" or "BX") the same way the post office box matcher does,
    /// and can take the word after it as the box number.
    /// </summary>
    public class StarRouteBoxMatcher
    {
        /// <summary>
        /// Every match carries "BOX" as its official form.
        /// </summary>
        public static string[] OFFICIAL_ABBRV = { "BOX" };
        public static string[][] UNIGRAM_SYNONYMS = 
        {
                new string[]{ "BOX" },
                new string[]{ "BX" }
        };
        /// <summary>
        /// Empty sets keep the same three-level shape as the post office box matcher, so the search
        /// loop needs no change.
        /// </summary>
        public static string[][] BIGRAM_SYNONYMS = new string[0][];
        public static string[][] TRIGRAM_SYNONYMS = new string[0][];
        /// <summary>
        /// Same list as the post office box matcher: matched exactly and case-sensitively.
        /// </summary>
        public static ArrayList PRE_NUMBER_SKIP_WORDS = new ArrayList() { "#", "NUMBER", "NMB", "NMBR", "NO" };



        // *** This is a NGram syntonym sets collection ***
        public static System.Collections.ArrayList nGramSynonymSets = new System.Collections.ArrayList()
        {
            UNIGRAM_SYNONYMS,
            BIGRAM_SYNONYMS,
            TRIGRAM_SYNONYMS
        };



        // ************************************************************************************
        public static bool HasStarRouteBox(string s)
        {
            bool ret = false;
            if (!string.IsNullOrEmpty(s))
            {
                // Split on single spaces only: two spaces in a row give an empty token, which the
                // number search passes over.
                string[] tokens = s.Split(' ');
                ret = HasStarRouteBox(tokens);
            }

            return ret;
        }

        public static bool HasStarRouteBox(string[] tokens)
        {
            bool ret = false;

            StarRouteBox box = GetLongestStarRouteBox(tokens);
            if (box != null)
            {
                ret = true;
            }

            return ret;
        }

        public static StarRouteBox GetStarRouteBox(string s)
        {
            StarRouteBox ret = null;
            if (!string.IsNullOrEmpty(s))
            {
                string[] tokens = s.Split(' ');
                ret = GetStarRouteBox(tokens);
            }

            return ret;
        }

        public static StarRouteBox GetStarRouteBox(string[] tokens)
        {
            return GetLongestStarRouteBox(tokens);
        }

        public static StarRouteBox GetStarRouteBoxWithNumber(string s)
        {
            StarRouteBox ret = null;
            if (!string.IsNullOrEmpty(s))
            {
                string[] tokens = s.Split(' ');
                ret = GetStarRouteBoxWithNumber(tokens);
            }

            return ret;
        }


        /// <returns>A StarRouteBox containing the start and end token indexes of the box and any
        /// following number or null if not found</returns>
        public static StarRouteBox GetStarRouteBoxWithNumber(string[] tokens)
        {
            // Null when no "BOX" or "BX" is found; a box at the end of the line comes back with no
            // number.
            StarRouteBox ret = null;

            try
            {
                // first, get the box and see if we even have one
                ret = GetLongestStarRouteBox(tokens);

                if (ret != null)
                {
                    // If we have one, see if it's followed by something that resembles a number
                    int ni = ret.SourceStartPosition + ret.NumberOfTokens;


                    if (ni < tokens.Length)
                    {
                        // Skip past words that mean number, like "#" or "no"
                        for (int i = ni; i < tokens.Length; i++)
                        {
                            // The first non-empty word that is not a skip word is taken as the number,
                            // with no check for digits. If only skip words follow, no number is set.
                            if (!string.IsNullOrEmpty(tokens[i]) && !PRE_NUMBER_SKIP_WORDS.Contains(tokens[i]))
                            {
                                // revise the return object
                                ret.HasStarRouteBoxNumber = true;
                                ret.StarRouteBoxNumber = tokens[i];
                                // The span widens to take in skip words and the number: "BX NO 7"
                                // at 0 gives end 2 and three tokens.
                                ret.SourceEndPosition = i;
                                ret.NumberOfTokens = ret.SourceEndPosition - ret.SourceStartPosition + 1;

                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is rewrapped with the matcher name; the original stays as the inner
                // exception.
                throw new Exception("Exception occurred in StarRouteBoxMatcher: " + e.Message, e);
            }

            return ret;
        }


        /// <returns>A StarRouteBox or null of none found</returns>
        public static StarRouteBox GetLongestStarRouteBox(string s)
        {
            StarRouteBox ret = null;
            try
            {
                if (!string.IsNullOrEmpty(s))
                {

                    string[] tokens = s.Split(' ');

                    ret = GetLongestStarRouteBox(tokens);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception occurred in StarRouteBoxMatcher: " + e.Message, e);
            }

            return ret;
        }


        /// <returns>A StarRouteBox or null of none found</returns>
        public static StarRouteBox GetLongestStarRouteBox(string[] tokens)
        {
            StarRouteBox ret = null;
            try
            {

                // An empty token array gives null without checking any synonym.
                if (tokens.Length > 0)
                {
                    int longestLength = 0;

                    // Loop through each list of synonyms
                    for (int i = 0; i < nGramSynonymSets.Count; i++)
                    {
                        // Loop through each synonym
                        foreach (string[] synonym in (string[][])nGramSynonymSets[i])
                        {
                            // Only the start index returned here is used, so only one place per
                            // synonym can win. The returned box's Tokens are copied from there.
                            int si = NGramTokenMatcher.GetStartingMatchIndex(tokens, synonym);
                            if (si >= 0)
                            {
                                StringBuilder sb = new StringBuilder();

                                for (int j = 0; j < synonym.Length; j++)
                                {
                                    if (j > 0)
                                    {
                                        sb.Append(" ");
                                    }
                                    sb.Append(synonym[j]);
                                }

                                StringBuilder sb1 = new StringBuilder();

                                for (int j = 0; j < OFFICIAL_ABBRV.Length; j++)
                                {
                                    if (j > 0)
                                    {
                                        sb1.Append(" ");
                                    }
                                    sb1.Append(OFFICIAL_ABBRV[j]);
                                }


                                // We have a match, set the return values
                                StarRouteBox sm = new StarRouteBox(sb.ToString(), sb1.ToString());
                                sm.NumberOfTokens = synonym.Length;
                                sm.SourceStartPosition = si;
                                sm.SourceEndPosition = si + synonym.Length - 1;
                                sm.Tokens = new string[synonym.Length];
                                Array.Copy(tokens, si, sm.Tokens, 0, synonym.Length);


                                // Keep the match only if it is longer than prior matches
                                if (sm.StringLength > longestLength)
                                {
                                    longestLength = sm.StringLength;
                                    ret = sm;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception occurred in StarRouteBoxMatcher: " + e.Message, e);
            }

            return ret;
        }
    }
}
