/*
 * Builds the post-qualifier matcher by filling the inherited MatchSets list with fifteen entries,
 * one per qualifier class, each given the same state flag and state abbreviation. The matching
 * itself is done by AbstractMultiTokenMatcher.GetLongestMatch, which walks MatchSets in the order
 * the entries are added here.
 */
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes;

using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations;



namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers
{
    public class PostQualifierMatcher : AbstractMultiTokenMatcher
    {
        /// <summary>
        /// Delegates with state-specific handling off and no state abbreviation.
        /// </summary>
        public PostQualifierMatcher() : this(false, null) { }
        public PostQualifierMatcher(bool shouldDoStateSpecific, string stateAbbreviation) : base(shouldDoStateSpecific, stateAbbreviation)
        {


            // Order matters. GetLongestMatch replaces its result when a candidate is at least as
            // long as the best so far. Among equal-length matches, the one from the later entry in
            // this list is kept, provided one of its abbreviation flags is set.
            MatchSets.Add(new PostQualifierAccess(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PostQualifierAlternate(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PostQualifierBusiness(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PostQualifierBypass(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PostQualifierConnector(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PostQualifierExtended(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PostQualifierExtension(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PostQualifierLoop(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PostQualifierOverpass(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PostQualifierPrivate(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PostQualifierPublic(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PostQualifierRamp(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PostQualifierScenic(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PostQualifierSpur(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PostQualifierUnderpass(shouldDoStateSpecific, stateAbbreviation));


        }
    }
}
