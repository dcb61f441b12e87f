/*
 * A multi-token matchable address component with no members of its own. Each of its four
 * constructors only forwards its arguments to the matching base constructor, so all matching comes
 * from the base class.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;


namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.NamePreQualifiers
{
    public class NamePreQualifier : AbstractMultiTokenMatchableAddressComponent
    {
        public NamePreQualifier()
            : base()
        {

        }

        public NamePreQualifier(string primaryName)
            : base(primaryName)
        {
        }

        public NamePreQualifier(string primaryName, string officialAbbreviation)
            : base(primaryName, officialAbbreviation)
        {
        }

        /// <summary>
        /// Takes the same state-specific flag and state abbreviation pair that the state-road
        /// qualifier passes to its base.
        /// </summary>
        public NamePreQualifier(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {

        }
    }
}
