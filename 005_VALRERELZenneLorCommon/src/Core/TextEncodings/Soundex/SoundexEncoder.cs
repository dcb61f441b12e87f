using System;
using System.Text;

namespace VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex
{
    /// <summary>
    /// American Soundex: the first letter and three digits, e.g. "Robert" gives "R163" and
    /// "Tymczak" "T522". Case, spaces and other characters that are not letters A-Z are ignored, so
    /// "TWENTY FIRST" is coded as "TWENTYFIRST"; text without such letters gives "".
    /// </summary>
    public class SoundexEncoder
    {
        //                                      ABCDEFGHIJKLMNOPQRSTUVWXYZ
        private const string LETTER_CODES = "01230120022455012623010202";

        public static string ComputeEncoding(string value)
        {
            if (value == null)
            {
                return String.Empty;
            }

            StringBuilder letters = new StringBuilder();
            foreach (char c in value.ToUpperInvariant())
            {
                if (c >= 'A' && c <= 'Z')
                {
                    letters.Append(c);
                }
            }

            if (letters.Length == 0)
            {
                return String.Empty;
            }

            StringBuilder ret = new StringBuilder();
            ret.Append(letters[0]);
            char lastCode = LETTER_CODES[letters[0] - 'A'];

            for (int i = 1; i < letters.Length && ret.Length < 4; i++)
            {
                char letter = letters[i];

                // H and W neither get a code nor separate two letters with the same code.
                if (letter == 'H' || letter == 'W')
                {
                    continue;
                }

                char code = LETTER_CODES[letter - 'A'];

                // Vowels and Y get no code but do separate two letters with the same code.
                if (code != '0' && code != lastCode)
                {
                    ret.Append(code);
                }

                lastCode = code;
            }

            return ret.ToString().PadRight(4, '0');
        }

        /// <summary>
        /// The same code as ComputeEncoding. The stored reference columns are made with
        /// ComputeEncoding and searched with either name, so the two must agree.
        /// </summary>
        public static string ComputeEncodingOld(string value)
        {
            return ComputeEncoding(value);
        }
    }
}
