using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Synonyms;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses
{
    /// <summary>
    /// Recognizes the secondary address unit designators of USPS Publication 28 (APT, STE, REAR,
    /// "#", ...) by abbreviation, name or common spelling, gives their official abbreviation and
    /// finds where the secondary part of a street line begins. Lookups ignore case and a trailing
    /// period ("Apt.").
    /// </summary>
    public class SecondaryAddressUnitDesignatorUtils
    {
        #region Tables

        /// <summary>
        /// The words standing for a unit number whose designator is not known: Publication 28
        /// writes "#" for them. A leading one before the house number is dropped by the parsers.
        /// </summary>
        public static SynonymSet SYN_UNIT_SET = new SynonymSet(new string[] { "#", "NUMBER", "NO", "NUM", "NMB", "NMBR", "NBR" });

        /// <summary>
        /// One set per designator: values[0] is the official abbreviation, values[1] the name, then
        /// other spellings. "TRL" is taken for TRAILER as well as for the TRAIL suffix; the parsers
        /// weigh the two.
        /// </summary>
        private static readonly List<SynonymSet> DESIGNATOR_SYNS = new List<SynonymSet>
        {
            new SynonymSet(new string[] { "APT", "APARTMENT" }),
            new SynonymSet(new string[] { "BSMT", "BASEMENT" }),
            new SynonymSet(new string[] { "BLDG", "BUILDING", "BLD", "BLDNG" }),
            new SynonymSet(new string[] { "DEPT", "DEPARTMENT", "DPT" }),
            new SynonymSet(new string[] { "FL", "FLOOR", "FLR" }),
            new SynonymSet(new string[] { "FRNT", "FRONT" }),
            new SynonymSet(new string[] { "HNGR", "HANGAR", "HANGER" }),
            new SynonymSet(new string[] { "KEY", "KEY" }),
            new SynonymSet(new string[] { "LBBY", "LOBBY" }),
            new SynonymSet(new string[] { "LOT", "LOT" }),
            new SynonymSet(new string[] { "LOWR", "LOWER" }),
            new SynonymSet(new string[] { "OFC", "OFFICE" }),
            new SynonymSet(new string[] { "PH", "PENTHOUSE" }),
            new SynonymSet(new string[] { "PIER", "PIER" }),
            new SynonymSet(new string[] { "REAR", "REAR" }),
            new SynonymSet(new string[] { "RM", "ROOM" }),
            new SynonymSet(new string[] { "SIDE", "SIDE" }),
            new SynonymSet(new string[] { "SLIP", "SLIP" }),
            new SynonymSet(new string[] { "SPC", "SPACE" }),
            new SynonymSet(new string[] { "STOP", "STOP" }),
            new SynonymSet(new string[] { "STE", "SUITE" }),
            new SynonymSet(new string[] { "TRLR", "TRAILER", "TRL" }),
            new SynonymSet(new string[] { "UNIT", "UNIT" }),
            new SynonymSet(new string[] { "UPPR", "UPPER" }),
            SYN_UNIT_SET
        };

        /// <summary>
        /// The designators Publication 28 requires a unit number after; the others (BSMT, FRNT,
        /// LBBY, LOWR, OFC, PH, REAR, SIDE, UPPR) stand alone.
        /// </summary>
        private static readonly List<string> NUMBER_REQUIRED = new List<string>
        {
            "APT", "BLDG", "DEPT", "FL", "HNGR", "KEY", "LOT", "PIER", "RM", "SLIP", "SPC", "STOP", "STE", "TRLR", "UNIT", "#"
        };

        /// <summary>
        /// Every spelling of DESIGNATOR_SYNS, cleaned as lookups clean their input, with its set.
        /// </summary>
        private static readonly SynonymLookup DESIGNATOR_LOOKUP = new SynonymLookup(DESIGNATOR_SYNS, Clean);

        #endregion

        #region Public Methods

        /// <summary>
        /// True when value is a designator's abbreviation, name or other spelling.
        /// </summary>
        public static bool isSecondaryAddressUnitDesignator(string value)
        {
            return DESIGNATOR_LOOKUP.Find(value) != null;
        }

        /// <summary>
        /// The official abbreviation of the designator value names ("SUITE" gives "STE", "NO"
        /// gives "#"), or null when value is no designator.
        /// </summary>
        public static string getSecondaryAddressUnitDesignatorOfficialAbbreviation(string value)
        {
            SynonymSet set = DESIGNATOR_LOOKUP.Find(value);
            return set == null ? null : set.SynonymValues[0];
        }

        /// <summary>
        /// True when a designator stands at index start of tokens or after it.
        /// </summary>
        public static bool HasSecondaryAddressUnitDesignator(int start, string[] tokens)
        {
            bool ret = false;
            if (tokens != null)
            {
                for (int i = Math.Max(start, 0); !ret && i < tokens.Length; i++)
                {
                    ret = isSecondaryAddressUnitDesignator(tokens[i]);
                }
            }
            return ret;
        }

        /// <summary>
        /// True when the street line has a secondary part after its first word: a designator
        /// followed by a unit number ("APT 4", "# 12", "#12"), or one that needs no number
        /// standing last or before a number ("REAR", "PH 2").
        /// </summary>
        public static bool containsSecondaryAddressUnitDesignator(string streetAddress)
        {
            return GetSecondaryStartIndex(SplitWords(streetAddress), 1) >= 0;
        }

        /// <summary>
        /// Splits "123 MAIN ST APT 4" into {"123 MAIN ST", "APT 4"} where the secondary part
        /// begins (see containsSecondaryAddressUnitDesignator); a line with no secondary part gives
        /// a single element, the trimmed line.
        /// </summary>
        public static string[] splitPrimaryAndSecondayAddress(string streetAddress)
        {
            string[] ret;

            string[] words = SplitWords(streetAddress);
            int index = GetSecondaryStartIndex(words, 1);
            if (index > 0)
            {
                ret = new string[]
                {
                    String.Join(" ", words, 0, index),
                    String.Join(" ", words, index, words.Length - index)
                };
            }
            else
            {
                ret = new string[] { String.Join(" ", words) };
            }

            return ret;
        }

        /// <summary>
        /// The designator of the line's secondary part ("APT" of "123 MAIN ST APT 4"; a line that
        /// is only a secondary part, such as "STE 100", counts too), with its name, official
        /// abbreviation and NumberIsRequired; null when the line has none.
        /// </summary>
        public static SecondaryAddressUnitDesignator createSecondaryAddressUnitDesignator(string completeAddressLine)
        {
            SecondaryAddressUnitDesignator ret = null;

            string[] words = SplitWords(completeAddressLine);
            int index = GetSecondaryStartIndex(words, 1);
            if (index < 0)
            {
                index = GetSecondaryStartIndex(words, 0) == 0 ? 0 : -1;
            }

            if (index >= 0)
            {
                SynonymSet set = words[index].StartsWith("#") ? SYN_UNIT_SET : DESIGNATOR_LOOKUP.Find(words[index]);
                string abbreviation = set.SynonymValues[0];
                ret = new SecondaryAddressUnitDesignator(set.SynonymValues[1], abbreviation, NUMBER_REQUIRED.Contains(abbreviation));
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

        private static string[] SplitWords(string value)
        {
            return String.IsNullOrEmpty(value) ? new string[0] : value.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The index, at or after first, of the first word that opens a secondary part: a word
        /// beginning with "#", a designator needing a number that is followed by one, or a
        /// designator needing none that stands last or before a number; -1 when there is none.
        /// </summary>
        private static int GetSecondaryStartIndex(string[] words, int first)
        {
            int ret = -1;
            for (int i = Math.Max(first, 0); ret < 0 && i < words.Length; i++)
            {
                bool hasNumberAfter = i + 1 < words.Length && IsUnitNumber(words[i + 1]);
                if (words[i].StartsWith("#"))
                {
                    if (words[i].Length > 1 || hasNumberAfter)
                    {
                        ret = i;
                    }
                }
                else
                {
                    SynonymSet set = DESIGNATOR_LOOKUP.Find(words[i]);
                    if (set != null)
                    {
                        bool numberIsRequired = NUMBER_REQUIRED.Contains(set.SynonymValues[0]);
                        if (hasNumberAfter || (!numberIsRequired && i == words.Length - 1))
                        {
                            ret = i;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// A unit number holds a digit ("4", "12B", "#3") or is a single letter ("B").
        /// </summary>
        private static bool IsUnitNumber(string word)
        {
            bool ret = word.Length == 1 && Char.IsLetter(word[0]);
            for (int i = 0; !ret && i < word.Length; i++)
            {
                ret = Char.IsDigit(word[i]);
            }
            return ret;
        }

        #endregion
    }
}
