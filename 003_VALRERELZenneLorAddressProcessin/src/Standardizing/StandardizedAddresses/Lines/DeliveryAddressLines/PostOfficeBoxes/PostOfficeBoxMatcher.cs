namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes
{
    using System;
    using System.Text;
    using System.Collections;


    using VALREREL.ZenneLor.Common.Core.TokenMatchers;
    /// <summary>
    /// Finds post office box wording in a line split on single spaces, keeps the longest synonym
    /// found, and can take the word after it as the box number.
    /// </summary>
    public class PostOfficeBoxMatcher
    {
        /// <summary>
        /// The official form "PO BOX"; every match carries it, joined with single spaces, whichever
        /// synonym was found.
        /// </summary>
        public static string[] OFFICIAL_ABBRV = { "PO", "BOX" };
        /// <summary>
        /// One-word forms. The joined forms are listed so that a line holding "POBOX" or "POBX" is
        /// also recognized as a box.
        /// </summary>
        public static string[][] UNIGRAM_SYNONYMS = 
        {
                new string[]{ "BX" },
                new string[]{ "BOX" },
                new string[]{ "POBOX" }, // this is in there so TrimToMaxLength can trim off "BOX" when the address contains a POBOX
                new string[]{ "POBX" }// this is in there so TrimToMaxLength can trim off "BOX" when the address contains a POBX
        };
        /// <summary>
        /// Two-word forms. Comparison is on whole tokens, so "P.O." or lower case only match if the
        /// caller has already normalized the tokens.
        /// </summary>
        public static string[][] BIGRAM_SYNONYMS = 
        {
			    new string[]{"P", "BOX"},
			    new string[]{"P", "BX"},
			    new string[]{"P", "MBOX"},
			    new string[]{"P", "MBX"},
                new string[]{"P", "MB"},
                new string[]{"P", "MAILBX"},

			    new string[]{"PO", "BOX"},
			    new string[]{"PO", "BX"},
			    new string[]{"PO", "MBOX"},
			    new string[]{"PO", "MBX"},
                new string[]{"PO", "MB"},
                new string[]{"PO", "MAILBX"},

			    new string[]{"POST", "MBOX"},
			    new string[]{"POST", "MBX"},
                new string[]{"POST", "MB"},

			    new string[]{"PST", "MBOX"},
			    new string[]{"PST", "MBX"},
                new string[]{"PST", "MB"},

			    new string[]{"PO", "MAILBOX"},
			    new string[]{"PO", "MAILBX"},
			    new string[]{"POST", "MAILBOX"},
			    new string[]{"POST", "MAILBX"},
			    new string[]{"PST", "MAILBOX"},
			    new string[]{"PST", "MAILBX"},

			    new string[]{"POST", "BOX"},
			    new string[]{"POST", "BX"},
			    new string[]{"PST", "BOX"},
			    new string[]{"PST", "BX"},
                new string[]{"POSTMAIL", "BOX"},
                new string[]{"POSTMAIL", "BX"},
                new string[]{"POST", "OFFICE"}
		    };
        /// <summary>
        /// Three-word forms; these win over a shorter form inside them, such as "BOX" within "P O
        /// BOX", because their joined text is longer.
        /// </summary>
        public static string[][] TRIGRAM_SYNONYMS = 
            { 
                    new string[]{"P", "O", "BX"},
                    new string[]{"P", "O", "BOX"},
                    new string[]{"POST", "O", "BX"},
                    new string[]{"POST", "O", "BOX"},
                    new string[]{"P", "OFFICE", "BX"},
                    new string[]{"P", "OFFICE", "BOX"},
                    new string[]{"POST", "MAIL", "BX"},
                    new string[]{"POST", "MAIL", "BOX"},
                    new string[]{"PST", "MAIL", "BX"},
                    new string[]{"PST", "MAIL", "BOX"},
                    new string[]{"POST", "ML", "BX"},
                    new string[]{"POST", "ML", "BOX"},
                    new string[]{"POST", "OFFICE", "BX"},
                    new string[]{"POST", "OFFICE", "BOX"}
            };
        /// <summary>
        /// Words that may sit between the box phrase and its number, for example "BOX # 12" or "BOX
        /// NO 12". Lookup is exact and case-sensitive.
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
        public static bool HasPostOfficeBox(string s)
        {
            // A null or empty line has no box.
            bool ret = false;
            if (!string.IsNullOrEmpty(s))
            {
                // Split on single spaces only: two spaces in a row give an empty token, which the
                // number search passes over.
                string[] tokens = s.Split(' ');
                ret = HasPostOfficeBox(tokens);
            }

            return ret;
        }

        public static bool HasPostOfficeBox(string[] tokens)
        {
            bool ret = false;

            // Any match from the longest search counts; no number is required.
            PostOfficeBox po = GetLongestPostOfficeBox(tokens);
            if (po != null)
            {
                ret = true;
            }

            return ret;
        }

        public static PostOfficeBox GetPostOfficeBoxType(string s)
        {
            PostOfficeBox ret = null;
            if (!string.IsNullOrEmpty(s))
            {
                // Same split rule as HasPostOfficeBox, so the token positions refer to the
                // single-space split of s.
                string[] tokens = s.Split(' ');
                ret = GetPostOfficeBoxType(tokens);
            }

            return ret;
        }

        public static PostOfficeBox GetPostOfficeBoxType(string[] tokens)
        {
            return GetLongestPostOfficeBox(tokens);
        }

        public static PostOfficeBox GetPostOfficeBoxWithNumber(string s)
        {
            PostOfficeBox ret = null;
            if (!string.IsNullOrEmpty(s))
            {
                string[] tokens = s.Split(' ');
                ret = GetPostOfficeBoxWithNumber(tokens);
            }

            return ret;
        }


        /// <returns>A PostOfficeBox Class containing the start and end token indexes of the PostOfficeBox and any
        /// following number or null if not found</returns>
        public static PostOfficeBox GetPostOfficeBoxWithNumber(string[] tokens)
        {
            // Null when no box phrase is found; a box with no following word comes back with
            // HasPostOfficeBoxNumber left unset.
            PostOfficeBox ret = null;

            try
            {
                // first, get the PostOfficeBox and see if we even have one
                ret = GetLongestPostOfficeBox(tokens);

                if (ret != null)
                {
                    // If we have one, see if it's followed by something that resembles a number, if so we will
                    // use that number.
                    int ni = ret.SourceStartPosition + ret.NumberOfTokens;


                    // If the phrase ends the line there is no word left to use as a number.
                    if (ni < tokens.Length)
                    {
                        // Skip past words that mean number, like "#" or "no", and search for "numberish-ness"
                        for (int i = ni; i < tokens.Length; i++)
                        {
                            // The first non-empty word that is not a skip word is taken as the
                            // number, whether or not it has digits: "BOX NO A" gives "A". If only
                            // skip words follow, no number is set.
                            if (!string.IsNullOrEmpty(tokens[i]) && !PRE_NUMBER_SKIP_WORDS.Contains(tokens[i]))
                            {
                                // The first word that is not a skip word is taken as the 'number' portion of
                                // the post office box

                                // revise the return object
                                ret.HasPostOfficeBoxNumber = true;
                                ret.PostOfficeBoxNumber = tokens[i];
                                // The end position moves to the number, so the span covers the
                                // skip words too: "PO BOX # 12" at 0 gives end 3 and four tokens.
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
                throw new Exception("Exception occurred in PostOfficeBoxMatcher: " + e.Message, e);
            }

            return ret;
        }


        /// <returns>A PostOfficeBox or null of none found</returns>
        public static PostOfficeBox GetLongestPostOfficeBox(string s)
        {
            PostOfficeBox ret = null;
            try
            {
                if (!string.IsNullOrEmpty(s))
                {

                    string[] tokens = s.Split(' ');

                    ret = GetLongestPostOfficeBox(tokens);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception occurred in PostOfficeBoxMatcher: " + e.Message, e);
            }

            return ret;
        }


        /// <returns>A PostOfficeBox or null of none found</returns>
        public static PostOfficeBox GetLongestPostOfficeBox(string[] tokens)
        {
            PostOfficeBox ret = null;
            try
            {

                // An empty token array gives null without checking any synonym.
                if (tokens.Length > 0)
                {
                    // Only a match with a StringLength above zero can replace null; after that,
                    // only a longer one can replace the current best.
                    int longestLength = 0;

                    // Loop through each list of synonyms
                    for (int i = 0; i < nGramSynonymSets.Count; i++)
                    {
                        // Loop through each synonym
                        foreach (string[] synonym in (string[][])nGramSynonymSets[i])
                        {
                            // Only the start index returned here is used, so only one place per
                            // synonym can win. The returned box's Tokens are copied from this
                            // position.
                            int si = NGramTokenMatcher.GetStartingMatchIndex(tokens, synonym);
                            if (si >= 0)
                            {
                                // The synonym joined with single spaces, e.g. "P O BOX".
                                StringBuilder sb = new StringBuilder();

                                // Add up the characters of all the tokens
                                for (int j = 0; j < synonym.Length; j++)
                                {
                                    if (j > 0)
                                    {
                                        sb.Append(" ");
                                    }
                                    sb.Append(synonym[j]);
                                }

                                // The official form is rebuilt the same way for every match.
                                StringBuilder sb1 = new StringBuilder();

                                // Add up the characters of all the tokens
                                for (int j = 0; j < OFFICIAL_ABBRV.Length; j++)
                                {
                                    if (j > 0)
                                    {
                                        sb1.Append(" ");
                                    }
                                    sb1.Append(OFFICIAL_ABBRV[j]);
                                }


                                // We have a match, set the return values
                                PostOfficeBox sm = new PostOfficeBox(sb.ToString(), sb1.ToString());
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
                throw new Exception("Exception occurred in PostOfficeBoxMatcher: " + e.Message, e);
            }

            return ret;
        }

        //  **************************************************
        public static void Main(string[] args)
        {
            PostOfficeBox sm = null;
            // Sample lines; mixed case and dotted forms show how the exact token comparison treats
            // them.
            foreach (string s in new string[] { "Post office box", "Po Box", "P.o. Box", "PO Box", "Box" })
            {
                Console.Write(s + " - ");
                if (HasPostOfficeBox(s))
                {
                    sm = GetLongestPostOfficeBox(s);
                    Console.WriteLine(sm);
                }
            }
        }
    }
}
