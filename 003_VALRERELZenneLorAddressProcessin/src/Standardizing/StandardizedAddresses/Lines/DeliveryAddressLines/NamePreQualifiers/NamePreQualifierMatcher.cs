using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.AbstractClasses;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers
{
    /// <summary>
    /// Finds name pre-qualifiers such as "COUNTY HIGHWAY 5" or "OLD US HIGHWAY 66" in a tokenized
    /// street line. Each definition becomes a NamePreQualifier match set, and every match is
    /// returned as a NamePreQualifier, so callers may cast the result to it.
    /// </summary>
    public class NamePreQualifierMatcher : AbstractMultiTokenMatcher
    {
        #region Constructors

        public NamePreQualifierMatcher()
            : this(false, null)
        {
        }

        /// <summary>
        /// Every definition gets the same state settings. On equal match lengths the definition
        /// added later wins.
        /// </summary>
        public NamePreQualifierMatcher(bool shouldDoStateSpecific, string stateAbbreviation)
            : base(shouldDoStateSpecific, stateAbbreviation)
        {
            AbstractNamePreQualifier[] definitions = new AbstractNamePreQualifier[]
            {
                new NamePreQualifierCountyHighway(shouldDoStateSpecific, stateAbbreviation),
                new NamePreQualifierCountyRoad(shouldDoStateSpecific, stateAbbreviation),
                new NamePreQualifierFederalHighway(shouldDoStateSpecific, stateAbbreviation),
                new NamePreQualifierInterstateHighway(shouldDoStateSpecific, stateAbbreviation),
                new NamePreQualifierOldHighway(shouldDoStateSpecific, stateAbbreviation),
                new NamePreQualifierOldStateHighway(shouldDoStateSpecific, stateAbbreviation),
                new NamePreQualifierOldStateRoad(shouldDoStateSpecific, stateAbbreviation),
                new NamePreQualifierOldUSHighway(shouldDoStateSpecific, stateAbbreviation),
                new NamePreQualifierStateHighway(shouldDoStateSpecific, stateAbbreviation),
                new NamePreQualifierStateRoad(shouldDoStateSpecific, stateAbbreviation),
                new NamePreQualifierStateRoute(shouldDoStateSpecific, stateAbbreviation),
                new NamePreQualifierUSHighway(shouldDoStateSpecific, stateAbbreviation),
                new NamePreQualifierUSRoute(shouldDoStateSpecific, stateAbbreviation)
            };

            foreach (AbstractNamePreQualifier definition in definitions)
            {
                MatchSets.Add(definition.CreateMatchSet());
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Matches come back as NamePreQualifier.
        /// </summary>
        protected override AbstractMultiTokenMatchableAddressComponent CreateMatchedComponent(string matchedWords, string officialAbbreviation)
        {
            return new NamePreQualifier(matchedWords, officialAbbreviation);
        }

        #endregion
    }
}
