using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PostQualifiers.Implementations
{
    /// <summary>
    /// Scenic post-qualifier, as in "HIGHWAY 1 SCENIC"; SCENIC, SCN and SCNC standardize to SCN.
    /// </summary>
    public class PostQualifierScenic : MultiTokenMatchedComponent
    {
        public PostQualifierScenic()
            : this(false, null)
        {
        }

        /// <summary>
        /// Never state specific, whatever flag the caller passes.
        /// </summary>
        public PostQualifierScenic(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "SCENIC";
            OfficialFullName = "SCENIC";
            OfficialAbbrv = new string[] { "SCN" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "SCENIC" });
            UniGrams.Add(new string[] { "SCN" });
            UniGrams.Add(new string[] { "SCNC" });

            // Runs last, after the unigrams are set.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
