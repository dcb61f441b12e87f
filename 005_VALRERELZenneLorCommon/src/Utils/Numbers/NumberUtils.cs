using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace VALREREL.ZenneLor.Common.Utils.Numbers
{
    /// <summary>
    /// Tests and conversions for the numbers found in addresses: plain, decimal, fractional and
    /// dashed numbers, numeric abbreviations such as "21ST", and numbers written as words such as
    /// "TWENTY FIRST" or "TWENTYFIRST". Words and suffixes come out in upper case, or in lower
    /// case when the text they were made from has lower-case letters.
    /// </summary>
    public class NumberUtils
    {
        #region Word tables

        private static readonly string[] UNITS = { "ZERO", "ONE", "TWO", "THREE", "FOUR", "FIVE", "SIX", "SEVEN", "EIGHT", "NINE", "TEN", "ELEVEN", "TWELVE", "THIRTEEN", "FOURTEEN", "FIFTEEN", "SIXTEEN", "SEVENTEEN", "EIGHTEEN", "NINETEEN" };
        private static readonly string[] UNIT_ORDINALS = { "ZEROTH", "FIRST", "SECOND", "THIRD", "FOURTH", "FIFTH", "SIXTH", "SEVENTH", "EIGHTH", "NINTH", "TENTH", "ELEVENTH", "TWELFTH", "THIRTEENTH", "FOURTEENTH", "FIFTEENTH", "SIXTEENTH", "SEVENTEENTH", "EIGHTEENTH", "NINETEENTH" };
        private static readonly string[] TENS = { "", "", "TWENTY", "THIRTY", "FORTY", "FIFTY", "SIXTY", "SEVENTY", "EIGHTY", "NINETY" };
        private static readonly string[] TEN_ORDINALS = { "", "", "TWENTIETH", "THIRTIETH", "FORTIETH", "FIFTIETH", "SIXTIETH", "SEVENTIETH", "EIGHTIETH", "NINETIETH" };
        private static readonly string[] SCALES = { "HUNDRED", "THOUSAND", "MILLION", "BILLION" };
        private static readonly string[] SCALE_ORDINALS = { "HUNDREDTH", "THOUSANDTH", "MILLIONTH", "BILLIONTH" };
        private static readonly int[] SCALE_VALUES = { 100, 1000, 1000000, 1000000000 };

        // Every number word, cardinal or ordinal, with its value.
        private static readonly Dictionary<string, int> WORD_VALUES = BuildWordValues();

        // The same words, longest first, for splitting words written together ("TWENTYFIRST").
        private static readonly string[] WORDS_LONGEST_FIRST = WORD_VALUES.Keys.OrderByDescending(w => w.Length).ToArray();

        // Cardinal word to ordinal word, for the last word of a number ("ONE" to "FIRST").
        private static readonly Dictionary<string, string> ORDINALS = BuildOrdinals();

        private static Dictionary<string, int> BuildWordValues()
        {
            Dictionary<string, int> ret = new Dictionary<string, int>();
            for (int i = 0; i < UNITS.Length; i++)
            {
                ret[UNITS[i]] = i;
                ret[UNIT_ORDINALS[i]] = i;
            }
            for (int i = 2; i < TENS.Length; i++)
            {
                ret[TENS[i]] = i * 10;
                ret[TEN_ORDINALS[i]] = i * 10;
            }
            for (int i = 0; i < SCALES.Length; i++)
            {
                ret[SCALES[i]] = SCALE_VALUES[i];
                ret[SCALE_ORDINALS[i]] = SCALE_VALUES[i];
            }
            return ret;
        }

        private static Dictionary<string, string> BuildOrdinals()
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            for (int i = 0; i < UNITS.Length; i++)
            {
                ret[UNITS[i]] = UNIT_ORDINALS[i];
            }
            for (int i = 2; i < TENS.Length; i++)
            {
                ret[TENS[i]] = TEN_ORDINALS[i];
            }
            for (int i = 0; i < SCALES.Length; i++)
            {
                ret[SCALES[i]] = SCALE_ORDINALS[i];
            }
            return ret;
        }

        #endregion

        #region Numbers

        /// <summary>
        /// Digits with an optional decimal part: "57" and "57.4", not "-5", "1/2" or "12A".
        /// </summary>
        public static bool isNumber(string value)
        {
            return value != null && Regex.IsMatch(value, @"^[0-9]+(\.[0-9]+)?$");
        }

        /// <summary>
        /// A fraction such as "1/2"; a whole part joined by a hyphen, "12-1/2", also counts.
        /// </summary>
        public static bool isFraction(string value)
        {
            return isFraction(value, true);
        }

        /// <summary>
        /// A fraction such as "1/2". With allowWholeNumberPart a whole part joined by a hyphen,
        /// "12-1/2", also counts; without it only the bare fraction does, as for the fractional
        /// part that follows a house number.
        /// </summary>
        public static bool isFraction(string value, bool allowWholeNumberPart)
        {
            if (value == null)
            {
                return false;
            }

            string pattern = allowWholeNumberPart ? @"^([0-9]+-)?[0-9]+/[0-9]+$" : @"^[0-9]+/[0-9]+$";
            return Regex.IsMatch(value, pattern);
        }

        /// <summary>
        /// Numbers joined by hyphens, such as "130-134" or "57.4-022".
        /// </summary>
        public static bool isDashedNumber(string value)
        {
            return value != null && Regex.IsMatch(value, @"^[0-9]+(\.[0-9]+)?(-[0-9]+(\.[0-9]+)?)+$");
        }

        /// <summary>
        /// A number, a fraction or a dashed number.
        /// </summary>
        public static bool isAnyTypeOfNumber(string value)
        {
            return isNumber(value) || isFraction(value) || isDashedNumber(value);
        }

        /// <summary>
        /// True when Convert.ToInt32 gives the value exactly: an integer type or a whole decimal
        /// number within the Int32 range, or text that parses as an Int32.
        /// </summary>
        public static bool IsInt(object value)
        {
            if (value == null || value is bool || value is char || value is DateTime)
            {
                return false;
            }

            string text = value as string;
            if (text != null)
            {
                int result;
                return int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out result);
            }

            if (value is IConvertible)
            {
                try
                {
                    decimal number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                    return number == Decimal.Truncate(number) && number >= int.MinValue && number <= int.MaxValue;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// True for a value of a numeric type, or text that Convert.ToDouble accepts.
        /// </summary>
        public static bool IsDouble(object value)
        {
            if (value is double || value is float || value is decimal || value is int || value is long || value is short
                || value is byte || value is sbyte || value is uint || value is ulong || value is ushort)
            {
                return true;
            }

            string text = value as string;
            double result;
            return text != null && double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out result);
        }

        public static bool ContainsNumeral(string value)
        {
            return value != null && value.Any(c => c >= '0' && c <= '9');
        }

        /// <summary>
        /// The digits at the start as a number: "0123B" gives 123. Text that does not start with a
        /// digit gives 0.
        /// </summary>
        public static int GetLeadingNumerals(string value)
        {
            string digits = LeadingDigits(value);
            return digits.Length == 0 ? 0 : int.Parse(digits, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Everything from the first character that is not a digit: "123A" gives "A", "12-B" gives
        /// "-B", "123" gives "".
        /// </summary>
        public static string GetTrailingAfterFirstNonNumerals(string value)
        {
            return value.Substring(LeadingDigits(value).Length);
        }

        #endregion

        #region Numeric abbreviations

        /// <summary>
        /// Digits followed by an ordinal suffix in any case, such as "1ST", "22nd" or "01ST".
        /// The suffix is not checked against the number.
        /// </summary>
        public static bool IsNumberAndNumericAbbreviationSuffix(string value)
        {
            if (value == null)
            {
                return false;
            }

            string digits = LeadingDigits(value);
            int number;
            if (digits.Length == 0 || !int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out number))
            {
                return false;
            }

            string suffix = value.Substring(digits.Length).ToUpperInvariant();
            return suffix == "ST" || suffix == "ND" || suffix == "RD" || suffix == "TH";
        }

        /// <summary>
        /// The number of a numeric abbreviation: "21ST" gives 21, "01ST" gives 1.
        /// </summary>
        public static int GetNumberPartOfNumericAbbreviation(string value)
        {
            return int.Parse(LeadingDigits(value), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The suffix of a numeric abbreviation as written: "21ST" gives "ST", "2nd" gives "nd".
        /// </summary>
        public static string getNumericAbbreviationSuffix(string value)
        {
            return value.Substring(LeadingDigits(value).Length);
        }

        /// <summary>
        /// The ordinal suffix for a number: 1 gives "ST", 2 "ND", 3 "RD", 11 to 13 and the rest
        /// "TH", so 21 gives "ST" and 112 "TH".
        /// </summary>
        public static string getNumericAbbreviationSuffixForNumber(int number)
        {
            int lastTwo = Math.Abs(number % 100);
            if (lastTwo >= 11 && lastTwo <= 13)
            {
                return "TH";
            }

            switch (lastTwo % 10)
            {
                case 1:
                    return "ST";
                case 2:
                    return "ND";
                case 3:
                    return "RD";
                default:
                    return "TH";
            }
        }

        #endregion

        #region Number words

        /// <summary>
        /// True when the text is made only of number words, apart or written together, such as
        /// "FIRST", "TWENTY", "TWENTY FIRST", "TWENTY-FIRST", "TWENTYFIRST" or
        /// "ONE HUNDRED AND FIRST". Case does not matter.
        /// </summary>
        public static bool IsNumberWords(string value)
        {
            List<string> words = SplitNumberWords(value);
            return words != null && words.Count > 0;
        }

        /// <summary>
        /// The number that number words stand for: "TWENTY FIRST" gives 21, "ONE HUNDRED FIRST"
        /// 101. Throws FormatException when the text is not number words.
        /// </summary>
        public static int WordsToInteger(string value)
        {
            List<string> words = SplitNumberWords(value);
            if (words == null || words.Count == 0)
            {
                throw new FormatException("Not a number in words: " + value);
            }

            int total = 0;
            int current = 0;
            foreach (string word in words)
            {
                int wordValue = WORD_VALUES[word];
                if (wordValue == 100)
                {
                    current = (current == 0 ? 1 : current) * 100;
                }
                else if (wordValue >= 1000)
                {
                    total += (current == 0 ? 1 : current) * wordValue;
                    current = 0;
                }
                else
                {
                    current += wordValue;
                }
            }

            return total + current;
        }

        /// <summary>
        /// Number words as a numeric abbreviation: "FIRST" gives "1ST", "TWENTY SECOND" gives
        /// "22ND", "first" gives "1st". Throws FormatException when the text is not number words.
        /// </summary>
        public static string WordsToNumericAbbreviation(string value)
        {
            int number = WordsToInteger(value);
            return number.ToString(CultureInfo.InvariantCulture) + MatchCase(getNumericAbbreviationSuffixForNumber(number), value);
        }

        /// <summary>
        /// The number at the start of the text in words, e.g. "21" or "21ST" give "TWENTY FIRST"
        /// as an ordinal and "TWENTY ONE" otherwise. Throws FormatException when the text does not
        /// start with a digit.
        /// </summary>
        public static string IntegerToWords(string value, bool asOrdinal)
        {
            int number = int.Parse(LeadingDigits(value), CultureInfo.InvariantCulture);

            List<string> words = new List<string>();
            if (number == 0)
            {
                words.Add(UNITS[0]);
            }
            else
            {
                int remainder = number;
                for (int i = SCALE_VALUES.Length - 1; i >= 1; i--)
                {
                    if (remainder >= SCALE_VALUES[i])
                    {
                        AddWordsBelowThousand(words, remainder / SCALE_VALUES[i]);
                        words.Add(SCALES[i]);
                        remainder = remainder % SCALE_VALUES[i];
                    }
                }
                AddWordsBelowThousand(words, remainder);
            }

            if (asOrdinal)
            {
                words[words.Count - 1] = ORDINALS[words[words.Count - 1]];
            }

            return MatchCase(String.Join(" ", words), value);
        }

        #endregion

        #region Helpers

        private static string LeadingDigits(string value)
        {
            int length = 0;
            while (length < value.Length && value[length] >= '0' && value[length] <= '9')
            {
                length++;
            }
            return value.Substring(0, length);
        }

        /// <summary>
        /// Lower-cases the upper-case result when the source text has lower-case letters.
        /// </summary>
        private static string MatchCase(string upperCaseResult, string source)
        {
            return source.Any(Char.IsLower) ? upperCaseResult.ToLowerInvariant() : upperCaseResult;
        }

        private static void AddWordsBelowThousand(List<string> words, int number)
        {
            if (number >= 100)
            {
                words.Add(UNITS[number / 100]);
                words.Add(SCALES[0]);
                number = number % 100;
            }

            if (number >= 20)
            {
                words.Add(TENS[number / 10]);
                number = number % 10;
                if (number > 0)
                {
                    words.Add(UNITS[number]);
                }
            }
            else if (number > 0)
            {
                words.Add(UNITS[number]);
            }
        }

        /// <summary>
        /// Splits the text into upper-case number words, also where they are written together.
        /// "AND" between words is dropped. Returns null when any part is not made of number words.
        /// </summary>
        private static List<string> SplitNumberWords(string value)
        {
            if (value == null)
            {
                return null;
            }

            List<string> ret = new List<string>();
            string[] parts = value.ToUpperInvariant().Split(new char[] { ' ', '-', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string part in parts)
            {
                if (part == "AND" && ret.Count > 0)
                {
                    continue;
                }

                if (!SplitJoinedWords(part, 0, ret))
                {
                    return null;
                }
            }

            return ret;
        }

        /// <summary>
        /// Adds the words that make up text from position on, trying longer words first and
        /// backing off when the rest cannot be split ("EIGHTHUNDRED" is "EIGHT HUNDRED").
        /// </summary>
        private static bool SplitJoinedWords(string text, int position, List<string> words)
        {
            if (position == text.Length)
            {
                return true;
            }

            foreach (string candidate in WORDS_LONGEST_FIRST)
            {
                if (text.Length - position >= candidate.Length && String.CompareOrdinal(text, position, candidate, 0, candidate.Length) == 0)
                {
                    words.Add(candidate);
                    if (SplitJoinedWords(text, position + candidate.Length, words))
                    {
                        return true;
                    }
                    words.RemoveAt(words.Count - 1);
                }
            }

            return false;
        }

        #endregion
    }
}
