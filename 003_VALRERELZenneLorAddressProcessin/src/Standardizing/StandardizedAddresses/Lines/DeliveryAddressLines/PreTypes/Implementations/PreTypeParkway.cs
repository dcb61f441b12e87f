/*
 * Describes the PARKWAY pre-type for multi-token matching. It accepts four single-token spellings,
 * plus the two-token form PARK WAY, and uses PKWY as its official abbreviation.
 */
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    public class PreTypeParkway : MultiTokenMatchedComponent
    {
        /// <summary>
        /// Chains to the full constructor with false and null, so even a default instance gets its
        /// names and grams filled in.
        /// </summary>
        public PreTypeParkway() : this(false, null)
        {
        }

        public PreTypeParkway(bool shouldoStateSpecific, string stateAbbreviation) : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "PARKWAY";
            OfficialFullName = "PARKWAY";
            OfficialAbbrv = new string[] { "PKWY" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new System.Collections.Generic.List<string[]>();
            UniGrams.Add(new string[] { "PKW" });
            UniGrams.Add(new string[] { "PKWY" });
            UniGrams.Add(new string[] { "PRKWY" });
            UniGrams.Add(new string[] { "PARKWAY" });

            // The bigram lets the split form "PARK WAY", written as two tokens, match as one
            // parkway pre-type.
            BiGrams = new System.Collections.Generic.List<string[]>();
            BiGrams.Add(new string[] { "PARK", "WAY" });

            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
