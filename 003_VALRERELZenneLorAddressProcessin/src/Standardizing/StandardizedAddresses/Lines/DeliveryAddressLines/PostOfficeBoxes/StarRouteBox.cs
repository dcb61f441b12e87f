/*
 * Represents a matched star route box on top of the names inherited from
 * MatchableAddressComponent. It records the tokens it was built from, where in the source element
 * array the match started and ended, and its box number. StringLength and ToString both treat the
 * tokens as if they were joined by single spaces, so the two agree on the length of the displayed
 * token text.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes
{
    public class StarRouteBox : MatchableAddressComponent
    {

        /// <summary>
        /// Start and end both default to 0, and nothing here keeps them in order or ties them to
        /// the length of Tokens; callers set all three together.
        /// </summary>
        private int _SourceStartPosition = 0; // the position in the source array of elements where this matched property was found.	
        public int SourceStartPosition
        {
            get
            {
                return _SourceStartPosition;
            }
            set
            {
                _SourceStartPosition = value;
            }
        }

        private int _SourceEndPosition = 0; // the position in the source array of elements where this matched property was found.	
        public int SourceEndPosition
        {
            get
            {
                return _SourceEndPosition;
            }
            set
            {
                _SourceEndPosition = value;
            }
        }

        private string _StarRouteBoxNumber;
        public string StarRouteBoxNumber
        {
            get
            {
                return _StarRouteBoxNumber;
            }
            set
            {
                _StarRouteBoxNumber = value;
            }
        }

        /// <summary>
        /// This flag is stored separately from StarRouteBoxNumber, so assigning a number does not
        /// set it and clearing the number does not reset it.
        /// </summary>
        private bool _HasStarRouteBoxNumber = false;
        public bool HasStarRouteBoxNumber
        {
            get
            {
                return _HasStarRouteBoxNumber;
            }
            set
            {
                _HasStarRouteBoxNumber = value;
            }
        }

        /// <summary>
        /// This is its own stored count and is not derived from Tokens.Length, so the two can
        /// differ unless the caller keeps them equal.
        /// </summary>
        private int _NumberOfTokens = 0;
        public int NumberOfTokens
        {
            get
            {
                return _NumberOfTokens;
            }
            set
            {
                _NumberOfTokens = value;
            }
        }

        private string[] _Tokens;
        public string[] Tokens
        {
            get
            {
                return _Tokens;
            }
            set
            {
                _Tokens = value;
            }
        }

        
        /// <summary>
        /// Returns the length of the tokens joined with single spaces: the sum of the token lengths
        /// plus one separator between each pair. For Tokens {"STAR","RT","12"} that is 4+2+2 = 8,
        /// plus 2 separators = 10, which matches "STAR RT 12". Null Tokens gives 0. An empty array
        /// gives -1, because the separator term is Tokens.Length - 1. A null element throws.
        /// </summary>
        public int StringLength
        {
            get
            {
                int counter = 0;
                if (Tokens != null)
                {
                    for (int i = 0; i < Tokens.Length; i++)
                    {
                        counter += Tokens[i].Length;
                    }
                    counter += Tokens.Length - 1;
                }
                return counter;
            }
        }


        #region constructors
        public StarRouteBox()
        {
        }

        /// <summary>
        /// With one argument, the same string becomes both the primary name and the official
        /// abbreviation.
        /// </summary>
        public StarRouteBox(string primaryName)
        {
            PrimaryName = primaryName;
            OfficialAbbreviation = primaryName;
        }

        public StarRouteBox(string primaryName, string officialAbbreviation)
        {
            PrimaryName = primaryName;
            OfficialAbbreviation = officialAbbreviation;
        }
        #endregion

        /// <summary>
        /// Builds "[tokens joined by spaces, OfficialAbbreviation]". For example, Tokens {"HC","5"}
        /// with abbreviation "HC" gives "[HC 5, HC]". With null Tokens the bracket runs straight
        /// into the comma, giving "[, HC]".
        /// </summary>
        public override string ToString()
		{
			System.Text.StringBuilder outString = new System.Text.StringBuilder();
			outString.Append("[");

            if (Tokens != null)
            {
                for (int i = 0; i < Tokens.Length; i++)
                {
                    if (i > 0)
                    {
                        outString.Append(" ");
                    }
                    outString.Append(Tokens[i]);
                }
            }

			outString.Append(", ");
			outString.Append(OfficialAbbreviation);
			outString.Append("]");

			return outString.ToString();
		}
    }
}
