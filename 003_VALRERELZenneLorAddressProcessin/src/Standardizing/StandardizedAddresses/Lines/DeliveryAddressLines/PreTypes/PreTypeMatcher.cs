/*
 * Assembles the matcher for street pre-types by adding one configured component per pre-type to
 * the inherited MatchSets list. Every component gets the same state-specific flag and state
 * abbreviation that the matcher was built with. The parameterless constructor passes false and
 * null.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes
{
    public class PreTypeMatcher : AbstractMultiTokenMatcher
    {
        public PreTypeMatcher() : this(false, null)
        {
        }

        /// <summary>
        /// MatchSets is not created here; the constructor body adds to it after the base
        /// constructor has run with the same two arguments.
        /// </summary>
        public PreTypeMatcher(bool shouldDoStateSpecific, string stateAbbreviation) : base(shouldDoStateSpecific, stateAbbreviation)
        {
            // The components end up in MatchSets in the order of these Add calls. To support
            // another pre-type, construct it with the same two arguments and add it to this list.
            MatchSets.Add(new PreTypeAvenue(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeCalle(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeCamino(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeCircle(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeCountyHighway(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeCountyRoad(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeFarmToMarket(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeFederalHighway(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeInterstateHighway(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypePaseo(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeParkway(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypePlaza(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeRue(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeRoad(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeStateHighway(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeStateRoad(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeStateRoute(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeTerrace(shouldDoStateSpecific, stateAbbreviation));
            // PreTypeTrail and PreTypeParkway, shown above, are two of these components. Each one
            // brings its own unigrams, and Parkway also brings a bigram.
            MatchSets.Add(new PreTypeTrail(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeUSHighway(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeUSRoute(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeVia(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeWalk(shouldDoStateSpecific, stateAbbreviation));
            MatchSets.Add(new PreTypeWay(shouldDoStateSpecific, stateAbbreviation));
        }
    }
}
