/*
 * Groups the city name substitution sets into one multi-token matcher. Each constructor fills
 * MatchSets with the LA set and then the NYC set, and both get the same state flags as the matcher
 * itself. The parameterless constructor chains with state-specific matching off and a null state.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines.CommonNameSubstitutions.Implementations;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines.CommonNameSubstitutions
{
    /// <summary>
    /// Summary description for CommonCityNameSubstitutionMatcher.
    /// </summary>
    public class CommonCityNameSubstitutionMatcher : AbstractMultiTokenMatcher
    {
        #region Protected Methods

        /// <summary>
        /// Chains to the two-argument constructor, so both substitution sets are added here too.
        /// </summary>
        public CommonCityNameSubstitutionMatcher() :
            this(false, null)
        {
        }

        public CommonCityNameSubstitutionMatcher(bool shouldDoStateSpecific, string stateAbbreviation) : base(shouldDoStateSpecific, stateAbbreviation)
        {
            // Added in this order, LA first and NYC second, each built with the matcher's own
            // state flags.
            MatchSets.Add(new CommonCityNameSubstitutionLA(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new CommonCityNameSubstitutionNYC(shouldDoStateSpecific, stateAbbreviation));
        }
        #endregion
    }
}
