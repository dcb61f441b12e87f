/*
 * Finds the longest known word sequence that starts at a given token position and returns it as a
 * component carrying the matched words, the official abbreviation and the position. Subclasses
 * fill MatchSets with components whose n-gram synonym sets are tried in turn. GetLongestMatch is
 * the core, and the HasMatch, HasMatchStartingAt and GetLongestMatchWithName methods all call it;
 * their string overloads first split on single spaces. GetLongestMatchWithName then extends a
 * match to the first following token that is not in NumberSkipWords. Failures inside the matching
 * methods are rethrown wrapped in a new Exception with a prefixed message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Core.TokenMatchers;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes
{
    /// <summary>
    /// Holds the state settings passed to each match set and the list of match sets. Being
    /// abstract, it is only created through a subclass.
    /// </summary>
    public abstract class AbstractMultiTokenMatcher
    {
        public string StateAbbreviation { get; set; }
        public bool ShouldDoStateSpecific { get; set; }
        /// <summary>
        /// This is an untyped list. GetLongestMatch casts each item to
        /// AbstractMultiTokenMatchableAddressComponent, so an item of any other type fails with an
        /// InvalidCastException, which is then wrapped and rethrown. Entries are tried in list
        /// order.
        /// </summary>
        public ArrayList MatchSets { get; set; }

        public AbstractMultiTokenMatcher(bool shouldDoStateSpecific, string stateAbbreviation)
        {
            this.StateAbbreviation = stateAbbreviation;
            this.ShouldDoStateSpecific = shouldDoStateSpecific;
            // Starts empty. Subclass constructors add their entries after this base constructor
            // returns.
            this.MatchSets = new ArrayList();
        }

        public AbstractMultiTokenMatcher()
            : this(false, null)
        {
        }
             
        /// <summary>
        /// Splits s on single spaces, so two spaces in a row give an empty token between them. A
        /// null or empty s returns false without searching.
        /// </summary>
        public bool HasMatch(int startPosition, string s)
        {
            bool ret = false;

            if (!string.IsNullOrEmpty(s))
            {
                string[] tokens = s.Split(' ');
                ret = HasMatch(startPosition, tokens);

            }

            return ret;
        }

        /// <summary>
        /// Returns true only when GetLongestMatch returns a component whose SourceStartPosition
        /// equals startPosition. GetLongestMatch sets that position from an index it has already
        /// required to equal startPosition.
        /// </summary>
        public bool HasMatchStartingAt(int startPosition, string[] tokens)
        {
            bool ret = false;

            MatchableAddressComponent mc = GetLongestMatch(startPosition, tokens);
            if (mc != null)
            {
                if (mc.SourceStartPosition == startPosition)
                {
                    ret = true;
                }
            }

            return ret;
        }

            


        /// <summary>
        /// Returns true when GetLongestMatch finds anything at startPosition. Exceptions from
        /// GetLongestMatch pass through already wrapped.
        /// </summary>
        public bool HasMatch(int startPosition, string[] tokens)
        {
            bool ret = false;

            MatchableAddressComponent mc = GetLongestMatch(startPosition, tokens);
            if (mc != null)
            {
                ret = true;

            }

            return ret;
        }
        
        /// <summary>
        /// A null or empty s gives null. Otherwise the same search runs on the tokens from
        /// splitting s on single spaces.
        /// </summary>
        public MatchableAddressComponent GetLongestMatchWithName(int startPosition, string s)
        {
            MatchableAddressComponent ret = null;

            if (!string.IsNullOrEmpty(s))
            {
                string[] tokens = s.Split(' ');
                ret = GetLongestMatchWithName(startPosition, tokens);
            }

            return ret;
        }

        /// <summary>
        /// Finds the longest match, then takes the first token after it that is not in
        /// NumberSkipWords as the component's Name and moves SourceEndPosition onto that token.
        /// Example: start 0, a one-token match, tokens {X, Y, Z}, with Y not a skip word. Then
        /// index is 1, Name becomes Y, SourceEndPosition becomes 1 and NumberOfTokensIncludingName
        /// becomes 1 - 0 + 1 = 2.
        /// </summary>
        public MatchableAddressComponent GetLongestMatchWithName(int startPosition, string[] tokens)
        {
            MatchableAddressComponent ret = null;

            try
            {
                ret = GetLongestMatch(startPosition, tokens);

                if (ret != null)
                {
                    // This is the first token after the match. If the match ends the input, or
                    // every later token is a skip word, the component is returned as
                    // GetLongestMatch built it: Name is unchanged and NumberOfTokensIncludingName
                    // is not set here.
                    int index = ret.SourceStartPosition + ret.NumberOfMatchTokens;
                    if (index < tokens.Length)
                    {
                        for (int i = index; i < tokens.Length; i++)
                        {
                            if (!AbstractMultiTokenMatchableAddressComponent.NumberSkipWords.Contains(tokens[i]))
                            {
                                ret.Name = tokens[i];
                                ret.SourceEndPosition = i;
                                ret.NumberOfTokensIncludingName = ret.SourceEndPosition - ret.SourceStartPosition + 1;
                                // Only the first qualifying token is taken.
                                break;
                            }
                        }

                    }
                }
            }
            catch (Exception e)
            {
                // Wraps any failure, including one GetLongestMatch has already wrapped, so such a
                // message carries the prefix twice.
                throw new Exception("Exception occurred in GetLongestMatch: " + e.Message, e);
            }

            return ret;
        }

        
        
        /// <summary>
        /// A null or empty s returns null. Otherwise the same search runs on the space-split
        /// tokens.
        /// </summary>
        public MatchableAddressComponent GetLongestMatch(int startPosition, string s)
        {
            MatchableAddressComponent ret = null;

            try
            {
                if (!string.IsNullOrEmpty(s))
                {
                    string[] tokens = s.Split(' ');
                    ret = GetLongestMatch(startPosition, tokens);
                }
                
            }
            catch (Exception e)
            {
                throw new Exception("Exception occurred in GetLongestMatch: " + e.Message, e);
            }

            return ret;
        }

        /// <summary>
        /// The object a match is returned in, named by the matched words and the official form;
        /// a MultiTokenMatchedComponent unless a matcher needs its own type.
        /// </summary>
        protected virtual AbstractMultiTokenMatchableAddressComponent CreateMatchedComponent(string matchedWords, string officialAbbreviation)
        {
            return new MultiTokenMatchedComponent(matchedWords, officialAbbreviation);
        }

        /// <summary>
        /// Tries every n-gram of every match set at startPosition and keeps the one with the most
        /// words. Returns null when nothing starts there or tokens is empty. A null MatchSets, or
        /// an entry with an empty OfficialAbbreviation, throws; that exception, like any other
        /// here, is rethrown wrapped with the prefix.
        /// </summary>
        public MatchableAddressComponent GetLongestMatch(int startPosition, string[] tokens)
        {
            MatchableAddressComponent ret = null;

            try
            {
                if (tokens.Length > 0)
                {
                    // Word count of the longest candidate seen so far. It rises whenever a
                    // candidate is at least this long, even if no abbreviation branch below
                    // assigns ret. In that case ret keeps an earlier, shorter match or stays null.
                    int longestMatchedNumber = 0;
                    if (MatchSets != null)
                    {
                        for (int k = 0; k < MatchSets.Count; k++ )
                        {
                            AbstractMultiTokenMatchableAddressComponent amp = (AbstractMultiTokenMatchableAddressComponent)MatchSets[k];

                            string offAbbrev = amp.OfficialAbbreviation;

                            if (!string.IsNullOrEmpty(offAbbrev))
                            {
                                // nGramSynonymSets is a list of lists of word arrays. Null inner
                                // lists are skipped.
                                for (int i = 0; i < amp.nGramSynonymSets.Count; i++)
                                {
                                    List<string[]> nGramSynonySets = amp.nGramSynonymSets[i];
                                    if (nGramSynonySets != null)
                                    {
                                        for (int j = 0; j < nGramSynonySets.Count; j++)
                                        {
                                            string[] nGramSynonymSet = nGramSynonySets[j];

                                            // Only a result equal to startPosition counts as a
                                            // match. Any other returned index is ignored.
                                            int index = NGramTokenMatcher.GetStartingMatchIndex(startPosition, tokens, nGramSynonymSet);
                                            if (index == startPosition)
                                            {
                                                // The matched name is built from the synonym's own
                                                // words joined by single spaces, not from the input
                                                // tokens. For example, {"UNDERPASS"} gives
                                                // UNDERPASS.
                                                StringBuilder inputBuilder = new StringBuilder();
                                                for (int ii = 0; ii < nGramSynonymSet.Length; ii++)
                                                {
                                                    if (ii > 0)
                                                    {
                                                        inputBuilder.Append(" ");
                                                    }
                                                    inputBuilder.Append(nGramSynonymSet[ii]);
                                                }

                                                // The abbreviation passed to the constructor joins
                                                // every OfficialAbbrv element with spaces; for the
                                                // UNDERPASS entry this is UNP. The branches below
                                                // may replace it with the single, double or triple
                                                // form.
                                                StringBuilder outputBuilder = new StringBuilder();
                                                for (int ii = 0; ii < amp.OfficialAbbrv.Length; ii++)
                                                {
                                                    if (ii > 0)
                                                    {
                                                        outputBuilder.Append(" ");
                                                    }
                                                    outputBuilder.Append(amp.OfficialAbbrv[ii]);
                                                }

                                                AbstractMultiTokenMatchableAddressComponent mc = CreateMatchedComponent(inputBuilder.ToString(), outputBuilder.ToString());

                                                mc.OfficialFullName = amp.OfficialFullName;
                                                mc.NumberOfMatchTokens = nGramSynonymSet.Length;
                                                mc.SourceStartPosition = index;
                                                // SourceEndPosition is one past the last matched
                                                // token: a two-word match at 3 gives 5.
                                                // GetLongestMatchWithName later sets it to the index
                                                // of the name token itself.
                                                mc.SourceEndPosition = index + nGramSynonymSet.Length;
                                                mc.Tokens = new string[nGramSynonymSet.Length];
                                                // Tokens holds the input's own words at the match
                                                // position, while Name holds the synonym's words.
                                                Array.Copy(tokens, index, mc.Tokens, 0, nGramSynonymSet.Length);

                                                // Uses >=, so a later candidate of equal length
                                                // replaces an earlier one. Example: a one-word match
                                                // from entry 0 followed by a one-word match from
                                                // entry 3 leaves ret as entry 3's component, if a
                                                // flag branch assigns it.
                                                if (mc.NumberOfMatchTokens >= longestMatchedNumber)
                                                {
                                                    longestMatchedNumber = mc.NumberOfMatchTokens;

                                                    // For each length from 1 to 4, the abbreviation
                                                    // comes from the first flag that is set, checking
                                                    // single, then double, then triple. A one-word match
                                                    // never checks the triple flag. A match of more than
                                                    // four words, or one with no flag set, is never
                                                    // assigned to ret.
                                                    if (mc.NumberOfMatchTokens == 1)
                                                    {
                                                        if (amp.HasSingleAbbreviation)
                                                        {
                                                            // Joins the OfficialAbbrvSingle elements with
                                                            // spaces, overwriting the abbreviation given to the
                                                            // constructor.
                                                            mc.OfficialAbbreviation = StringUtils.ConcatArrayAsStringWithCharBetween(amp.OfficialAbbrvSingle, " ");
                                                            ret = mc;
                                                        }
                                                        else if (amp.HasDoubleAbbreviation)
                                                        {
                                                            mc.OfficialAbbreviation = StringUtils.ConcatArrayAsStringWithCharBetween(amp.OfficialAbbrvDouble, " ");
                                                            ret = mc;
                                                        }
                                                    }
                                                    else if (mc.NumberOfMatchTokens == 2)
                                                    {
                                                        if (amp.HasSingleAbbreviation)
                                                        {
                                                            mc.OfficialAbbreviation = StringUtils.ConcatArrayAsStringWithCharBetween(amp.OfficialAbbrvSingle, " ");
                                                            ret = mc;
                                                        }
                                                        else if (amp.HasDoubleAbbreviation)
                                                        {
                                                            mc.OfficialAbbreviation = StringUtils.ConcatArrayAsStringWithCharBetween(amp.OfficialAbbrvDouble, " ");
                                                            ret = mc;
                                                        }
                                                        else if (amp.HasTripleAbbreviation)
                                                        {
                                                            mc.OfficialAbbreviation = StringUtils.ConcatArrayAsStringWithCharBetween(amp.OfficialAbbrvTriple, " ");
                                                            ret = mc;
                                                        }
                                                    }
                                                    else if (mc.NumberOfMatchTokens == 3)
                                                    {
                                                        if (amp.HasSingleAbbreviation)
                                                        {
                                                            mc.OfficialAbbreviation = StringUtils.ConcatArrayAsStringWithCharBetween(amp.OfficialAbbrvSingle, " ");
                                                            ret = mc;
                                                        }
                                                        else if (amp.HasDoubleAbbreviation)
                                                        {
                                                            mc.OfficialAbbreviation = StringUtils.ConcatArrayAsStringWithCharBetween(amp.OfficialAbbrvDouble, " ");
                                                            ret = mc;
                                                        }
                                                        else if (amp.HasTripleAbbreviation)
                                                        {
                                                            mc.OfficialAbbreviation = StringUtils.ConcatArrayAsStringWithCharBetween(amp.OfficialAbbrvTriple, " ");
                                                            ret = mc;
                                                        }
                                                    }
                                                    else if (mc.NumberOfMatchTokens == 4)
                                                    {
                                                        if (amp.HasSingleAbbreviation)
                                                        {
                                                            mc.OfficialAbbreviation = StringUtils.ConcatArrayAsStringWithCharBetween(amp.OfficialAbbrvSingle, " ");
                                                            ret = mc;
                                                        }
                                                        else if (amp.HasDoubleAbbreviation)
                                                        {
                                                            mc.OfficialAbbreviation = StringUtils.ConcatArrayAsStringWithCharBetween(amp.OfficialAbbrvDouble, " ");
                                                            ret = mc;
                                                        }
                                                        else if (amp.HasTripleAbbreviation)
                                                        {
                                                            mc.OfficialAbbreviation = StringUtils.ConcatArrayAsStringWithCharBetween(amp.OfficialAbbrvTriple, " ");
                                                            ret = mc;
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // An empty string also takes this path. It is thrown inside the
                                // try, so the caller sees it wrapped, with the prefix added to
                                // this message.
                                throw new Exception("Official abbreviation for MatchSet is null");
                            }

                        }
                    }
                    else
                    {
                       // Also caught by the catch below and rethrown with the prefix.
                       throw new Exception("MatchSets are null");
                    }
                    
                }
            }
            catch (Exception e)
            {
                // Every failure, including the two thrown above, leaves this method with this
                // prefix and carries the original exception as InnerException.
                throw new Exception("Exception occurred in GetLongestMatch: " + e.Message, e);
            }

            return ret;
        }

    }
}
