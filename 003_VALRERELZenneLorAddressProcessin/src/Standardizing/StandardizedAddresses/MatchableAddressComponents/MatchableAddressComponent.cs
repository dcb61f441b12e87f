using System;
using System.Collections.Generic;
using System.Text;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents
{
    /// <summary>
    /// A part of an address that a word of the input can be matched against, such as a state, a
    /// directional, a street suffix or a unit designator: its primary name, its official
    /// abbreviation and the other words meaning the same thing. A match found in a tokenized line
    /// also records where it stood.
    /// </summary>
    public class MatchableAddressComponent
    {
        #region Properties

        /// <summary>
        /// The name the component is known by, such as "NORTH" or "CALIFORNIA".
        /// </summary>
        public string PrimaryName { get; set; }

        /// <summary>
        /// The standard abbreviation written out for the component, such as "N" or "CA".
        /// </summary>
        public string OfficialAbbreviation { get; set; }

        /// <summary>
        /// The standard full name of the component, such as "STATE ROAD".
        /// </summary>
        public string OfficialFullName { get; set; }

        /// <summary>
        /// The name that goes with a match: for multi-token matches, the word that follows the
        /// matched words (as "5" in "COUNTY ROAD 5").
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Index of the first matched token in the source tokens.
        /// </summary>
        public int SourceStartPosition { get; set; }

        /// <summary>
        /// Index of the last token of the match; the matchers say whether it is inclusive.
        /// </summary>
        public int SourceEndPosition { get; set; }

        /// <summary>
        /// How many tokens the matched words take up.
        /// </summary>
        public int NumberOfMatchTokens { get; set; }

        private int? _NumberOfTokensIncludingName;

        /// <summary>
        /// How many tokens the match takes up together with its Name; with no Name found, the
        /// matched words alone.
        /// </summary>
        public int NumberOfTokensIncludingName
        {
            get { return _NumberOfTokensIncludingName ?? NumberOfMatchTokens; }
            set { _NumberOfTokensIncludingName = value; }
        }

        /// <summary>
        /// The source tokens that were matched.
        /// </summary>
        public string[] Tokens { get; set; }

        #endregion

        #region Fields

        private readonly List<string> _Synonyms = new List<string>();

        #endregion

        #region Constructors

        public MatchableAddressComponent()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds another word that means this component; null and blank words are ignored.
        /// </summary>
        public void addSynonym(string synonym)
        {
            if (!String.IsNullOrEmpty(synonym) && synonym.Trim().Length > 0)
            {
                _Synonyms.Add(synonym.Trim());
            }
        }

        /// <summary>
        /// True when value is the primary name, the official abbreviation, the official full name
        /// or one of the synonyms, ignoring case and surrounding blanks.
        /// </summary>
        public bool HasMatch(string value)
        {
            bool ret = false;

            if (!String.IsNullOrEmpty(value) && value.Trim().Length > 0)
            {
                string wanted = value.Trim();
                ret = IsSame(PrimaryName, wanted) || IsSame(OfficialAbbreviation, wanted) || IsSame(OfficialFullName, wanted);
                for (int i = 0; !ret && i < _Synonyms.Count; i++)
                {
                    ret = IsSame(_Synonyms[i], wanted);
                }
            }

            return ret;
        }

        /// <summary>
        /// Formats as [tokens, abbreviation]; tokens "CO RD" with abbreviation "CR" give
        /// "[CO RD, CR]". Without tokens the primary name stands in their place.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            if (Tokens != null)
            {
                sb.Append(String.Join(" ", Tokens));
            }
            else
            {
                sb.Append(PrimaryName);
            }
            sb.Append(", ");
            sb.Append(OfficialAbbreviation);
            sb.Append("]");
            return sb.ToString();
        }

        #endregion

        #region Private Methods

        private static bool IsSame(string candidate, string wanted)
        {
            return candidate != null && String.Equals(candidate.Trim(), wanted, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
