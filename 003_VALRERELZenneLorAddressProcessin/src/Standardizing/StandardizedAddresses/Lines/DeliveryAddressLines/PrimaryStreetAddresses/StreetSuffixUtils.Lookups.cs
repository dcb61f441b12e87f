using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Synonyms;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses
{
    /// <summary>
    /// Lookups over STREET_SUFFIX_SYNS (StreetSuffixUtils.SynonymSets.cs), whose sets hold the USPS
    /// Publication 28 official abbreviation at [0] and the full name at [1]. Lookups ignore case,
    /// surrounding blanks and a trailing period ("Ave.").
    /// </summary>
    public partial class StreetSuffixUtils
    {
        #region Fields

        /// <summary>
        /// Every spelling with its suffix set, built on first use (STREET_SUFFIX_SYNS is only
        /// filled by the static constructor). A full name belongs to its own set first, then an
        /// official abbreviation, then the first set listing the spelling, so "SPURS" gives the
        /// SPURS set although SPUR lists it too.
        /// </summary>
        private static SynonymLookup _suffixLookup;

        #endregion

        #region Public Methods

        /// <summary>
        /// True when value is a street suffix's name, abbreviation or other spelling.
        /// </summary>
        public static bool isStreetSuffix(string value)
        {
            return GetSuffixLookup().Find(value) != null;
        }

        /// <summary>
        /// The official abbreviation of the suffix value names ("AVENUE" and "AVE" give "AVE"),
        /// or null when value is no suffix.
        /// </summary>
        public static string getStreetSuffixOfficialAbbreviation(string value)
        {
            SynonymSet set = GetSuffixLookup().Find(value);
            return set == null ? null : set.SynonymValues[0];
        }

        /// <summary>
        /// The official abbreviation of the first suffix standing at index start of tokens or
        /// after it (see GetStreetSuffixIndex), or null when there is none.
        /// </summary>
        public static string getStreetSuffixOfficialAbbreviation(int start, string[] tokens)
        {
            int index = GetStreetSuffixIndex(start, tokens);
            return index < 0 ? null : getStreetSuffixOfficialAbbreviation(tokens[index]);
        }

        /// <summary>
        /// The full name of the suffix value names ("CIR" gives "CIRCLE"), or null when value is
        /// no suffix.
        /// </summary>
        public static string getStreetSuffixOfficialName(string value)
        {
            SynonymSet set = GetSuffixLookup().Find(value);
            return set == null ? null : set.SynonymValues[set.SynonymValues.Count > 1 ? 1 : 0];
        }

        /// <summary>
        /// True when a suffix stands at index start of tokens or after it.
        /// </summary>
        public static bool HasStreetSuffix(int start, string[] tokens)
        {
            return GetStreetSuffixIndex(start, tokens) >= 0;
        }

        /// <summary>
        /// The index of the first token at or after start that is a suffix, or -1 when there is
        /// none (also for null tokens); a negative start searches from 0.
        /// </summary>
        public static int GetStreetSuffixIndex(int start, string[] tokens)
        {
            int ret = -1;
            if (tokens != null)
            {
                for (int i = Math.Max(start, 0); ret < 0 && i < tokens.Length; i++)
                {
                    if (isStreetSuffix(tokens[i]))
                    {
                        ret = i;
                    }
                }
            }
            return ret;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Upper case, trimmed, without a trailing period; null for null or blank.
        /// </summary>
        private static string Clean(string value)
        {
            string ret = null;
            if (!String.IsNullOrEmpty(value))
            {
                string trimmed = value.Trim().TrimEnd('.');
                if (trimmed.Length > 0)
                {
                    ret = trimmed.ToUpperInvariant();
                }
            }
            return ret;
        }

        private static SynonymLookup GetSuffixLookup()
        {
            SynonymLookup ret = _suffixLookup;
            if (ret == null)
            {
                ret = new SynonymLookup(Clean);

                // Full names first, then official abbreviations, then the other spellings.
                for (int pass = 0; pass < 3; pass++)
                {
                    foreach (object item in STREET_SUFFIX_SYNS)
                    {
                        List<string> values = ((SynonymSet)item).SynonymValues;
                        for (int i = 0; i < values.Count; i++)
                        {
                            if ((pass == 0 && i == 1) || (pass == 1 && i == 0) || (pass == 2 && i > 1))
                            {
                                ret.Add(values[i], (SynonymSet)item);
                            }
                        }
                    }
                }

                _suffixLookup = ret;
            }
            return ret;
        }

        #endregion
    }
}
