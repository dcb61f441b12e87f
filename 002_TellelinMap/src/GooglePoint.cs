/*
 * Holds an integer X and Y pair, parses one from text and formats it in three styles.
 */
using System;
using System.Text.RegularExpressions;

namespace Tellelin.Map
{
    [Serializable]
    public sealed class GooglePoint
    {
        public GooglePoint()
        { }
        public GooglePoint(int X, int Y)
        {
            intX = X;
            intY = Y;
        }

        private int intX, intY;

        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public int X
        {
            get
            {
                return intX;
            }
            set
            {
                intX = value;
            }
        }
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public int Y
        {
            get
            {
                return intY;
            }
            set
            {
                intY = value;
            }
        }

        /// <summary>
        /// The pattern is not anchored and allows no spaces, so it takes the first pair of
        /// optionally negative integers anywhere in the text: "a 12,-3 b" gives X 12, Y -3, while
        /// "12, 3" does not match.
        /// </summary>
        private static Regex rxPoint = new Regex(@"(?<x>-?\d+),(?<y>-?\d+)", RegexOptions.Compiled);

        public static GooglePoint Parse(string point)
        {
            if (rxPoint.IsMatch(point))
            {
                Match m = rxPoint.Match(point);
                int x, y;
                x = int.Parse(m.Groups["x"].Value);
                y = int.Parse(m.Groups["y"].Value);
                return new GooglePoint(x, y);
            }
            // Text without a match gives 0,0 rather than an error.
            return new GooglePoint();
        }

        public static bool TryParse(string point, out GooglePoint coordinates)
        {
            // Parse only fails by throwing, as with null text or digits too large for an int, such
            // as 99999999999,1; then coordinates is 0,0 and false is returned. Text that simply
            // does not match still returns true with 0,0.
            try
            {
                GooglePoint gp = GooglePoint.Parse(point);
                coordinates = gp;
                return true;
            }
            catch
            {
                coordinates = new GooglePoint();
                return false;
            }
        }

        public override string ToString()
        {
            return this.ToString("J");
        }

        public string ToString(string format)
        {
            // For X 5 and Y -2, C gives 5,-2 and U gives 5/-2. J, null or any other format gives
            // GPoint(5, -2).
            switch (format)
            {
                case "C":
                    return string.Format("{0},{1}", X, Y);
                case "U":
                    return string.Format("{0}/{1}", X, Y);
                case "J":
                default:
                    return string.Format("GPoint({0}, {1})", X.ToString(), Y.ToString());
            }
        }
    }
}
