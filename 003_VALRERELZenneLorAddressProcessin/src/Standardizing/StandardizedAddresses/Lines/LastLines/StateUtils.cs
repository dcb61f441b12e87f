using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Synonyms;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines
{
    /// <summary>
    /// Recognizes US states, the District of Columbia, the territories and the armed forces codes
    /// by their USPS abbreviation, their name or a common older abbreviation, and gives their
    /// USPS abbreviation. Lookups ignore case, periods and repeated blanks ("n.y.", "New  York").
    /// </summary>
    public class StateUtils
    {
        #region Tables

        /// <summary>
        /// One set per state or territory: values[0] (also the Key) is the USPS two-letter
        /// abbreviation, values[1] the name, then other spellings. The freely associated states
        /// (FM, MH, PW) are left out: "FM" would otherwise be read as a state road ahead of the
        /// Texas farm-to-market roads.
        /// </summary>
        public static List<SynonymSet> STATE_SYNS = new List<SynonymSet>
        {
            new SynonymSet(new string[] { "AL", "ALABAMA", "ALA" }),
            new SynonymSet(new string[] { "AK", "ALASKA" }),
            new SynonymSet(new string[] { "AZ", "ARIZONA", "ARIZ" }),
            new SynonymSet(new string[] { "AR", "ARKANSAS" }),
            new SynonymSet(new string[] { "CA", "CALIFORNIA", "CALIF" }),
            new SynonymSet(new string[] { "CO", "COLORADO", "COLO" }),
            new SynonymSet(new string[] { "CT", "CONNECTICUT", "CONN" }),
            new SynonymSet(new string[] { "DE", "DELAWARE" }),
            new SynonymSet(new string[] { "DC", "DISTRICT OF COLUMBIA", "WASHINGTON DC" }),
            new SynonymSet(new string[] { "FL", "FLORIDA", "FLA" }),
            new SynonymSet(new string[] { "GA", "GEORGIA" }),
            new SynonymSet(new string[] { "HI", "HAWAII" }),
            new SynonymSet(new string[] { "ID", "IDAHO" }),
            new SynonymSet(new string[] { "IL", "ILLINOIS", "ILL" }),
            new SynonymSet(new string[] { "IN", "INDIANA" }),
            new SynonymSet(new string[] { "IA", "IOWA" }),
            new SynonymSet(new string[] { "KS", "KANSAS", "KANS" }),
            new SynonymSet(new string[] { "KY", "KENTUCKY" }),
            new SynonymSet(new string[] { "LA", "LOUISIANA" }),
            new SynonymSet(new string[] { "ME", "MAINE" }),
            new SynonymSet(new string[] { "MD", "MARYLAND" }),
            new SynonymSet(new string[] { "MA", "MASSACHUSETTS", "MASS" }),
            new SynonymSet(new string[] { "MI", "MICHIGAN", "MICH" }),
            new SynonymSet(new string[] { "MN", "MINNESOTA", "MINN" }),
            new SynonymSet(new string[] { "MS", "MISSISSIPPI" }),
            new SynonymSet(new string[] { "MO", "MISSOURI" }),
            new SynonymSet(new string[] { "MT", "MONTANA" }),
            new SynonymSet(new string[] { "NE", "NEBRASKA", "NEBR" }),
            new SynonymSet(new string[] { "NV", "NEVADA", "NEV" }),
            new SynonymSet(new string[] { "NH", "NEW HAMPSHIRE" }),
            new SynonymSet(new string[] { "NJ", "NEW JERSEY" }),
            new SynonymSet(new string[] { "NM", "NEW MEXICO" }),
            new SynonymSet(new string[] { "NY", "NEW YORK" }),
            new SynonymSet(new string[] { "NC", "NORTH CAROLINA" }),
            new SynonymSet(new string[] { "ND", "NORTH DAKOTA" }),
            new SynonymSet(new string[] { "OH", "OHIO" }),
            new SynonymSet(new string[] { "OK", "OKLAHOMA", "OKLA" }),
            new SynonymSet(new string[] { "OR", "OREGON", "OREG" }),
            new SynonymSet(new string[] { "PA", "PENNSYLVANIA", "PENN", "PENNA" }),
            new SynonymSet(new string[] { "RI", "RHODE ISLAND" }),
            new SynonymSet(new string[] { "SC", "SOUTH CAROLINA" }),
            new SynonymSet(new string[] { "SD", "SOUTH DAKOTA" }),
            new SynonymSet(new string[] { "TN", "TENNESSEE", "TENN" }),
            new SynonymSet(new string[] { "TX", "TEXAS", "TEX" }),
            new SynonymSet(new string[] { "UT", "UTAH" }),
            new SynonymSet(new string[] { "VT", "VERMONT" }),
            new SynonymSet(new string[] { "VA", "VIRGINIA" }),
            new SynonymSet(new string[] { "WA", "WASHINGTON", "WASH" }),
            new SynonymSet(new string[] { "WV", "WEST VIRGINIA" }),
            new SynonymSet(new string[] { "WI", "WISCONSIN", "WISC" }),
            new SynonymSet(new string[] { "WY", "WYOMING", "WYO" }),
            new SynonymSet(new string[] { "AS", "AMERICAN SAMOA" }),
            new SynonymSet(new string[] { "GU", "GUAM" }),
            new SynonymSet(new string[] { "MP", "NORTHERN MARIANA ISLANDS" }),
            new SynonymSet(new string[] { "PR", "PUERTO RICO" }),
            new SynonymSet(new string[] { "VI", "VIRGIN ISLANDS", "US VIRGIN ISLANDS" }),
            new SynonymSet(new string[] { "AA", "ARMED FORCES AMERICAS" }),
            new SynonymSet(new string[] { "AE", "ARMED FORCES EUROPE", "ARMED FORCES AFRICA", "ARMED FORCES CANADA", "ARMED FORCES MIDDLE EAST" }),
            new SynonymSet(new string[] { "AP", "ARMED FORCES PACIFIC" })
        };

        /// <summary>
        /// Every spelling of STATE_SYNS, cleaned as lookups clean their input, with its set. A
        /// spelling belongs to the first set that lists it.
        /// </summary>
        private static readonly SynonymLookup STATE_LOOKUP = new SynonymLookup(STATE_SYNS, Clean);

        /// <summary>
        /// The most words any spelling has (four, as in "ARMED FORCES MIDDLE EAST").
        /// </summary>
        private static readonly int MOST_WORDS = CountMostWords();

        #endregion

        #region Public Methods

        /// <summary>
        /// True when value is a state's abbreviation, name or other spelling.
        /// </summary>
        public static bool isState(string value)
        {
            return STATE_LOOKUP.Find(value) != null;
        }

        /// <summary>
        /// The state value names, with its name as PrimaryName and OfficialFullName, its USPS
        /// abbreviation as OfficialAbbreviation and its other spellings as synonyms; null when
        /// value is no state.
        /// </summary>
        public static State getStateFromstringOrNull(string value)
        {
            State ret = null;

            SynonymSet set = STATE_LOOKUP.Find(value);
            if (set != null)
            {
                ret = new State(set.SynonymValues[1], set.SynonymValues[0]);
                ret.OfficialFullName = set.SynonymValues[1];
                for (int i = 2; i < set.SynonymValues.Count; i++)
                {
                    ret.addSynonym(set.SynonymValues[i]);
                }
            }

            return ret;
        }

        /// <summary>
        /// The USPS abbreviation of the state value names ("CALIFORNIA" gives "CA"), or null when
        /// value is no state.
        /// </summary>
        public static string getStateOfficialAbbreviation(string value)
        {
            SynonymSet set = STATE_LOOKUP.Find(value);
            return set == null ? null : set.SynonymValues[0];
        }

        /// <summary>
        /// True when a run of one to four words of value is a state, as "IN" in "FORT WAYNE IN
        /// 46802" or "NEW YORK" in "NEW YORK 10001".
        /// </summary>
        public static bool containsState(string value)
        {
            bool ret = false;

            if (!String.IsNullOrEmpty(value))
            {
                string[] words = value.Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; !ret && i < words.Length; i++)
                {
                    for (int count = 1; !ret && count <= MOST_WORDS && i + count <= words.Length; count++)
                    {
                        ret = isState(String.Join(" ", words, i, count));
                    }
                }
            }

            return ret;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Upper case, without periods, with single blanks between words; null for null or blank.
        /// </summary>
        private static string Clean(string value)
        {
            string ret = null;
            if (!String.IsNullOrEmpty(value))
            {
                string[] words = value.Replace(".", "").Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length > 0)
                {
                    ret = String.Join(" ", words).ToUpperInvariant();
                }
            }
            return ret;
        }

        private static int CountMostWords()
        {
            int ret = 1;
            foreach (string key in STATE_LOOKUP.Spellings)
            {
                ret = Math.Max(ret, key.Split(' ').Length);
            }
            return ret;
        }

        #endregion
    }
}
