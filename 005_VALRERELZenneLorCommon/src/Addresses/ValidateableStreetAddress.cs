using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace VALREREL.ZenneLor.Common.Addresses
{
    /// <summary>
    /// A street address with the checks and number forms that reference sources need before they
    /// query: which last-line parts are present, whether the ZIP is valid, and the house number and
    /// ZIP as integers.
    /// </summary>
    [Serializable]
    public class ValidateableStreetAddress : StreetAddress
    {
        #region Constructors

        public ValidateableStreetAddress()
        {
        }

        /// <summary>
        /// A copy of streetAddress to validate; null gives null.
        /// </summary>
        public static ValidateableStreetAddress FromStreetAddress(StreetAddress streetAddress)
        {
            ValidateableStreetAddress ret = null;
            if (streetAddress != null)
            {
                ret = new ValidateableStreetAddress();
                ret.CopyFrom(streetAddress);
            }
            return ret;
        }

        #endregion

        #region Checks

        public bool HasCity
        {
            get { return !IsBlank(City); }
        }

        public bool HasState
        {
            get { return !IsBlank(State); }
        }

        public bool HasCityState
        {
            get { return HasCity && HasState; }
        }

        /// <summary>
        /// The ZIP is five digits, surrounding blanks aside.
        /// </summary>
        public bool HasValidZIP
        {
            get { return ZIP != null && Regex.IsMatch(ZIP.Trim(), "^[0-9]{5}$"); }
        }

        #endregion

        #region Number forms

        /// <summary>
        /// The digits the house number starts with: "123" and "123A" give 123, "123-45" gives 123;
        /// 0 when it does not start with a digit.
        /// </summary>
        public int NumberInt
        {
            get { return LeadingInt(Number); }
        }

        /// <summary>
        /// The digits the ZIP starts with as a number, e.g. 90089; 0 when it does not start with a
        /// digit.
        /// </summary>
        public int ZIPInt
        {
            get { return LeadingInt(ZIP); }
        }

        /// <summary>
        /// Even or odd by NumberInt; Unknown when the house number does not start with a digit.
        /// </summary>
        public EvenOdd EvenOdd
        {
            get
            {
                EvenOdd ret = EvenOdd.Unknown;
                if (LeadingDigits(Number).Length > 0)
                {
                    ret = NumberInt % 2 == 0 ? EvenOdd.Even : EvenOdd.Odd;
                }
                return ret;
            }
        }

        /// <summary>
        /// The house number as one number the way multi-part (hyphenated) ranges are stored:
        /// "123-45" gives "12345"; any other number comes back as it is, trimmed.
        /// </summary>
        public string NumberWithMultiRanges
        {
            get
            {
                string ret = Number;
                if (ret != null)
                {
                    ret = ret.Trim();
                    if (Regex.IsMatch(ret, @"^[0-9]+(\s*-\s*[0-9]+)+$"))
                    {
                        ret = Regex.Replace(ret, @"[^0-9]", "");
                    }
                }
                return ret;
            }
        }

        #endregion

        #region Helpers

        private static bool IsBlank(string value)
        {
            return value == null || value.Trim().Length == 0;
        }

        private static string LeadingDigits(string value)
        {
            string ret = "";
            if (value != null)
            {
                Match match = Regex.Match(value.Trim(), "^[0-9]+");
                ret = match.Value;
            }
            return ret;
        }

        private static int LeadingInt(string value)
        {
            int ret;
            if (!Int32.TryParse(LeadingDigits(value), NumberStyles.None, CultureInfo.InvariantCulture, out ret))
            {
                ret = 0;
            }
            return ret;
        }

        #endregion
    }
}
