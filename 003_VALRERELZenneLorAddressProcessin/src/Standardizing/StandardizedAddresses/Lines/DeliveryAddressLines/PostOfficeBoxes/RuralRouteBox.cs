/*
 * Holds a rural route box as a matchable address component: its tokens, where they came from in
 * the source text, and an optional box number. The tokens feed both StringLength and ToString. The
 * name and official abbreviation it sets in its constructors are inherited members.
 */
using System.Windows;
using System.Text;
using System.Data.SqlTypes;

using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes
{
    public class RuralRouteBox : MatchableAddressComponent
    {

        #region Properties


        /// <summary>
        /// The start and end positions are stored values only; nothing in this class computes them
        /// or checks them against Tokens.
        /// </summary>
        int _SourceStartPosition;
        public int SourceStartPosition
        {
            get { return _SourceStartPosition; }
            set { _SourceStartPosition = value; }
        }


        int _SourceEndPosition;
        public int SourceEndPosition
        {
            get { return _SourceEndPosition; }
            set { _SourceEndPosition = value; }
        }


        string _RuralRouteBoxNumber;
        public string RuralRouteBoxNumber
        {
            get { return _RuralRouteBoxNumber; }
            set { _RuralRouteBoxNumber = value; }
        }


        /// <summary>
        /// This flag is set on its own and is not derived from RuralRouteBoxNumber, so callers must
        /// keep the two consistent.
        /// </summary>
        bool _HasRuralRouteBoxNumber;
        public bool HasRuralRouteBoxNumber
        {
            get { return _HasRuralRouteBoxNumber; }
            set { _HasRuralRouteBoxNumber = value; }
        }

        /// <summary>
        /// This count is stored separately and is not kept in step with Tokens.Length.
        /// </summary>
        int _NumberOfTokens;
        public int NumberOfTokens
        {
            get { return _NumberOfTokens; }
            set { _NumberOfTokens = value; }
        }

        string[] _Tokens;
        public string[] Tokens
        {
            get { return _Tokens; }
            set { _Tokens = value; }
        }

        /// <summary>
        /// Gives the length of the tokens joined by single spaces: the sum of the token lengths
        /// plus one separator per gap. For {"RR","2","BOX","14"} that is 2+1+3+2=8, plus 3 gaps,
        /// giving 11, the length of "RR 2 BOX 14". Null Tokens gives 0, and an empty array gives
        /// -1.
        /// </summary>
        public int StringLength
        {
            get 
            {
                int ret = 0;

                if (Tokens != null)
                {
                    for (int y = 0; y < Tokens.Length; y++)
                    {
                        ret += Tokens[y].Length;
                    }

                    ret += Tokens.Length - 1;
                }
                
                return ret;
            }
            
        }
        #endregion

        public RuralRouteBox()
        {
        }

        /// <summary>
        /// The single name is used as both the primary name and the official abbreviation.
        /// </summary>
        public RuralRouteBox(string primaryName)
        {
            PrimaryName = primaryName;
            OfficialAbbreviation = primaryName;
        }

        public RuralRouteBox(string primaryName, string officialAbbreviation)
        {
            PrimaryName = primaryName;
            OfficialAbbreviation = officialAbbreviation;
        }

        /// <summary>
        /// Produces "[tokens, abbreviation]", with the tokens space-joined. For example, tokens
        /// {"RR","2"} with abbreviation "RR" give "[RR 2, RR]". When Tokens is null, the brackets
        /// hold only ", " and the abbreviation.
        /// </summary>
        public override string ToString()
        {
            StringBuilder ret = new StringBuilder();

            ret.Append("[");
            if (Tokens != null)
            {
                for (int y = 0; y < Tokens.Length; y++)
                {
                    if (y > 0)
                    {
                        ret.Append(" ");
                    }
                    ret.Append(Tokens[y]);
                }
            }

            ret.Append(", ");

            ret.Append(OfficialAbbreviation);

            ret.Append("]");
            return ret.ToString();
        }



    }
}
