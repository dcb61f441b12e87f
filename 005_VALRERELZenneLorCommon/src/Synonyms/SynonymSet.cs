using System;
using System.Collections.Generic;

namespace VALREREL.ZenneLor.Common.Synonyms
{
    /// <summary>
    /// Words that mean the same thing, such as a street suffix's abbreviation, its full name and
    /// its misspellings, or a state's abbreviation and name. The Key names the set. Lookups ignore
    /// case, as parsers upper-case their tokens while some tables are written in title case.
    /// </summary>
    [Serializable]
    public class SynonymSet
    {
        #region Properties

        /// <summary>
        /// The words in the order given; the first is the standard form when none was named.
        /// </summary>
        public List<string> SynonymValues { get; private set; }

        /// <summary>
        /// The standard form named when the set was made, else the first word; null for an empty
        /// set.
        /// </summary>
        public string Key { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// A set whose first word is its standard form and key.
        /// </summary>
        public SynonymSet(string[] values)
            : this(values, null)
        {
        }

        /// <summary>
        /// A set keyed by standardForm; a null standardForm falls back to the first word. The
        /// words are kept as given, in their order; a null values gives an empty set.
        /// </summary>
        public SynonymSet(string[] values, string standardForm)
        {
            SynonymValues = values == null ? new List<string>() : new List<string>(values);

            Key = standardForm;
            if (Key == null && SynonymValues.Count > 0)
            {
                Key = SynonymValues[0];
            }
        }

        #endregion

        #region Lookups

        /// <summary>
        /// True when value is one of the words or the key, ignoring case and surrounding blanks;
        /// null and blank are never contained.
        /// </summary>
        public bool Contains(string value)
        {
            bool ret = false;
            if (!String.IsNullOrEmpty(value) && value.Trim().Length > 0)
            {
                string wanted = value.Trim();
                ret = Key != null && String.Equals(Key.Trim(), wanted, StringComparison.OrdinalIgnoreCase);
                for (int i = 0; !ret && i < SynonymValues.Count; i++)
                {
                    ret = SynonymValues[i] != null && String.Equals(SynonymValues[i].Trim(), wanted, StringComparison.OrdinalIgnoreCase);
                }
            }
            return ret;
        }

        #endregion
    }
}
