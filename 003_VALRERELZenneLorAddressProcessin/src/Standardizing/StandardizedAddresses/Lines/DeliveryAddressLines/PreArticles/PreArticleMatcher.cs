using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreArticles.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreArticles
{
    /// <summary>
    /// Matcher over the articles that may open a street name, such as DE, DEL, DE LOS and LA. Each
    /// article is its own component in MatchSets.
    /// </summary>
    public class PreArticleMatcher : AbstractMultiTokenMatcher
    {
        /// <summary>
        /// Plain matching with no state, the same as passing false and a null abbreviation.
        /// </summary>
        public PreArticleMatcher() : this(false, null)
        {
        }

        /// <summary>
        /// Every component gets the same state settings. "DE LOS" (two tokens) wins over "DE" (one)
        /// as the longer match.
        /// </summary>
        public PreArticleMatcher(bool shouldDoStateSpecific, string stateAbbreviation) : base(shouldDoStateSpecific, stateAbbreviation)
        {
            MatchSets.Add(new PreArticleDe(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreArticleDel(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreArticleDeLos(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreArticleLa(shouldDoStateSpecific, stateAbbreviation));
        }
    }
}
