/*
 * Represents a highway contract route box matched in an address. It holds its source token
 * positions, its tokens, an optional box number, and the base class's primary name and official
 * abbreviation. StringLength and ToString both derive their results from Tokens.
 */
using System.Text;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes
{
    public class HighwayContractRouteBox : MatchableAddressComponent
    {
        #region Properties

        
        /// <summary>
        /// Start and end positions of the match in the source; nothing here checks them against
        /// each other or against Tokens.
        /// </summary>
        int _SourceStartPosition;
        int _SourceEndPosition;

        string _HighwayContractRouteBoxNumber;
        /// <summary>
        /// Set independently of HighwayContractRouteBoxNumber; nothing here keeps the flag and the
        /// number in step.
        /// </summary>
        bool _HasHighwayContractRouteBoxNumber;

        
        /// <summary>
        /// Stored separately from Tokens and not derived from it.
        /// </summary>
        int _NumberOfTokens;
        string[] _Tokens;


        public int SourceStartPosition
        {
            get { return _SourceStartPosition; }
            set { _SourceStartPosition = value; }
        }


        public int SourceEndPosition
        {
            get { return _SourceEndPosition; }
            set { _SourceEndPosition = value; }
        }



        public string HighwayContractRouteBoxNumber
        {
            get { return _HighwayContractRouteBoxNumber; }
            set { _HighwayContractRouteBoxNumber = value; }
        }

        public bool HasHighwayContractRouteBoxNumber
        {
            get { return _HasHighwayContractRouteBoxNumber; }
            set { _HasHighwayContractRouteBoxNumber = value; }
        }

        public int NumberOfTokens
        {
            get { return _NumberOfTokens; }
            set { _NumberOfTokens = value; }
        }

        public string[] Tokens
        {
            get { return _Tokens; }
            set { _Tokens = value; }
        }

        /// <summary>
        /// Length of the tokens joined by single spaces, counted as token lengths plus one per gap.
        /// Tokens {"HC", "12"} give 2 + 2 + 1 = 5, and null Tokens give 0.
        /// </summary>
        public int StringLength
        {
            get
            {

                int length = 0;
                if (Tokens != null)
                {
                    for (int i = 0; i < Tokens.Length; i++)
                    {
                        length += Tokens[i].Length;
                    }

                    length += (Tokens.Length - 1);
                }



                return length;

            }
        }


        #endregion


        public HighwayContractRouteBox()
        {

        }

        /// <summary>
        /// With one argument, the primary name also serves as the official abbreviation.
        /// </summary>
        public HighwayContractRouteBox(string primaryName)
        {
            this.PrimaryName = primaryName;
            this.OfficialAbbreviation = primaryName;
        }

        public HighwayContractRouteBox(string primaryName, string officialAbbreviation)
        {
            this.PrimaryName = primaryName;
            this.OfficialAbbreviation = officialAbbreviation;
        }



        /// <summary>
        /// Formats as "[tokens, abbreviation]" with tokens separated by spaces. Tokens {"HC", "12"}
        /// with abbreviation HC give "[HC 12, HC]", and null Tokens give "[, HC]".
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
            sb.Append(this.OfficialAbbreviation);
            sb.Append("]");


            return sb.ToString() ;
        }

    }
}
