using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreQualifiers.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreQualifiers
{
    /// <summary>
    /// Matcher over the words that may stand before a street name to qualify it, such as OLD or
    /// ALTERNATE. Each pre-qualifier is its own component in MatchSets.
    /// </summary>
    public class PreQualifierMatcher : AbstractMultiTokenMatcher
    {
        /// <summary>
        /// Plain matching with no state, the same as passing false and a null abbreviation.
        /// </summary>
        public PreQualifierMatcher() : this(false, null)
        {
        }

        /// <summary>
        /// Every component gets the same state settings; on equal match lengths the set added later
        /// wins.
        /// </summary>
        public PreQualifierMatcher(bool shouldDoStateSpecific, string stateAbbreviation) : base(shouldDoStateSpecific, stateAbbreviation)
        {
            MatchSets.Add(new PreQualifierAlternate(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreQualifierBusiness(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreQualifierExtended(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreQualifierHistoric(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreQualifierLoop(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreQualifierOld(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreQualifierPublic(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreQualifierSpur(shouldDoStateSpecific, stateAbbreviation));
        }
    }
}
