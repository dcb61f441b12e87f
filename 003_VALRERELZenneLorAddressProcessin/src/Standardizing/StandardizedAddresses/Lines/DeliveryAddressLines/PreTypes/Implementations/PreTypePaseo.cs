using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    /// <summary>
    /// Spanish "PASEO" standing before a street name, as in "PASEO DEL MAR".
    /// </summary>
    public class PreTypePaseo : MultiTokenMatchedComponent
    {
        public PreTypePaseo()
            : this(false, null)
        {
        }

        /// <summary>
        /// Never state specific; PASEO has no shorter standard form, so it is written in full.
        /// </summary>
        public PreTypePaseo(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "PASEO";
            OfficialFullName = "PASEO";

            OfficialAbbrv = new string[] { "PASEO" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "PASEO" });
            UniGrams.Add(new string[] { "PSO" });

            // Runs last, after every spelling list is filled.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
