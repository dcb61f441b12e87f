using System;

namespace VALREREL.ZenneLor.Common.Core.TokenMatchers
{
    /// <summary>
    /// Finds where a run of words (an n-gram such as {"P", "O", "BOX"}) stands in a tokenized
    /// line. Words compare ignoring case, like the synonym lookups.
    /// </summary>
    public class NGramTokenMatcher
    {
        /// <summary>
        /// The index of the first token where ngram stands, or -1 when it stands nowhere.
        /// </summary>
        public static int GetStartingMatchIndex(string[] tokens, string[] ngram)
        {
            return GetStartingMatchIndex(0, tokens, ngram);
        }

        /// <summary>
        /// The index of the first token at or after start where ngram stands, or -1 when it stands
        /// nowhere from there. A null or empty token list or n-gram gives -1; a negative start
        /// searches from 0.
        /// </summary>
        public static int GetStartingMatchIndex(int start, string[] tokens, string[] ngram)
        {
            int ret = -1;
            if (tokens != null && ngram != null && ngram.Length > 0)
            {
                for (int i = Math.Max(start, 0); ret < 0 && i + ngram.Length <= tokens.Length; i++)
                {
                    bool matches = true;
                    for (int j = 0; matches && j < ngram.Length; j++)
                    {
                        matches = String.Equals(tokens[i + j], ngram[j], StringComparison.OrdinalIgnoreCase);
                    }

                    if (matches)
                    {
                        ret = i;
                    }
                }
            }
            return ret;
        }
    }
}
