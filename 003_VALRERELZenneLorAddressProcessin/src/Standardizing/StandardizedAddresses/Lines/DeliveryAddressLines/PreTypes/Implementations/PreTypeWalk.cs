using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    /// <summary>
    /// Walk before a street name, as in "WALK OF FAME"; USPS Publication 28 writes it WALK.
    /// </summary>
    public class PreTypeWalk : MultiTokenMatchedComponent
    {
        public PreTypeWalk()
            : this(false, null)
        {
        }

        /// <summary>
        /// Never state specific; WALK has no shorter standard form.
        /// </summary>
        public PreTypeWalk(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "WALK";
            OfficialFullName = "WALK";

            OfficialAbbrv = new string[] { "WALK" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "WALK" });
            UniGrams.Add(new string[] { "WLK" });

            // Runs last, after every spelling list is filled.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
