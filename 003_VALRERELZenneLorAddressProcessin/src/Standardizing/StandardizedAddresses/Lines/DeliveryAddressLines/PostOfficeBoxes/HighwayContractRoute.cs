/*
 * Holds one highway contract route match. It stores the source positions, the route number and a
 * flag for having one, and the matched tokens with a token count, next to the name and
 * abbreviation inherited from MatchableAddressComponent. Every property is a bare field with no
 * checks, so the flag, the count and the positions agree with the tokens only if the caller sets
 * them that way. StringLength and ToString both rebuild a text form from Tokens.
 */
using System.Text;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes
{
    public class HighwayContractRoute : MatchableAddressComponent
    {
        #region Properties

        public int SourceStartPosition
        {
            get { return _SourceStartPosition; }
            set { _SourceStartPosition = value; }
        }
        private int _SourceStartPosition;

        public int SourceEndPosition
        {
            get { return _SourceEndPosition; }
            set { _SourceEndPosition = value; }
        }
        private int _SourceEndPosition;

        public string HighwayContractRouteNumber
        {
            get { return _HighwayContractRouteNumber; }
            set { _HighwayContractRouteNumber = value; }
        }
        private string _HighwayContractRouteNumber;

        public bool HasHighwayContractRouteNumber
        {
            get { return _HasHighwayContractRouteNumber; }
            set { _HasHighwayContractRouteNumber = value; }
        }
        private bool _HasHighwayContractRouteNumber;

        /// <summary>
        /// Stored separately from Tokens and not derived from Tokens.Length, so assigning Tokens
        /// does not update it.
        /// </summary>
        public int NumberOfTokens
        {
            get { return _NumberOfTokens; }
            set { _NumberOfTokens = value; }
        }
        private int _NumberOfTokens;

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
        private string[] _Tokens;

        /// <summary>
        /// The length of the tokens rejoined with single spaces: the sum of the token lengths plus
        /// one for each gap. For example, Tokens {"HC", "12"} gives 2 + 2 + 1 = 5. Null Tokens
        /// gives 0, and an empty array gives 0 + (0 - 1) = -1.
        /// </summary>
        public int StringLength
        {
            get
            {
                int len = 0;
                if (Tokens != null)
                {
                    for (int i = 0; i < Tokens.Length; i++)
                    {
                        len += Tokens[i].Length;
                    }
                    len += (Tokens.Length - 1);
                }

                return len;
            }
        }

        #endregion

        #region Public Methods

        public HighwayContractRoute()
        {
        }

        /// <summary>
        /// Uses the one name as both PrimaryName and OfficialAbbreviation.
        /// </summary>
        public HighwayContractRoute(string primaryName)
        {
            PrimaryName = primaryName;
            OfficialAbbreviation = primaryName;
        }

        public HighwayContractRoute(string primaryName, string officialAbbreviation)
        {
            PrimaryName = primaryName;
            OfficialAbbreviation = officialAbbreviation;
        }

        /// <summary>
        /// Joins the tokens with single spaces, then adds a comma and the abbreviation, all in
        /// brackets. Tokens {"HC", "12"} with abbreviation "HC" give "[HC 12, HC]"; null Tokens
        /// give "[, HC]".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            if (Tokens != null)
            {
                for (int i = 0; i < Tokens.Length; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(" ");
                    }
                    sb.Append(Tokens[i]);
                }
            }
            sb.Append(", ");
            sb.Append(OfficialAbbreviation);
            sb.Append("]");
            return sb.ToString();
        }

        #endregion
    }
}
