/*
 * Provides a concrete class over AbstractMultiTokenMatchableAddressComponent whose constructors
 * only forward arguments to the base. Callers pick a name-based form or a state-specific form.
 */
namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses
{
    using System.Collections;

    public class MultiTokenMatchedComponent : AbstractMultiTokenMatchableAddressComponent
    {
        public MultiTokenMatchedComponent()
            : base(null, null, null)
        {
        }

        /// <summary>
        /// The single name is passed as both the primary name and the official abbreviation.
        /// </summary>
        public MultiTokenMatchedComponent(string primaryName)
            : base(primaryName, primaryName, null)
        {
        }

        public MultiTokenMatchedComponent(string primaryName, string officialAbbreviation)
            : base(primaryName, officialAbbreviation, null)
        {
        }

        /// <summary>
        /// Passes false and null as the state-specific arguments to the five-argument base
        /// constructor.
        /// </summary>
        public MultiTokenMatchedComponent(string primaryName, string officialAbbreviation, ArrayList synonymList)
            : base(primaryName, officialAbbreviation, synonymList, false, null)
        {
        }

        public MultiTokenMatchedComponent(bool shouldDoStateSpecific, string stateAbbreviation)
            : base(null, null, null, shouldDoStateSpecific, stateAbbreviation)
        {
        }
    }
}
