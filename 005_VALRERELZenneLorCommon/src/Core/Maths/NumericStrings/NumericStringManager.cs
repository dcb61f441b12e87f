using System;
using VALREREL.ZenneLor.Common.Utils.Numbers;

namespace VALREREL.ZenneLor.Common.Core.Maths.NumericStrings
{
    /// <summary>
    /// Reads a street name written as a number in any of its forms: digits ("5"), a numeric
    /// abbreviation ("5TH") or number words ("FIVE", "FIFTH", "TWENTY FIRST").
    /// </summary>
    public class NumericStringManager
    {
        /// <summary>
        /// True when the text is digits, a numeric abbreviation or number words.
        /// </summary>
        public bool IsSomeFormOfNumericValue(string value)
        {
            int number;
            return TryGetNumericValue(value, out number);
        }

        /// <summary>
        /// True when both texts are numeric in some form and stand for the same number, so
        /// "5TH", "5" and "FIFTH" are equivalent and "5TH" and "6TH" are not.
        /// </summary>
        public bool AreEquivalentNumericValues(string a, string b)
        {
            int numberA, numberB;
            return TryGetNumericValue(a, out numberA) && TryGetNumericValue(b, out numberB) && numberA == numberB;
        }

        private static bool TryGetNumericValue(string value, out int number)
        {
            number = 0;
            if (String.IsNullOrEmpty(value))
            {
                return false;
            }

            value = value.Trim();
            if (Int32.TryParse(value, out number))
            {
                return true;
            }
            if (NumberUtils.IsNumberAndNumericAbbreviationSuffix(value))
            {
                number = NumberUtils.GetNumberPartOfNumericAbbreviation(value);
                return true;
            }
            if (NumberUtils.IsNumberWords(value))
            {
                number = NumberUtils.WordsToInteger(value);
                return true;
            }
            return false;
        }
    }
}
