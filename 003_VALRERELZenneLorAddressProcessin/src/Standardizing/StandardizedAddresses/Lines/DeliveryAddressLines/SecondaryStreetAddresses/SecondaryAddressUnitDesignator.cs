using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.MatchableAddressComponents;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.SecondaryStreetAddresses
{
    /// <summary>
    /// A secondary address unit designator such as APARTMENT (APT) or SUITE (STE), and whether
    /// USPS Publication 28 requires a unit number after it.
    /// </summary>
    public class SecondaryAddressUnitDesignator : MatchableAddressComponent
    {
        #region Properties

        /// <summary>
        /// True for designators such as APT and STE that need a number; false for those such as
        /// REAR and PH that stand alone.
        /// </summary>
        public bool NumberIsRequired { get; set; }

        #endregion

        #region Constructors

        public SecondaryAddressUnitDesignator()
        {
        }

        public SecondaryAddressUnitDesignator(string primaryName, string officialAbbreviation, bool numberIsRequired)
        {
            PrimaryName = primaryName;
            OfficialFullName = primaryName;
            OfficialAbbreviation = officialAbbreviation;
            NumberIsRequired = numberIsRequired;
        }

        #endregion
    }
}
