using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex
{
    /// <summary>
    /// Daitch-Mokotoff Soundex. A name gets one or more six-digit codes, since some letters sound
    /// two ways; compute returns them separated by spaces, e.g. "Moskowitz" gives "645740" and
    /// "Peters" "739400 734000". Letters other than A-Z are ignored; text without any gives "".
    /// </summary>
    public class DMSoundexEncoder
    {
        #region Rules

        private const int CODE_LENGTH = 6;

        /// <summary>
        /// One letter group and its codes at the start of the name, before a vowel, and elsewhere.
        /// "" means not coded; "a|b" means the group may sound either way.
        /// </summary>
        private class Rule
        {
            public string Letters;
            public string[] AtStart;
            public string[] BeforeVowel;
            public string[] Other;

            public Rule(string letters, string atStart, string beforeVowel, string other)
            {
                Letters = letters;
                AtStart = atStart.Split('|');
                BeforeVowel = beforeVowel.Split('|');
                Other = other.Split('|');
            }
        }

        // Longest letter groups first, so the longest one that matches is used.
        private static readonly Rule[] RULES = new Rule[]
        {
            new Rule("AI", "0", "1", ""), new Rule("AJ", "0", "1", ""), new Rule("AY", "0", "1", ""),
            new Rule("AU", "0", "7", ""), new Rule("A", "0", "", ""),
            new Rule("B", "7", "7", "7"),
            new Rule("CHS", "5", "54", "54"), new Rule("CH", "5|4", "5|4", "5|4"), new Rule("CK", "5|45", "5|45", "5|45"),
            new Rule("CSZ", "4", "4", "4"), new Rule("CZS", "4", "4", "4"), new Rule("CS", "4", "4", "4"), new Rule("CZ", "4", "4", "4"),
            new Rule("C", "5|4", "5|4", "5|4"),
            new Rule("DRZ", "4", "4", "4"), new Rule("DRS", "4", "4", "4"), new Rule("DSH", "4", "4", "4"), new Rule("DSZ", "4", "4", "4"),
            new Rule("DZH", "4", "4", "4"), new Rule("DZS", "4", "4", "4"), new Rule("DS", "4", "4", "4"), new Rule("DZ", "4", "4", "4"),
            new Rule("DT", "3", "3", "3"), new Rule("D", "3", "3", "3"),
            new Rule("EI", "0", "1", ""), new Rule("EJ", "0", "1", ""), new Rule("EY", "0", "1", ""), new Rule("EU", "1", "1", ""),
            new Rule("E", "0", "", ""),
            new Rule("FB", "7", "7", "7"), new Rule("F", "7", "7", "7"),
            new Rule("G", "5", "5", "5"),
            new Rule("H", "5", "5", ""),
            new Rule("IA", "1", "", ""), new Rule("IE", "1", "", ""), new Rule("IO", "1", "", ""), new Rule("IU", "1", "", ""),
            new Rule("I", "0", "", ""),
            new Rule("J", "1|4", "1|4", "1|4"),
            new Rule("KS", "5", "54", "54"), new Rule("KH", "5", "5", "5"), new Rule("K", "5", "5", "5"),
            new Rule("L", "8", "8", "8"),
            new Rule("MN", "66", "66", "66"), new Rule("M", "6", "6", "6"),
            new Rule("NM", "66", "66", "66"), new Rule("N", "6", "6", "6"),
            new Rule("OI", "0", "1", ""), new Rule("OJ", "0", "1", ""), new Rule("OY", "0", "1", ""), new Rule("O", "0", "", ""),
            new Rule("PF", "7", "7", "7"), new Rule("PH", "7", "7", "7"), new Rule("P", "7", "7", "7"),
            new Rule("Q", "5", "5", "5"),
            new Rule("RS", "94|4", "94|4", "94|4"), new Rule("RZ", "94|4", "94|4", "94|4"), new Rule("R", "9", "9", "9"),
            new Rule("SCHTSCH", "2", "4", "4"), new Rule("SCHTSH", "2", "4", "4"), new Rule("SCHTCH", "2", "4", "4"),
            new Rule("SHTCH", "2", "4", "4"), new Rule("SHTSH", "2", "4", "4"), new Rule("STSCH", "2", "4", "4"),
            new Rule("SHCH", "2", "4", "4"), new Rule("STCH", "2", "4", "4"), new Rule("STRZ", "2", "4", "4"), new Rule("STRS", "2", "4", "4"),
            new Rule("STSH", "2", "4", "4"), new Rule("SZCZ", "2", "4", "4"), new Rule("SZCS", "2", "4", "4"),
            new Rule("SCH", "4", "4", "4"), new Rule("SHT", "2", "43", "43"), new Rule("SZT", "2", "43", "43"), new Rule("SHD", "2", "43", "43"),
            new Rule("SZD", "2", "43", "43"),
            new Rule("SH", "4", "4", "4"), new Rule("SC", "2", "4", "4"), new Rule("ST", "2", "43", "43"), new Rule("SD", "2", "43", "43"),
            new Rule("SZ", "4", "4", "4"), new Rule("S", "4", "4", "4"),
            new Rule("TTSCH", "4", "4", "4"), new Rule("TSCH", "4", "4", "4"), new Rule("TTCH", "4", "4", "4"), new Rule("TTSZ", "4", "4", "4"),
            new Rule("TCH", "4", "4", "4"), new Rule("TRZ", "4", "4", "4"), new Rule("TRS", "4", "4", "4"), new Rule("TSH", "4", "4", "4"),
            new Rule("TTS", "4", "4", "4"), new Rule("TTZ", "4", "4", "4"), new Rule("TZS", "4", "4", "4"), new Rule("TSZ", "4", "4", "4"),
            new Rule("TH", "3", "3", "3"), new Rule("TS", "4", "4", "4"), new Rule("TC", "4", "4", "4"), new Rule("TZ", "4", "4", "4"),
            new Rule("T", "3", "3", "3"),
            new Rule("UI", "0", "1", ""), new Rule("UJ", "0", "1", ""), new Rule("UY", "0", "1", ""), new Rule("UE", "0", "", ""),
            new Rule("U", "0", "", ""),
            new Rule("V", "7", "7", "7"),
            new Rule("W", "7", "7", "7"),
            new Rule("X", "5", "54", "54"),
            new Rule("Y", "1", "", ""),
            new Rule("ZHDZH", "2", "4", "4"), new Rule("ZDZH", "2", "4", "4"), new Rule("ZSCH", "4", "4", "4"),
            new Rule("ZDZ", "2", "4", "4"), new Rule("ZHD", "2", "43", "43"), new Rule("ZSH", "4", "4", "4"),
            new Rule("ZD", "2", "43", "43"), new Rule("ZH", "4", "4", "4"), new Rule("ZS", "4", "4", "4"), new Rule("Z", "4", "4", "4")
        }.OrderByDescending(r => r.Letters.Length).ToArray();

        #endregion

        /// <summary>
        /// One way of reading the name: the code so far and the last code added.
        /// </summary>
        private class Branch
        {
            public string Code = "";
            public string LastCode = null;

            public Branch With(string code)
            {
                Branch ret = new Branch();
                ret.Code = Code;
                // A letter group with the same code as the one before it is coded once; an
                // uncoded group (a vowel) in between lets the code repeat.
                if (code.Length > 0 && (LastCode == null || !LastCode.EndsWith(code)))
                {
                    ret.Code = Code + code;
                }
                ret.LastCode = code;
                return ret;
            }
        }

        public string compute(string name)
        {
            StringBuilder letters = new StringBuilder();
            foreach (char c in (name ?? String.Empty).ToUpperInvariant())
            {
                if (c >= 'A' && c <= 'Z')
                {
                    letters.Append(c);
                }
            }
            string text = letters.ToString();

            if (text.Length == 0)
            {
                return String.Empty;
            }

            List<Branch> branches = new List<Branch> { new Branch() };
            int position = 0;

            while (position < text.Length)
            {
                Rule rule = RULES.First(r => text.Length - position >= r.Letters.Length && String.CompareOrdinal(text, position, r.Letters, 0, r.Letters.Length) == 0);
                int next = position + rule.Letters.Length;

                string[] codes;
                if (position == 0)
                {
                    codes = rule.AtStart;
                }
                else if (next < text.Length && "AEIOU".IndexOf(text[next]) >= 0)
                {
                    codes = rule.BeforeVowel;
                }
                else
                {
                    codes = rule.Other;
                }

                List<Branch> nextBranches = new List<Branch>();
                foreach (Branch branch in branches)
                {
                    foreach (string code in codes)
                    {
                        nextBranches.Add(branch.With(code));
                    }
                }
                // Readings that have come to the same state are kept once.
                branches = nextBranches.GroupBy(b => b.Code + "|" + b.LastCode).Select(g => g.First()).ToList();
                position = next;
            }

            List<string> ret = new List<string>();
            foreach (Branch branch in branches)
            {
                string code = branch.Code.PadRight(CODE_LENGTH, '0').Substring(0, CODE_LENGTH);
                if (!ret.Contains(code))
                {
                    ret.Add(code);
                }
            }

            return String.Join(" ", ret);
        }
    }
}
