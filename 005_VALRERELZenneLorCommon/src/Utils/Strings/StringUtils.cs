using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace VALREREL.ZenneLor.Common.Utils.Strings
{
    public class StringUtils
    {
        /// <summary>
        /// True for null, empty or whitespace-only text.
        /// </summary>
        public static bool IsEmpty(string value)
        {
            return value == null || value.Trim().Length == 0;
        }

        /// <summary>
        /// Trims the text and turns every run of whitespace into one space. Null stays null.
        /// </summary>
        public static string CleanWhitespaces(string value)
        {
            if (value == null)
            {
                return null;
            }

            return Regex.Replace(value, @"\s+", " ").Trim();
        }

        /// <summary>
        /// True when Convert.ToDouble would accept the text (current culture).
        /// </summary>
        public static bool IsDouble(string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out result);
        }

        public static bool StringIsInt(string value)
        {
            int result;
            return int.TryParse(value, out result);
        }

        public static int ToInt(string value)
        {
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// Appends a value to a comma-separated list: "" and "A" give "A", "A" and "B" give "A,B".
        /// </summary>
        public static string ConcatCSV(string list, string value)
        {
            if (String.IsNullOrEmpty(list))
            {
                return value;
            }

            return list + "," + value;
        }

        /// <summary>
        /// Joins the elements with the separator between them, e.g. {"STATE", "ROAD"} and " " give
        /// "STATE ROAD".
        /// </summary>
        public static string ConcatArrayAsStringWithCharBetween(string[] values, string separator)
        {
            return String.Join(separator, values);
        }
    }
}
