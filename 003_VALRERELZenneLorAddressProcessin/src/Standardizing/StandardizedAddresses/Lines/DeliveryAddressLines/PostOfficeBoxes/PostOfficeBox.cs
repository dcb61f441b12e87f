/*
 * Represents a post office box matched in an address: where it was found in the source, its
 * tokens, an optional box number, and the primary name and official abbreviation inherited from
 * MatchableAddressComponent. The token array drives both StringLength and ToString.
 */
using System.Text;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes
{
    public class PostOfficeBox : MatchableAddressComponent
    {
        #region Properties

        
        /// <summary>
        /// Positions of the match in the source text, set by whoever builds the box and not
        /// validated here.
        /// </summary>
        int _SourceStartPosition;
        int _SourceEndPosition;

        string _PostOfficeBoxNumber;
        /// <summary>
        /// A flag set on its own; it is not computed from PostOfficeBoxNumber.
        /// </summary>
        bool _HasPostOfficeBoxNumber;

        
        /// <summary>
        /// Kept apart from Tokens, and changing one does not update the other.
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



        public string PostOfficeBoxNumber
        {
            get { return _PostOfficeBoxNumber; }
            set { _PostOfficeBoxNumber = value; }
        }

        public bool HasPostOfficeBoxNumber
        {
            get { return _HasPostOfficeBoxNumber; }
            set { _HasPostOfficeBoxNumber = value; }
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
        /// Adds each token's length plus one separator per gap, which matches the space-joined
        /// text. Tokens {"PO", "BOX", "7"} give 2 + 3 + 1 + 2 = 8, and a null array gives 0.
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


        public PostOfficeBox()
        {

        }

        /// <summary>
        /// The one-argument form copies primaryName into OfficialAbbreviation as well.
        /// </summary>
        public PostOfficeBox(string primaryName)
        {
            this.PrimaryName = primaryName;
            this.OfficialAbbreviation = primaryName;
        }

        public PostOfficeBox(string primaryName, string officialAbbreviation)
        {
            this.PrimaryName = primaryName;
            this.OfficialAbbreviation = officialAbbreviation;
        }



        /// <summary>
        /// Builds "[PO BOX 7, abbreviation]": tokens joined by spaces, then a comma, then
        /// OfficialAbbreviation. With null Tokens, only ", abbreviation" sits inside the brackets.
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
