/*
 * Describes the TRAIL pre-type for multi-token matching. It accepts TRL or TRAIL as a single token
 * and uses TRL as its official abbreviation.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    public class PreTypeTrail : MultiTokenMatchedComponent
    {
        /// <summary>
        /// Chains to the full constructor with no state-specific handling and a null state, so the
        /// names and grams are always set.
        /// </summary>
        public PreTypeTrail() : this(false, null)
        {
        }

        public PreTypeTrail(bool shouldoStateSpecific, string stateAbbreviation) : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "TRAIL";
            OfficialFullName = "TRAIL";
            OfficialAbbrv = new string[] { "TRL" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new System.Collections.Generic.List<string[]>();
            UniGrams.Add(new string[] { "TRL" });
            UniGrams.Add(new string[] { "TRAIL" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
