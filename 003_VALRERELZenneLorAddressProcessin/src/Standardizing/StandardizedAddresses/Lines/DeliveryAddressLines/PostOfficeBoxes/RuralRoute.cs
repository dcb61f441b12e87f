using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostOfficeBoxes
{
    /// <summary>
    /// A rural route found in the source tokens, with its number when one follows. The tokens and
    /// the positions it spans are those of MatchableAddressComponent.
    /// </summary>
    public class RuralRoute : MatchableAddressComponent
    {
        #region Properties

        public string RuralRouteNumber { get; set; }

        /// <summary>
        /// Set by the matcher when it found a number after the route words.
        /// </summary>
        public bool HasRuralRouteNumber { get; set; }

        /// <summary>
        /// How many tokens the match spans, the number included once it is found.
        /// </summary>
        public int NumberOfTokens { get; set; }

        /// <summary>
        /// Length of the tokens joined by single spaces; tokens "RURAL ROUTE" give
        /// 10 + 1 = 11. Null Tokens gives 0.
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
                    // One separator between each pair of neighbouring tokens.
                    len += (Tokens.Length - 1);
                }

                return len;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// primaryName is the matched text, officialAbbreviation the standard form written out.
        /// </summary>
        public RuralRoute(string primaryName, string officialAbbreviation)
        {
            PrimaryName = primaryName;
            OfficialAbbreviation = officialAbbreviation;
        }

        #endregion
    }
}
