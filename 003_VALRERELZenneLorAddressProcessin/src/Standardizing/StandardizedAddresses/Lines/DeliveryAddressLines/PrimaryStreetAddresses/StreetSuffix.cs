/*
 * Represents a street suffix as a MatchableAddressComponent. It carries a primary name and an
 * official abbreviation set through its constructors. The parameterless constructor sets neither
 * value.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses
{
    /// <summary>
    /// Summary description for StreetSuffix.
    /// </summary>
    public class StreetSuffix : MatchableAddressComponent
    {
        #region Protected Methods

        public StreetSuffix()
        {
        }

        /// <summary>
        /// Uses the one name as both PrimaryName and OfficialAbbreviation.
        /// </summary>
        public StreetSuffix(string primaryName)
        {
            PrimaryName = primaryName;
            OfficialAbbreviation = primaryName;
        }

        /// <summary>
        /// For when the standard abbreviation differs from the name.
        /// </summary>
        public StreetSuffix(string primaryName, string officialAbbreviation)
        {
            PrimaryName = primaryName;
            OfficialAbbreviation = officialAbbreviation;
        }

        #endregion
    }
}
