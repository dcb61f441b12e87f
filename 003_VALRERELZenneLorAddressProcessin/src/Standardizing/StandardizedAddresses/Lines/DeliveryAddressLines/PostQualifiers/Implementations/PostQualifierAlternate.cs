using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations
{
    /// <summary>
    /// Alternate post-qualifier, as in "US 1 ALT"; ALTERNATE, ALT and ALTN standardize to ALT.
    /// </summary>
    public class PostQualifierAlternate : MultiTokenMatchedComponent
    {
        public PostQualifierAlternate()
            : this(false, null)
        {
        }

        /// <summary>
        /// Never state specific, whatever flag the caller passes; ALT is the abbreviation the
        /// alternate pre-qualifier writes as well.
        /// </summary>
        public PostQualifierAlternate(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "ALTERNATE";
            OfficialFullName = "ALTERNATE";
            OfficialAbbrv = new string[] { "ALT" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "ALTERNATE" });
            UniGrams.Add(new string[] { "ALT" });
            UniGrams.Add(new string[] { "ALTN" });

            // Runs last, after the unigrams are set.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
