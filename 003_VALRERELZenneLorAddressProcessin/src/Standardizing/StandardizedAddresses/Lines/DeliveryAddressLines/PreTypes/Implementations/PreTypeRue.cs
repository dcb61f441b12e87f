using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    /// <summary>
    /// French "RUE" standing before a street name, as in "RUE ROYALE".
    /// </summary>
    public class PreTypeRue : MultiTokenMatchedComponent
    {
        public PreTypeRue()
            : this(false, null)
        {
        }

        /// <summary>
        /// Never state specific; RUE is its own standard form.
        /// </summary>
        public PreTypeRue(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "RUE";
            OfficialFullName = "RUE";

            OfficialAbbrv = new string[] { "RUE" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "RUE" });

            // Runs last, after every spelling list is filled.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
