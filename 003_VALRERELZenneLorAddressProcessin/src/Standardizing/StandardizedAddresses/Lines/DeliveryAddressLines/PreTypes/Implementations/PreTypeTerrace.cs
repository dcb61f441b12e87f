using System.Collections.Generic;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressComponentMatching.MatchableAddressComponents.MultiTokenMatchers.AbstractClasses;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PreTypes.Implementations
{
    /// <summary>
    /// Terrace before a street name, as in "TERRACE VIEW"; USPS Publication 28 abbreviates it TER.
    /// </summary>
    public class PreTypeTerrace : MultiTokenMatchedComponent
    {
        public PreTypeTerrace()
            : this(false, null)
        {
        }

        /// <summary>
        /// Never state specific; the spellings are those USPS Publication 28 lists for TERRACE.
        /// </summary>
        public PreTypeTerrace(bool shouldoStateSpecific, string stateAbbreviation)
            : base(shouldoStateSpecific, stateAbbreviation)
        {
            CanBeStateSpecific = false;
            Name = "TERRACE";
            OfficialFullName = "TERRACE";

            OfficialAbbrv = new string[] { "TER" };
            OfficialAbbrvSingle = OfficialAbbrv;
            OfficialAbbreviation = OfficialAbbrvSingle[0];

            UniGrams = new List<string[]>();
            UniGrams.Add(new string[] { "TER" });
            UniGrams.Add(new string[] { "TERR" });
            UniGrams.Add(new string[] { "TERRACE" });

            // Runs last, after every spelling list is filled.
            SetNGrams(shouldoStateSpecific, stateAbbreviation);
        }
    }
}
