using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations
{
    /// <summary>
    /// Spur post-qualifier, as in "LOOP 1 SPUR"; SPUR and SPR standardize to SPR.
    /// </summary>
    public class PostQualifierSpur : MultiTokenMatchedComponent
    {
        public PostQualifierSpur()
            : this(false, null)
        {
        }

        /// <summary>
        /// Never state specific, whatever flag the caller passes; SPR is the abbreviation the spur
        /// pre-qualifier writes as well.
        /// </summary>
        public PostQualifierSpur(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "SPUR";
            OfficialFullName = "SPUR";
            OfficialAbbrv = new string[] { "SPR" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "SPUR" });
            UniGrams.Add(new string[] { "SPR" });

            // Runs last, after the unigrams are set.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
