using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Synonyms;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.Directionals
{
    /// <summary>
    /// Recognizes the eight directionals of USPS Publication 28 by abbreviation, name or common
    /// spelling, and gives their official abbreviation (N, S, E, W, NE, NW, SE, SW). Lookups ignore
    /// case and periods ("n.", "North").
    /// </summary>
    public class DirectionalUtils
    {
        #region Tables

        /// <summary>
        /// One set per directional: values[0] is the official abbreviation, values[1] the name,
        /// then other spellings. "NO" and "SO" are the old short forms of NORTH and SOUTH; the
        /// parsers read a "NO" after the house number as NORTH.
        /// </summary>
        private static readonly List<SynonymSet> DIRECTIONAL_SYNS = new List<SynonymSet>
        {
            new SynonymSet(new string[] { "N", "NORTH", "NO", "NTH" }),
            new SynonymSet(new string[] { "S", "SOUTH", "SO", "STH" }),
            new SynonymSet(new string[] { "E", "EAST" }),
            new SynonymSet(new string[] { "W", "WEST" }),
            new SynonymSet(new string[] { "NE", "NORTHEAST", "NORTH EAST", "NORTH-EAST" }),
            new SynonymSet(new string[] { "NW", "NORTHWEST", "NORTH WEST", "NORTH-WEST" }),
            new SynonymSet(new string[] { "SE", "SOUTHEAST", "SOUTH EAST", "SOUTH-EAST" }),
            new SynonymSet(new string[] { "SW", "SOUTHWEST", "SOUTH WEST", "SOUTH-WEST" })
        };

        /// <summary>
        /// Every spelling of DIRECTIONAL_SYNS, cleaned as lookups clean their input, with its set.
        /// </summary>
        private static readonly SynonymLookup DIRECTIONAL_LOOKUP = new SynonymLookup(DIRECTIONAL_SYNS, Clean);

        #endregion

        #region Public Methods

        /// <summary>
        /// True when value is a directional's abbreviation, name or other spelling.
        /// </summary>
        public static bool isDirectional(string value)
        {
            return DIRECTIONAL_LOOKUP.Find(value) != null;
        }

        /// <summary>
        /// The official abbreviation of the directional value names ("NORTHEAST" gives "NE"), or
        /// null when value is no directional.
        /// </summary>
        public static string getDirectionalOfficialAbbreviation(string value)
        {
            SynonymSet set = DIRECTIONAL_LOOKUP.Find(value);
            return set == null ? null : set.SynonymValues[0];
        }

        /// <summary>
        /// The directional value names, with its name ("NORTH") as PrimaryName and
        /// OfficialFullName, its abbreviation ("N") as OfficialAbbreviation and its other
        /// spellings as synonyms; null when value is no directional.
        /// </summary>
        public static Directional getDirectionalFromstringOrNull(string value)
        {
            Directional ret = null;

            SynonymSet set = DIRECTIONAL_LOOKUP.Find(value);
            if (set != null)
            {
                ret = new Directional(set.SynonymValues[1], set.SynonymValues[0]);
                ret.OfficialFullName = set.SynonymValues[1];
                for (int i = 2; i < set.SynonymValues.Count; i++)
                {
                    ret.addSynonym(set.SynonymValues[i]);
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

        #endregion
    }
}
